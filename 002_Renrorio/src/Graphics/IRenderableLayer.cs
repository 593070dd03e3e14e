/*
 * A layer that draws at a scroll offset within a tile limit, reports its size, and exposes a
 * change token.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Renrorio.Graphics {
    interface IRenderableLayer {
        void Draw(SpriteBatch spriteBatch, Point scroll, Point tilesToDrawLimit);
        void GetSize(out int width, out int height);
        int ChangeToken { get; }
    }
}
