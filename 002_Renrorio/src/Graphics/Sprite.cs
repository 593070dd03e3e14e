using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.MapData;

namespace Renrorio.Graphics
{
    /// <summary>
    /// One tile of a sheet, animated over the FrameCount tiles to its right, each shown for
    /// FrameDelay updates, and drawn at DrawPosition in screen pixels.
    /// </summary>
    public class Sprite
    {
        readonly SpriteBatch _spriteBatch;
        readonly Texture2D _texture;
        readonly TileIndex _tileIndex;
        int _frame;
        int _frameTimer;

        public Sprite(SpriteBatch spriteBatch, Texture2D texture, TileIndex tileIndex)
        {
            _spriteBatch = spriteBatch;
            _texture = texture;
            _tileIndex = tileIndex;
            DrawColor = Color.White;
        }

        public Point DrawPosition { get; set; }

        public Color DrawColor { get; set; }

        /// <summary>
        /// Updates one full run of the animation takes.
        /// </summary>
        public int AnimationLengthInFrames
        {
            get { return _tileIndex.AnimationTimeInFrames; }
        }

        public void Update()
        {
            if (_tileIndex.FrameCount <= 1)
                return;
            if (++_frameTimer >= _tileIndex.FrameDelay)
            {
                _frameTimer = 0;
                _frame = (_frame + 1) % _tileIndex.FrameCount;
            }
        }

        public void Draw()
        {
            Draw(Color.White);
        }

        /// <summary>
        /// Draws tinted by the given colour on top of DrawColor.
        /// </summary>
        internal void Draw(Color tint)
        {
            int size = _tileIndex.Size > 0 ? _tileIndex.Size : 16;
            Rectangle source = new Rectangle((_tileIndex.X + _frame) * size, _tileIndex.Y * size, size, size);
            Color color = new Color(DrawColor.ToVector4() * tint.ToVector4());
            _spriteBatch.Draw(_texture, new Rectangle(DrawPosition.X, DrawPosition.Y, size, size), source, color);
        }
    }
}
