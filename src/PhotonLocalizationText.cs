using UnityEngine;

public enum CloudRegionCode
{
    eu,         // Europe
    us,         // US / North America
    asia,       // Asia
    jp,         // Japan
    /// <summary>
    /// Explicit values make au 5 and none 4, out of declaration order.
    /// </summary>
    au = 5,     // Australia
    none = 4    // No country found / code unknown
}


[System.Flags]
public enum CloudRegionFlag
{
	eu=1,
	us=2,
	asia=4,	
	jp=8,
	au=16
}
