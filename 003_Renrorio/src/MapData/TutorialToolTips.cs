namespace Renrorio.MapData
{
	/// <summary>
	/// None is 0, so a script that names no tutorial shows none.
	/// </summary>
	public enum TutorialToolTips
	{
		None,
		SummonArcher,
		SummonTank,
		SummonBomber,
		DispelSummons,
		UseScroll
	}
}
