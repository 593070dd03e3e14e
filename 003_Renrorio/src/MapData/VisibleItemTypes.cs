namespace Renrorio.MapData
{
	/// <summary>
	/// Kinds of pickup a floor can hold; stored by name in level files.
	/// </summary>
	public enum VisibleItemTypes
	{
		BagOfGold,
		WizardCool,
		SingularityStash,
		Potion,
		SoulOrb
	}
}
