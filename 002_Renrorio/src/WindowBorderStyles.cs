/*
 * Chooses whether a window has no border or a decorative one.
 */
namespace Renrorio {
    public enum WindowBorderStyles {
        None,
        Decorative
    }
}
