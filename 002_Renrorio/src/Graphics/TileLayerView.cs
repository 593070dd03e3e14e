/*
 * Draws the whole ground or sky tile grid of a floor, one 16-pixel sprite per cell, offset by the
 * scroll. It reports the floor's LayerChangeToken as its own ChangeToken and the floor's grid size
 * as its size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.MapData;

namespace Renrorio.Graphics
{
    /// <summary>
    /// Draws the ground or the sky tiles of a floor, whole, for the layer cache.
    /// </summary>
    class TileLayerView : IRenderableLayer
    {
        readonly Floor _floor;
        readonly bool _sky;
        Sprite[,] _tiles;

        public TileLayerView(Floor floor, bool sky)
        {
            _floor = floor;
            _sky = sky;
        }

        public virtual int ChangeToken
        {
            get { return _floor.LayerChangeToken; }
        }

        public void GetSize(out int width, out int height)
        {
            width = _floor.GridWidth;
            height = _floor.GridHeight;
        }

        public virtual void Draw(SpriteBatch spriteBatch, Point scroll, Point tilesToDrawLimit)
        {
            // The sprite table is created on the first draw and reused afterwards. Each cell moves
            // the shared sprite for its sheet tile to the cell's position before drawing it.
            if (_tiles == null)
                _tiles = TileFactory.CreateMapTiles();
            // The loops stop at the floor size or at tilesToDrawLimit, whichever is smaller; a
            // limit of (10, 5) on a 40x30 floor draws only the top-left 10x5 cells.
            for (int y = 0; y < _floor.GridHeight && y < tilesToDrawLimit.Y; y++)
            {
                for (int x = 0; x < _floor.GridWidth && x < tilesToDrawLimit.X; x++)
                {
                    int index = _floor.GetTile(_sky, new MapGridPosition(x, y));
                    // Negative indexes mark empty cells. Sheet positions outside the sprite table
                    // are also skipped, so they never index past it.
                    if (index < 0)
                        continue;
                    TileIndex tile = Floor.SheetTile(index);
                    if (tile.X >= _tiles.GetLength(0) || tile.Y >= _tiles.GetLength(1))
                        continue;
                    Sprite sprite = _tiles[tile.X, tile.Y];
                    sprite.DrawPosition = new Point(x * 16 - scroll.X, y * 16 - scroll.Y);
                    sprite.Draw();
                }
            }
        }
    }
}
