namespace Renrorio
{
    /// <summary>
    /// The mouse pointer over the game window.
    /// </summary>
    class MouseCursor
    {
        static readonly MouseCursor _instance = new MouseCursor();

        public static MouseCursor Instance
        {
            get { return _instance; }
        }

        public bool Hidden
        {
            get { return !SoulcasterGame.Instance.IsMouseVisible; }
            set { SoulcasterGame.Instance.IsMouseVisible = !value; }
        }
    }
}
