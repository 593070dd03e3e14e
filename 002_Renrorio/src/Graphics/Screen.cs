namespace Renrorio.Graphics
{
    /// <summary>
    /// The screen the cached layers are drawn for.
    /// </summary>
    class Screen
    {
    }
}
