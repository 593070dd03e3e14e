namespace Renrorio.MapData
{
	/// <summary>
	/// A trigger opens every gate of its group. Plain groups lie below 100, exit groups from 100
	/// up; stored by name in level files.
	/// </summary>
	public enum GateGroups
	{
		Blue = 0,
		Green = 1,
		Red = 2,
		Yellow = 3,
		Orange = 4,
		Gray = 5,
		Purple = 6,
		Brown = 7,
		BlueExit = 100,
		GreenExit = 101,
		RedExit = 102,
		YellowExit = 103,
		OrangeExit = 104,
		GrayExit = 105,
		PurpleExit = 106,
		BrownExit = 107
	}
}
