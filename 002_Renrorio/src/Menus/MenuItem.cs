using Renrorio.Graphics;
using Renrorio.Items;

namespace Renrorio.Menus
{
    /// <summary>
    /// One entry of a menu: its text and icon, what choosing it does (OK, Cancel or a Select that
    /// buys PurchaseItem), and the provider whose menu it opens, if any.
    /// </summary>
    class MenuItem
    {
        readonly string _text;

        public MenuItem(string text, MenuActions action)
        {
            _text = text;
            Action = action;
        }

        public MenuItem(string text, MenuActions action, Sprite icon)
            : this(text, action)
        {
            Icon = icon;
        }

        public MenuItem(IMenuProvider provider)
            : this(null, MenuActions.OK)
        {
            MenuProvider = provider;
            Icon = provider.Tile;
        }

        public MenuItem(Item purchaseItem, bool purchase)
            : this(null, purchase ? MenuActions.Select : MenuActions.OK)
        {
            PurchaseItem = purchaseItem;
            MenuProvider = purchaseItem;
            Icon = purchaseItem.Tile;
        }

        /// <summary>
        /// A new "Exit" entry that goes back, each time it is read.
        /// </summary>
        public static MenuItem Exit
        {
            get { return new MenuItem("Exit", MenuActions.Cancel); }
        }

        public event MenuEventHandler Selected;

        public virtual string Text
        {
            get { return _text ?? MenuProvider.ItemText; }
        }

        public Sprite Icon { get; set; }

        public object Tag { get; set; }

        public Item PurchaseItem { get; private set; }

        public IMenuProvider MenuProvider { get; private set; }

        public MenuActions Action { get; private set; }

        /// <summary>
        /// The tooltip of the provider behind the entry, or empty.
        /// </summary>
        public string ToolTipText
        {
            get { return MenuProvider != null ? MenuProvider.ToolTipText : string.Empty; }
        }

        internal virtual void RaiseSelected()
        {
            if (Selected != null)
                Selected(this, new MenuEventArgs(this));
        }
    }
}
