namespace Renrorio
{
    /// <summary>
    /// What a key, mouse button or game pad button can be mapped to.
    /// </summary>
    public enum PlayerActions
    {
        Nothing,
        MoveUp,
        MoveDown,
        MoveLeft,
        MoveRight,
        SummonArcher,
        SummonTank,
        SummonBomber,
        DispelSummons,
        UseScroll,
        ClickToMove,
        DebugRestartLevel
    }
}
