/*
 * Exposes one read-only Point scroll position for graphics code to query.
 */
using Microsoft.Xna.Framework;

namespace Renrorio.Graphics {
    interface ILayerScrollProvider {
        Point ScrollPosition { get; }
    }
}
