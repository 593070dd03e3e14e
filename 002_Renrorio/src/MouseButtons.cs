namespace Renrorio
{
    /// <summary>
    /// The mouse buttons an action can be mapped to; None means no button.
    /// </summary>
    public enum MouseButtons
    {
        None,
        LeftButton,
        RightButton
    }
}
