/*
 * Shows a two-item Yes/No menu in a window sized to its question, and reports the answer through
 * SelectedOK or SelectedCancel. The handlers close the window first and raise the event
 * afterwards, so the event fires while the window is still shrinking. The menu mode itself closes
 * only later, when the window's Closed event reaches MenuMode.
 */
using System;

namespace Renrorio.Menus
{
    /// <summary>
    /// Asks a yes-or-no question; Yes raises SelectedOK, No or going back raises SelectedCancel,
    /// and either closes it.
    /// </summary>
    class ConfirmationMenu : MenuMode
    {
        readonly Menu _menu;

        public ConfirmationMenu(string text)
        {
            _menu = new Menu(text);
            MenuItem yes = new MenuItem("Yes", MenuActions.OK);
            yes.Selected += yes_Selected;
            _menu.AddItem(yes);
            _menu.AddItem(new MenuItem("No", MenuActions.Cancel));
            _menu.Back += menu_Back;
            ShowHeader = true;
        }

        public event EventHandler SelectedOK;
        public event EventHandler SelectedCancel;

        public override void Initialize()
        {
            // Counts 8 pixels per character of the header, rounds up to 16-pixel tiles and adds
            // two tiles of margin, capped at the screen width. For example, a 17-character
            // question gives (136 + 15) / 16 = 9, plus 2, so 11 tiles.
            int widthInTiles = Math.Min(SoulcasterGame.ScreenWidthInTiles, (_menu.HeaderText.Length * 8 + 15) / 16 + 2);
            // Height is one row per item plus three rows for header and border, so Yes and No make
            // a 5-tile window.
            Window.SetDimensionsCentered(widthInTiles, _menu.Items.Count + 3);
            base.Initialize();
        }

        public override void Focus()
        {
            // Index 1 is the second item added, No, so each time the menu is focused the cursor
            // starts on No.
            _menu.CursorPosition = 1;
            SetCurrentMenu(_menu);
            base.Focus();
        }

        void yes_Selected(object sender, MenuEventArgs e)
        {
            Window.Close();
            if (SelectedOK != null)
                SelectedOK(this, EventArgs.Empty);
        }

        void menu_Back(object sender, EventArgs e)
        {
            Window.Close();
            if (SelectedCancel != null)
                SelectedCancel(this, EventArgs.Empty);
        }
    }
}
