namespace Renrorio.Graphics
{
    /// <summary>
    /// Open shows the screen; the others cover it or are on the way.
    /// </summary>
    public enum FaderAnimationStates
    {
        Open,
        FadingIn,
        FadingOut,
        Black
    }
}
