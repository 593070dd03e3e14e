using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.MapData;

namespace Renrorio.Graphics
{
    /// <summary>
    /// The sky tiles, drawn above the actors, with the tile grid over them when DrawGrid is set.
    /// </summary>
    class SkyLayerView : TileLayerView
    {
        public SkyLayerView(Floor floor)
            : base(floor, true)
        {
        }

        public bool DrawGrid { get; set; }

        /// <summary>
        /// Also changes when the grid is turned on or off.
        /// </summary>
        public override int ChangeToken
        {
            get { return DrawGrid ? base.ChangeToken ^ (1 << 30) : base.ChangeToken; }
        }

        public override void Draw(SpriteBatch spriteBatch, Point scroll, Point tilesToDrawLimit)
        {
            base.Draw(spriteBatch, scroll, tilesToDrawLimit);
            if (!DrawGrid)
                return;
            int width, height;
            GetSize(out width, out height);
            Color line = Color.White * 0.3f;
            for (int x = 0; x <= width; x++)
                spriteBatch.Draw(SoulcasterGame.whiteTile, new Rectangle(x * 16 - scroll.X, -scroll.Y, 1, height * 16), line);
            for (int y = 0; y <= height; y++)
                spriteBatch.Draw(SoulcasterGame.whiteTile, new Rectangle(-scroll.X, y * 16 - scroll.Y, width * 16, 1), line);
        }
    }
}
