using Microsoft.Xna.Framework;

namespace Renrorio.Actors
{
    /// <summary>
    /// The view's top-left corner in floor pixels, which actors subtract when they draw.
    /// </summary>
    public interface IScrollPositionProvider
    {
        Point ScrollPosition { get; }
    }
}
