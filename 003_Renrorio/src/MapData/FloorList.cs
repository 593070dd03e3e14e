namespace Renrorio.MapData
{
    /// <summary>
    /// The names of the story floors and of the challenge rooms, in play order.
    /// </summary>
    public static class FloorList
    {
        public static string[] Floors = new string[0];
        public static string[] ChallengeRooms = new string[0];
    }
}
