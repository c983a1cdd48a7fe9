/*
 * Nine direction values: Null at zero, then four edges and four corners.
 */
namespace Berry.Utils
{
	public enum Side {
		Null = 0,
		Top = 1,
		Bottom = 2,
		Right = 3,
		Left = 4,
		TopRight = 5,
		TopLeft = 6,
		BottomRight = 7,
		BottomLeft = 8
	}
}
