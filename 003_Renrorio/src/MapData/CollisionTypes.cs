namespace Renrorio.MapData
{
	/// <summary>
	/// What a floor tile or a closed gate does to things crossing it; stored by name in level
	/// files. Wall and Solid stop walkers and projectiles; Trench, Pit, Water and Mobile stop only
	/// walkers.
	/// </summary>
	public enum CollisionTypes
	{
		None,
		Wall,
		Trench,
		Mobile,
		Solid,
		Pit,
		Water
	}
}
