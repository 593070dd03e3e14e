namespace Renrorio.MapData
{
	/// <summary>
	/// None is 0, so a story sequence that never set a portrait counts as empty.
	/// </summary>
	public enum Portraits
	{
		None = 0,
		Archer,
		Tank,
		Bomber,
		Merchant,
		Complainer = Merchant
	}
}
