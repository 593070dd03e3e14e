/*
 * A small text box near the bottom of the screen. The constructor sizes a centered 16-by-3 window,
 * opens it and enables the control. Draw shows the window with Text inset 16 pixels, but draws
 * nothing while Text is empty.
 */
using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Renrorio.Menus
{
    class BestTimeToolTip : Control
    {
        Window _window;

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }
        /// <summary>
        /// Starts empty, so nothing is drawn until Text is set.
        /// </summary>
        string _text = String.Empty;

        public BestTimeToolTip(int rowsFromBottom)
        {
            _window = new Window();
            // The vertical argument is ScreenHeightInTiles - 2 - rowsFromBottom. For example, a
            // 15-tile screen with rowsFromBottom 1 gives 12, and larger values move the box up.
            _window.SetDimensionsCentered(16, 3, SoulcasterGame.ScreenHeightInTiles - 2 - rowsFromBottom);
            _window.Open();
            this.Enabled = true;
            this.Visible = true;
        }



        public override void Update()
        {
            // The window keeps updating even while the text is empty and nothing is drawn.
            _window.Update();
        }

        public override void Draw()
        {
            // An empty string hides the window frame as well as the text.
            if (_text == String.Empty)
            {
                return;
            }

            _window.Draw(SpriteBatch);
            SpriteBatch.DrawString(SoulcasterGame.MainFont, _text, _window.TopLeft + new Vector2(16,16), Color.White);
        }
    }
}
