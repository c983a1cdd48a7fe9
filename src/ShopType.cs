/// <summary>
/// Shop categories: WeaponShop at zero and PetShop at one.
/// </summary>
public enum ShopType {
	WeaponShop = 0,
	PetShop = 1
}
