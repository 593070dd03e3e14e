namespace Renrorio
{
    /// <summary>
    /// A screen that takes the player's input.
    /// </summary>
    interface IControllable
    {
        void HandleInput();
    }
}
