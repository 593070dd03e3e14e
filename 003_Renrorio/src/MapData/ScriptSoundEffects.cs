namespace Renrorio.MapData
{
	/// <summary>
	/// Sound a script plays when its trigger is stepped on; stored by name in level files. Every
	/// name but StoneGateOpen and None plays the sound effect of the same name.
	/// </summary>
	public enum ScriptSoundEffects
	{
		StoneGateOpen,
		None,
		Secret,
		DemonLaugh,
		WaterSplash,
		MechanicalChunk,
		BloodDrip,
		Faceplant,
		DarkMagic,
		Spittle
	}
}
