namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// Creatures of one faction never hurt each other; the heroes fight on the player's side.
    /// </summary>
    public enum Factions
    {
        PlayerOne,
        Monsters1,
        Heroes = PlayerOne
    }
}
