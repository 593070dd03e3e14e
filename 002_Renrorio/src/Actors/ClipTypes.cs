namespace Renrorio.Actors
{
    /// <summary>
    /// How an actor passes the floor: walkers are stopped by every blocking tile, flyers only by
    /// walls, intangible things by nothing, and off-map clippers only by the floor's edge.
    /// </summary>
    public enum ClipTypes
    {
        Walking,
        Flying,
        Intangible,
        OffMapClipping
    }
}
