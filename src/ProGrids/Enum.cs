/*
 * Axis values are distinct powers of two so they can be combined bitwise.
 */
namespace ProGrids
{
	public enum Axis : int
	{
		None = 0,
		X = 1,
		Y = 2,
		Z = 4,
		NegX = 8,
		NegY = 16,
		NegZ = 32
	};

	public enum SnapUnit : int
	{
		Meter = 0,
		Centimeter = 1,
		Millimeter = 2,
		Inch = 3,
		Foot = 4,
		Yard = 5,
		Parsec = 6
	};
}
