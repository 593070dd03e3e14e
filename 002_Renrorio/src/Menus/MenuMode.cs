/*
 * Base class for every menu screen: it owns one Window and draws and drives whichever Menu was
 * last passed to SetCurrentMenu. Focus opens the window. Input is read only while the window is
 * fully open. When the window finishes closing, its Closed event closes this control. Subclasses
 * typically build their Menu in Initialize or Focus, call SetCurrentMenu, then call base.Focus.
 */
using System;
using Microsoft.Xna.Framework;

namespace Renrorio.Menus
{
    /// <summary>
    /// A control showing its current menu in a window: up and down move the cursor, left and
    /// right nudge a many-valued entry, accept chooses and back goes back. Focusing opens the
    /// window; once the window has closed the menu mode closes too.
    /// </summary>
    public class MenuMode : Control
    {
        static readonly Color HeaderColor = Color.LightGray;
        static readonly Color CursorColor = Color.Yellow;

        public MenuMode()
        {
            Window = new Window();
            Window.Closed += Window_Closed;
        }

        void Window_Closed(object sender, EventArgs e)
        {
            // This is the only route from a closed window to a closed menu mode, so subclasses
            // close themselves by calling Window.Close.
            Close();
        }

        internal Window Window { get; private set; }

        /// <summary>
        /// Moves the entries, and the header with them, inside the window.
        /// </summary>
        public Vector2 DrawOffset { get; set; }

        public Menu CurrentMenu { get; private set; }

        public bool ShowHeader { get; set; }

        public string SelectedItemToolTip
        {
            // Returns an empty string, never null, when there is no menu or nothing is selected.
            get { return CurrentMenu == null || CurrentMenu.SelectedItem == null ? string.Empty : CurrentMenu.SelectedItem.ToolTipText; }
        }

        protected virtual void SetCurrentMenu(Menu menu)
        {
            CurrentMenu = menu;
        }

        public override void Focus()
        {
            Window.Open();
            base.Focus();
        }

        public override void HandleInput()
        {
            // Nothing is handled while the window is opening or closing, so a press during the
            // animation is ignored rather than queued.
            if (CurrentMenu != null && Window.AnimationState == MenuAnimationStates.Open)
            {
                // Only one action is taken per call, in this order of priority. When left and
                // right are both held, left wins.
                if (MyController.MenuUp)
                    CurrentMenu.MoveCursor(-1);
                else if (MyController.MenuDown)
                    CurrentMenu.MoveCursor(1);
                else if (MyController.MenuLeft || MyController.MenuRight)
                {
                    MultiMenuItem item = CurrentMenu.SelectedItem as MultiMenuItem;
                    if (item != null)
                        item.Nudge(MyController.MenuLeft ? -1 : 1);
                }
                else if (MyController.MenuAccept)
                    CurrentMenu.Select();
                else if (MyController.NavigateBack)
                    CurrentMenu.GoBack();
            }
            base.HandleInput();
        }

        public override void Update()
        {
            Window.Update();
            base.Update();
        }

        public override void Draw()
        {
            Window.Draw(SpriteBatch);
            // Entries appear only once the window is fully open; during the animation only the
            // frame is drawn.
            if (Window.AnimationState == MenuAnimationStates.Open && CurrentMenu != null)
                DrawMenu(CurrentMenu);
            base.Draw();
        }

        void DrawMenu(Menu menu)
        {
            // Entries start 16 pixels in from the window's top-left corner, plus DrawOffset.
            Vector2 position = Window.TopLeft + new Vector2(16, 16) + DrawOffset;
            if (ShowHeader && !string.IsNullOrEmpty(menu.HeaderText))
            {
                SpriteBatch.DrawString(SoulcasterGame.MainFont, menu.HeaderText, position, HeaderColor);
                // Each header line takes one 16-pixel row. A two-line header pushes the first
                // entry down 32 pixels.
                position.Y += 16 * menu.HeaderText.Split('\n').Length;
            }
            for (int i = 0; i < menu.Items.Count; i++)
            {
                MenuItem item = menu.Items[i];
                Vector2 row = position + new Vector2(0, 16 * i);
                // The cursor marker sits in the first 16-pixel column, and the text always starts
                // one column to the right of it.
                if (i == menu.CursorPosition)
                    SpriteBatch.DrawString(SoulcasterGame.MainFont, ">", row, CursorColor);
                float textX = row.X + 16;
                if (item.Icon != null)
                {
                    item.Icon.DrawPosition = new Point((int)textX, (int)row.Y);
                    item.Icon.Draw();
                    // An icon takes one more 16-pixel column and pushes the item text right by
                    // that amount.
                    textX += 16;
                }
                SpriteBatch.DrawString(SoulcasterGame.MainFont, item.Text, new Vector2(textX, row.Y), Color.White);
            }
        }
    }
}
