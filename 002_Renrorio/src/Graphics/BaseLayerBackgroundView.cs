using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.MapData;

namespace Renrorio.Graphics
{
    /// <summary>
    /// One tile repeated over the whole screen under the floor, drifting by its auto-scroll
    /// speed; with the scroll lock it stays put when the view scrolls.
    /// </summary>
    class BaseLayerBackgroundView
    {
        readonly Sprite _tile;
        readonly float _autoScrollSpeed;
        readonly bool _scrollLock;
        float _drift;

        public BaseLayerBackgroundView(TileIndex tile, float autoScrollSpeed, bool scrollLock)
        {
            _tile = TileFactory.CreateMapTile(tile);
            _autoScrollSpeed = autoScrollSpeed;
            _scrollLock = scrollLock;
        }

        public void Update()
        {
            _drift = (_drift + _autoScrollSpeed) % 16f;
            _tile.Update();
        }

        public void Draw(SpriteBatch spriteBatch, Point scroll)
        {
            int offsetX = (int)_drift - (_scrollLock ? 0 : scroll.X);
            int offsetY = _scrollLock ? 0 : -scroll.Y;
            offsetX = (offsetX % 16 + 16) % 16 - 16;
            offsetY = (offsetY % 16 + 16) % 16 - 16;
            for (int y = offsetY; y < SoulcasterGame.ScreenHeight; y += 16)
            {
                for (int x = offsetX; x < SoulcasterGame.ScreenWidth; x += 16)
                {
                    _tile.DrawPosition = new Point(x, y);
                    _tile.Draw();
                }
            }
        }
    }
}
