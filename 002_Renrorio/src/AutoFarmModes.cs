namespace Renrorio
{
    /// <summary>
    /// Whether the debug auto-farm spends gold, and how it picks.
    /// </summary>
    public enum AutoFarmModes
    {
        Off,
        Random
    }
}
