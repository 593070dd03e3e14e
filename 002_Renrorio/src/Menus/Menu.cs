using System;
using System.Collections.Generic;

namespace Renrorio.Menus
{
    /// <summary>
    /// A list of entries with a cursor and a header. Choosing an OK or Select entry raises its
    /// Selected and the menu's ItemSelected; choosing a Cancel entry raises its Selected and goes
    /// back, which raises Back.
    /// </summary>
    public class Menu
    {
        /// <summary>
        /// While set, the menu plays none of its own sounds.
        /// </summary>
        public static bool SuspendSoundEffects;

        readonly string _originalHeaderText;
        MenuItem _cancelItem;
        int _cursorPosition;

        public Menu()
            : this(string.Empty)
        {
        }

        public Menu(string headerText)
        {
            HeaderText = headerText;
            _originalHeaderText = headerText;
            Items = new List<MenuItem>();
        }

        internal event MenuEventHandler ItemSelected;
        public event EventHandler Back;

        internal List<MenuItem> Items { get; private set; }

        public string HeaderText { get; set; }

        public int Length
        {
            get { return Items.Count; }
        }

        public int CursorPosition
        {
            get { return _cursorPosition; }
            set { _cursorPosition = Math.Max(0, Math.Min(value, Items.Count - 1)); }
        }

        internal MenuItem SelectedItem
        {
            get { return Items.Count == 0 ? null : Items[CursorPosition]; }
        }

        internal void AddItem(MenuItem item)
        {
            Items.Add(item);
        }

        public void RestoreHeaderText()
        {
            HeaderText = _originalHeaderText;
        }

        public void CursorReset()
        {
            _cursorPosition = 0;
        }

        /// <summary>
        /// Moves the cursor by the step, wrapping round the entries.
        /// </summary>
        internal void MoveCursor(int step)
        {
            if (Items.Count == 0)
                return;
            _cursorPosition = ((_cursorPosition + step) % Items.Count + Items.Count) % Items.Count;
            PlaySound(SoundEffects.UiCursorMove);
        }

        public void GoBack()
        {
            PlaySound(SoundEffects.UiCancel);
            if (Back != null)
                Back(this, EventArgs.Empty);
        }

        public void Select()
        {
            MenuItem item = SelectedItem;
            if (item == null)
                return;
            if (item.Action == MenuActions.Cancel)
            {
                item.RaiseSelected();
                GoBack();
                return;
            }
            PlaySound(SoundEffects.UiAccept);
            item.RaiseSelected();
            if (ItemSelected != null)
                ItemSelected(this, new MenuEventArgs(item));
        }

        /// <summary>
        /// The entry that backing out chooses; null leaves the menu without one.
        /// </summary>
        internal void SetCancelMenuItem(MenuItem item)
        {
            _cancelItem = item;
        }

        /// <summary>
        /// Moves to the cancel entry, or else the last Cancel entry, and chooses it.
        /// </summary>
        public void SelectCancelItem()
        {
            MenuItem item = _cancelItem ?? Items.FindLast(i => i.Action == MenuActions.Cancel);
            if (item == null)
                return;
            CursorPosition = Items.IndexOf(item);
            Select();
        }

        static void PlaySound(SoundEffects sound)
        {
            if (!SuspendSoundEffects)
                SoundPlayer.PlaySoundEffect(sound);
        }
    }
}
