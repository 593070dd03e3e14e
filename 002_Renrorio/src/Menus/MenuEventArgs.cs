using System;

namespace Renrorio.Menus
{
    /// <summary>
    /// The menu item chosen, and the provider behind it if it has one.
    /// </summary>
    class MenuEventArgs : EventArgs
    {
        public MenuEventArgs(MenuItem menuItem)
        {
            MenuItem = menuItem;
        }

        public MenuItem MenuItem { get; private set; }

        public IMenuProvider MenuProvider
        {
            get { return MenuItem.MenuProvider; }
        }
    }
}
