namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// What a monster decided on its last move; shown as a colour when ShowPathingColors is on.
    /// </summary>
    public enum PathingStatuses
    {
        NobodyFound,
        DirectlyWalkable,
        CannotMove,
        LongPathing,
        Uncrowding,
        AdjacentToTarget,
        Crowded
    }
}
