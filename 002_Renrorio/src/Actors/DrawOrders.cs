namespace Renrorio.Actors
{
    /// <summary>
    /// Drawing order of actors, first drawn first; AboveSky comes after the sky layer.
    /// </summary>
    public enum DrawOrders
    {
        RugGates,
        TrenchGates,
        IntangibleGates,
        PickupItems,
        GroundLevelSprites,
        Summons,
        WallGates,
        AboveSky
    }
}
