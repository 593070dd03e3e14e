using System;
using System.Collections;
using System.Reflection;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Renrorio
{
    /// <summary>
    /// Crash screen: a game of its own, run after the main game has been disposed, that shows the
    /// exception until a key is pressed. The exception is also written to standard error.
    /// </summary>
    class CrashDebugGame : Game
    {
        const int Columns = 116;

        readonly Exception _exception;
        readonly GraphicsDeviceManager _graphics;
        SpriteBatch _spriteBatch;
        SpriteFont _font;
        string _text;
        bool _keysReleased;

        public CrashDebugGame(Exception exception)
        {
            _exception = exception;
            Console.Error.WriteLine(exception);
            ForgetDisposedGraphicsContexts();

            _graphics = new GraphicsDeviceManager(this);
            _graphics.PreferredBackBufferWidth = 960;
            _graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        /// <summary>
        /// MonoGame keeps the first game's graphics contexts in a static list and deletes them on
        /// this game's first frame, after the first game's window is gone, which crashes. The
        /// first game is already disposed here, so the list is emptied.
        /// </summary>
        static void ForgetDisposedGraphicsContexts()
        {
            FieldInfo field = typeof(GraphicsDevice).GetField("_disposeContexts", BindingFlags.NonPublic | BindingFlags.Static);
            IList contexts = field == null ? null : field.GetValue(null) as IList;
            if (contexts != null)
                contexts.Clear();
        }

        protected override void LoadContent()
        {
            _spriteBatch = new SpriteBatch(GraphicsDevice);
            try
            {
                _font = Content.Load<SpriteFont>("DebugFont");
            }
            catch (Exception)
            {
                _font = null;
            }

            string message = _exception.GetType().Name + ": " + _exception.Message + "\n\n" + _exception.StackTrace;
            StringBuilder text = new StringBuilder("The game has crashed.\n\n");
            foreach (string line in message.Replace("\r", string.Empty).Split('\n'))
            {
                for (int start = 0; start < line.Length; start += Columns)
                    text.AppendLine(line.Substring(start, Math.Min(Columns, line.Length - start)));
            }
            text.Append("\nPress any key to close.");
            _text = text.ToString();
        }

        protected override void Update(GameTime gameTime)
        {
            // A key still held from before the crash does not close the screen.
            bool anyKey = Keyboard.GetState().GetPressedKeyCount() > 0;
            if (!anyKey)
                _keysReleased = true;
            else if (_keysReleased)
                Exit();
            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.DarkBlue);
            if (_font != null)
            {
                _spriteBatch.Begin();
                _spriteBatch.DrawString(_font, _text, new Vector2(8, 8), Color.White);
                _spriteBatch.End();
            }
            base.Draw(gameTime);
        }
    }
}
