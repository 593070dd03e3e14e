/*
 * Offers a new-game mode menu, rebuilt on every focus so it lists only the modes unlocked so far.
 * Choosing a mode stores it in GameTypeSelected. The window then either closes at once or, when
 * ShowConfirmationOnNewGame is set, after the confirmation menu reports OK. Backing out resets the
 * selection to None before closing. Each frame, a tooltip shows the best campaign time for the
 * highlighted mode, if one is recorded.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.Graphics;
using Renrorio.GameModes;

namespace Renrorio.Menus
{
    public class NewGameMenu : MenuMode
    {
        BestTimeToolTip _toolTip;
        Menu _newGameMenu;
        /// <summary>
        /// Unlockables.None means no mode was chosen, either because the player backed out or
        /// because the menu was just focused.
        /// </summary>
        Unlockables _unlockedGameTypeSelected;
        ConfirmationMenu _confirmationMenu;

        public Unlockables GameTypeSelected
        {
            get { return _unlockedGameTypeSelected; }
        }

        public bool ShowConfirmationOnNewGame { get; set; }

        void _newGameMenu_Back(object sender, EventArgs e)
        {
            _unlockedGameTypeSelected = Unlockables.None;
            Window.Close();
        }
  
        public override void Focus()
        {
            // Rebuilding here, rather than in Initialize, lets newly unlocked modes appear without
            // recreating the menu.
            BuildMenu();

            _unlockedGameTypeSelected = Unlockables.None;
            SetCurrentMenu(_newGameMenu);
            CurrentMenu.CursorReset();

            base.Focus();
        }

        private void miMode_Selected(object sender, MenuEventArgs e)
        {
            // The sender's Tag holds the mode set when the item was built.
            _unlockedGameTypeSelected = (Unlockables) (((MenuItem) sender).Tag);

            if (ShowConfirmationOnNewGame)
            {
                // The mode stays recorded, but the window closes only through
                // overwriteGame_Confirmation when the player confirms.
                _confirmationMenu.Focus();
            }
            else
            {
                Window.Close();
            }
        }

        protected void overwriteGame_Confirmation(object sender, EventArgs e)
        {
            Window.Close();
        }

        private MenuItem BuildMenuItemForMode(Unlockables mode)
        {
            MenuItem item;
            item = new MenuItem(ActionMode.GetGameModeName(mode), MenuActions.OK, ActionMode.Instance.GetIconForMode(mode));
            item.Selected += miMode_Selected;
            item.Tag = mode;
            return item;
        }

        private void BuildMenu()
        {
            MenuItem item;
            _newGameMenu = new Menu("New Game");
            _newGameMenu.Back += _newGameMenu_Back;

            // Normal is always offered and is built by hand, so unlike the other modes it gets no
            // icon.
            item = new MenuItem("Normal", MenuActions.OK);
            item.Selected += miMode_Selected;
            item.Tag = Unlockables.NormalMode;
            _newGameMenu.AddItem(item);

            if (User.UnlockableData.IsUnlocked(Unlockables.HardMode)) 
            { _newGameMenu.AddItem(BuildMenuItemForMode(Unlockables.HardMode)); }

            if (User.UnlockableData.IsUnlocked(Unlockables.NoShaedu)) 
            { _newGameMenu.AddItem(BuildMenuItemForMode(Unlockables.NoShaedu)); }

            if (User.UnlockableData.IsUnlocked(Unlockables.NoAeox)) 
            { _newGameMenu.AddItem(BuildMenuItemForMode(Unlockables.NoAeox)); }

            if (User.UnlockableData.IsUnlocked(Unlockables.NoBloodfire)) 
            { _newGameMenu.AddItem(BuildMenuItemForMode(Unlockables.NoBloodfire)); }

            if (User.UnlockableData.IsUnlocked(Unlockables.ShaeduOnly)) 
            { _newGameMenu.AddItem(BuildMenuItemForMode(Unlockables.ShaeduOnly)); }

            if (User.UnlockableData.IsUnlocked(Unlockables.MaxedOutBloodfireOnly)) 
            { _newGameMenu.AddItem(BuildMenuItemForMode(Unlockables.MaxedOutBloodfireOnly)); }

            if (User.UnlockableData.IsUnlocked(Unlockables.AeoxOnly)) 
            { _newGameMenu.AddItem(BuildMenuItemForMode(Unlockables.AeoxOnly)); }

            if (User.UnlockableData.IsUnlocked(Unlockables.MaxedOut))
            { _newGameMenu.AddItem(BuildMenuItemForMode(Unlockables.MaxedOut)); }

            // Merchant mode needs both the game-wide flag and its unlock.
            if (SoulcasterGame.CanPlayAsMerchant && User.UnlockableData.IsUnlocked(Unlockables.MerchantMode))
            {
                _newGameMenu.AddItem(BuildMenuItemForMode(Unlockables.MerchantMode));
            }
            
            // The Back item has no Tag, and Update relies on that to hide the tooltip while it is
            // highlighted.
            item = new MenuItem("(Back)", MenuActions.Cancel);
            _newGameMenu.AddItem(item);

            // The height is the item count plus 3 rows, so a menu with only Normal and Back is 5
            // rows tall.
            Window.SetDimensionsCentered(12, _newGameMenu.Items.Count + 3);
        }

        public override void Initialize()
        {
            // The base is initialized before the child controls are added.
            base.Initialize();
            _toolTip = new BestTimeToolTip(0);
            AddChildControl(_toolTip);
            this.ShowHeader = true;

            _confirmationMenu = new ConfirmationMenu("Autosave found. Overwrite?");
            _confirmationMenu.SelectedOK += overwriteGame_Confirmation;
            AddChildControl(_confirmationMenu);
        }

        public override void Update()
        {
            base.Update();

            // A null Tag (the Back item) or a zero best time (no recorded run) both hide the
            // tooltip.
            if (CurrentMenu.SelectedItem.Tag != null)
            {
                Unlockables selectedMode = (Unlockables)CurrentMenu.SelectedItem.Tag;
                TimeSpan bestTime = User.UnlockableData.GetBestCampaignTime(selectedMode);

                if (bestTime != TimeSpan.Zero)
                {
                    _toolTip.Text = "Best Time: " + bestTime.ToTimeTrialString();
                    _toolTip.Visible = true;
                    // Returning here skips the hide below, keeping the tooltip shown.
                    return;
                }
            }
                
            _toolTip.Visible = false;
        }
    }
}
