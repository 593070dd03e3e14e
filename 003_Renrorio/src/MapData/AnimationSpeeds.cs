namespace Renrorio.MapData
{
	/// <summary>
	/// Speed of a decoration's animation, slowest first; stored by name in level files.
	/// </summary>
	public enum AnimationSpeeds
	{
		Slow1,
		Slow2,
		Slow3,
		Slow4,
		Slow5,
		Slow6,
		Slow7
	}
}
