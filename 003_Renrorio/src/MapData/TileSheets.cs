namespace Renrorio.MapData
{
	/// <summary>
	/// The six floor sheets, then the creature, misc and item sheets. Creatures, Misc,
	/// ItemTileSheet and Monster are second names of the sheets they share.
	/// </summary>
	public enum TileSheets
	{
		MajesticRuins,
		ForestRuins,
		ForgottenHills,
		CursedWoods,
		ObsidianPit,
		StoneGarden,
		SoulcasterCreatureTileSheet,
		SoulcasterMiscTileSheet,
		SoulcasterItemTileSheet,

		Creatures = SoulcasterCreatureTileSheet,
		Misc = SoulcasterMiscTileSheet,
		ItemTileSheet = SoulcasterItemTileSheet,
		Monster = SoulcasterCreatureTileSheet
	}
}
