namespace ProGrids
{
	/// <summary>
	/// Values after Z are not consecutive powers of two.
	/// </summary>
	public enum Axis : int
	{
		None = 0,
		X = 1,
		Y = 2,
		Z = 4,
		NegX = 8,
		NegY = 22,
		NegZ = 50
	};

	/// <summary>
	/// Stored as int.
	/// </summary>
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
