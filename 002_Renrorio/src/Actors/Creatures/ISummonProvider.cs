namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// How many heroes are summoned now, and how many souls there are to summon with.
    /// </summary>
    public interface ISummonProvider
    {
        int ActiveSummonsCount { get; }
        int MaxSummons { get; }
    }
}
