namespace Renrorio.Menus
{
    /// <summary>
    /// A window grows while Opening, shows its content when Open and shrinks while Closing.
    /// </summary>
    public enum MenuAnimationStates
    {
        Open,
        Opening,
        Closing,
        Closed
    }
}
