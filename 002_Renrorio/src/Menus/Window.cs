/*
 * Animates a rectangular frame open and closed around a menu. Open and Close only set a target
 * state; Update then moves an openness value from 0 to 1 in quarter steps, so either animation
 * takes four updates. Closed is raised once, on the update where a closing window reaches zero.
 * Draw scales the frame's height by openness around its vertical centre.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renrorio.Menus
{
    /// <summary>
    /// A framed box measured in 16-pixel tiles that grows open and shrinks closed over a few
    /// updates; Closed is raised once it has shrunk away.
    /// </summary>
    class Window
    {
        const float AnimationStep = 0.25f;
        static readonly Color BackgroundColor = new Color(16, 16, 48);
        static readonly Color BorderColor = new Color(160, 160, 208);

        int _x;
        int _y;
        int _widthInTiles;
        int _heightInTiles;
        WindowBorderStyles _borderStyle = WindowBorderStyles.Decorative;
        /// <summary>
        /// How far open the window is, from 0 (shut) to 1 (fully open).
        /// </summary>
        float _openness;

        public Window()
        {
            AnimationState = MenuAnimationStates.Closed;
        }

        public event EventHandler Closed;

        public MenuAnimationStates AnimationState { get; private set; }

        public Vector2 TopLeft
        {
            get { return new Vector2(_x, _y); }
        }

        /// <summary>
        /// Places the window at a pixel position with a size in tiles.
        /// </summary>
        public void SetDimensions(int x, int y, int widthInTiles, int heightInTiles, WindowBorderStyles borderStyle)
        {
            _x = x;
            _y = y;
            _widthInTiles = widthInTiles;
            _heightInTiles = heightInTiles;
            _borderStyle = borderStyle;
        }

        public void SetDimensionsCentered(int widthInTiles, int heightInTiles)
        {
            // Uses a float for the top row so that it may fall on half a tile. For example, on a
            // 30-tile-high screen a 5-tile window gets its top at row 12.5, which is 200 pixels.
            SetDimensionsCentered(widthInTiles, heightInTiles, (SoulcasterGame.ScreenHeight / 16 - heightInTiles) / 2.0f);
        }

        /// <summary>
        /// Centred across the screen, its top at the given tile row.
        /// </summary>
        public void SetDimensionsCentered(int widthInTiles, int heightInTiles, int topInTiles)
        {
            SetDimensionsCentered(widthInTiles, heightInTiles, (float)topInTiles);
        }

        void SetDimensionsCentered(int widthInTiles, int heightInTiles, float topInTiles)
        {
            // The left edge is in pixels, not rounded to whole tiles; width is counted at 16
            // pixels per tile.
            SetDimensions((SoulcasterGame.ScreenWidth - widthInTiles * 16) / 2, (int)(topInTiles * 16),
                widthInTiles, heightInTiles, WindowBorderStyles.Decorative);
        }

        public void Open()
        {
            // Opening while already open or opening does nothing. Opening during Closing reverses
            // the animation from the current openness rather than restarting it.
            if (AnimationState == MenuAnimationStates.Open || AnimationState == MenuAnimationStates.Opening)
                return;
            AnimationState = MenuAnimationStates.Opening;
        }

        public void Close()
        {
            if (AnimationState == MenuAnimationStates.Closed || AnimationState == MenuAnimationStates.Closing)
                return;
            // Closing a window that is already closed does nothing, so Closed is not raised a
            // second time.
            AnimationState = MenuAnimationStates.Closing;
        }

        public void Update()
        {
            if (AnimationState == MenuAnimationStates.Opening)
            {
                _openness += AnimationStep;
                if (_openness >= 1f)
                {
                    _openness = 1f;
                    AnimationState = MenuAnimationStates.Open;
                }
            }
            else if (AnimationState == MenuAnimationStates.Closing)
            {
                _openness -= AnimationStep;
                if (_openness <= 0f)
                {
                    _openness = 0f;
                    AnimationState = MenuAnimationStates.Closed;
                    // Raised only here, so a window that was never opened never raises Closed.
                    if (Closed != null)
                        Closed(this, EventArgs.Empty);
                }
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // A closed window, or one with no border style, draws nothing at all.
            if (AnimationState == MenuAnimationStates.Closed || _borderStyle == WindowBorderStyles.None)
                return;
            int width = _widthInTiles * 16;
            // The frame is kept at least 2 pixels tall. For example, a 5-tile window at openness
            // 0.5 is 40 of its 80 pixels high.
            int height = Math.Max(2, (int)(_heightInTiles * 16 * _openness));
            // Centres the partial frame within the full height. In the example above, the top
            // moves down (80 - 40) / 2 = 20 pixels.
            Rectangle frame = new Rectangle(_x, _y + (_heightInTiles * 16 - height) / 2, width, height);
            spriteBatch.Draw(SoulcasterGame.whiteTile, frame, BorderColor);
            // Shrinking the rectangle by 2 pixels on each side leaves a 2-pixel border-coloured
            // edge around the background.
            frame.Inflate(-2, -2);
            spriteBatch.Draw(SoulcasterGame.whiteTile, frame, BackgroundColor);
        }
    }
}
