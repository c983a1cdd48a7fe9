// Codes used by the Define_Item, Define_ProductList and Define_InAppList tables.
public enum ITEM_TYPE {
	WEAPON = 1,
	DEFENSE = 2,
	SKIN = 3,
	CONSUME = 4
}

public enum WEAPON_PART {
	PRIMARY = 1,
	SECONDARY = 2,
	MELEE = 3
}

public enum DEFENSE_PART {
	HEAD = 101,
	FACE = 102,
	BACK = 103,
	FOOT = 104
}

public enum CONSUME_PART {
	BOMB = 201,
	MEDICAL = 206
}

public enum PRODUCT_TYPE {
	GOLD = 1,
	SCROLL = 2,
	EVENT = 3
}

public enum STORE_TYPE {
	GEM = 1
}
