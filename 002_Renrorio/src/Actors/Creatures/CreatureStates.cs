namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// A creature lives, plays its death animation while Dying, then is Decomposed and gone.
    /// </summary>
    public enum CreatureStates
    {
        Alive,
        Dying,
        Decomposed
    }
}
