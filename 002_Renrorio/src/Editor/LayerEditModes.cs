namespace Renrorio.Editor
{
    /// <summary>
    /// The part of a floor the editor is working on.
    /// </summary>
    enum LayerEditModes
    {
        Collision,
        Decorations,
        Gates,
        DisplayedGates,
        Ground,
        Sky,
        Things,
        PlayerStart
    }
}
