namespace Renrorio.MapData
{
	/// <summary>
	/// Up, Down, Left and Right are 0 to 3 and the diagonals 4 to 7; the compass names are second
	/// names of the first four.
	/// </summary>
	public enum Directions
	{
		None = -1,
		Up = 0,
		Down = 1,
		Left = 2,
		Right = 3,
		UpLeft = 4,
		UpRight = 5,
		DownLeft = 6,
		DownRight = 7,

		North = Up,
		South = Down,
		West = Left,
		East = Right
	}
}
