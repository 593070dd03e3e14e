namespace Renrorio.Actors
{
    /// <summary>
    /// How a gate looks when closed, taken from its tile.
    /// </summary>
    public enum GateBlockingTypes
    {
        Rug,
        Wall,
        Trench
    }
}
