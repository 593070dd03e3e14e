namespace Renrorio.MapData
{
	/// <summary>
	/// None is 0, so a script that names no song leaves the music as it is.
	/// </summary>
	public enum Songs
	{
		None,
		Title,
		Dungeon,
		Done,
		ActionMerchant,
		Ruins,
		MarchOfDespair,
		DungeonQuest,
		CityRuins,
		CreditsTheme,
		TelraNix,
		Stream,
		Wind,
		EditorTheme
	}
}
