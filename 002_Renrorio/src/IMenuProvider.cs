using Renrorio.Graphics;
using Renrorio.Menus;

namespace Renrorio
{
    /// <summary>
    /// Something that shows as one menu entry (text, tile and tooltip) and opens its own menu
    /// when chosen.
    /// </summary>
    interface IMenuProvider
    {
        Menu CreateMenu();
        string ItemText { get; }
        Sprite Tile { get; }
        string ToolTipText { get; }
    }
}
