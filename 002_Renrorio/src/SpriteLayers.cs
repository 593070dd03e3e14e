/*
 * MAXIMUM comes after the last real layer, so its value, 1, equals the layer count.
 */
namespace Renrorio {
    public enum SpriteLayers {
        Background,
        MAXIMUM
    }
}
