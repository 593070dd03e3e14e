/*
 * Runs the title screen. It updates and draws an optional animator behind its window, starts the
 * song, and rebuilds the main menu each time it is focused. Most items hand control to ActionMode
 * and SceneManager. New Game instead goes through a child NewGameMenu, and the campaign starts
 * from that menu's Closed event using whatever game type was chosen there.
 */
using System;
using Renrorio.GameModes;
using Renrorio.MapData;

namespace Renrorio.Menus
{
    /// <summary>
    /// The title screen: plays its song, draws its animator behind the menu, and offers New
    /// Game, Continue while an autosave exists, Challenge Rooms, Settings, Credits and Quit.
    /// </summary>
    public class TitleMenu : MenuMode
    {
        /// <summary>
        /// Optional, and may stay null. It is updated and drawn before the base class, so it
        /// appears behind the menu window.
        /// </summary>
        protected Control _animator;

        NewGameMenu _newGameMenu;
        SettingsMenu _settingsMenu;

        public Songs Song { get; set; }

        public override void Initialize()
        {
            // Nine tiles tall holds the six items at most, plus three rows.
            Window.SetDimensionsCentered(12, 9);

            _newGameMenu = new NewGameMenu();
            _newGameMenu.Closed += newGameMenu_Closed;
            AddChildControl(_newGameMenu);

            _settingsMenu = new SettingsMenu();
            AddChildControl(_settingsMenu);

            base.Initialize();
        }

        public override void Focus()
        {
            // The menu is rebuilt on each focus, so Continue appears or disappears according to
            // whether an autosave exists at that moment.
            SetCurrentMenu(BuildMenu());
            MouseCursor.Instance.Hidden = false;
            SoundPlayer.PlayMusic(Song);
            base.Focus();
        }

        Menu BuildMenu()
        {
            Menu menu = new Menu();
            AddItem(menu, "New Game", newGameItem_Selected);
            if (ActionMode.AutosaveExists)
                AddItem(menu, "Continue", continueItem_Selected);
            AddItem(menu, "Challenge Rooms", challengeRoomsItem_Selected);
            AddItem(menu, "Settings", settingsItem_Selected);
            AddItem(menu, "Credits", creditsItem_Selected);
            AddItem(menu, "Quit", quitItem_Selected);
            return menu;
        }

        static void AddItem(Menu menu, string text, MenuEventHandler handler)
        {
            MenuItem item = new MenuItem(text, MenuActions.OK);
            item.Selected += handler;
            menu.AddItem(item);
        }

        public override void Update()
        {
            if (_animator != null)
                _animator.Update();
            base.Update();
        }

        public override void Draw()
        {
            if (_animator != null)
                _animator.Draw();
            base.Draw();
        }

        void newGameItem_Selected(object sender, MenuEventArgs e)
        {
            // The new-game menu asks for confirmation only when an autosave exists.
            _newGameMenu.ShowConfirmationOnNewGame = ActionMode.AutosaveExists;
            _newGameMenu.Focus();
        }

        void newGameMenu_Closed(object sender, EventArgs e)
        {
            // Unlockables.None means the new-game menu was left without choosing a game type, so
            // the title screen just stays.
            if (_newGameMenu.GameTypeSelected == Unlockables.None)
                return;
            ActionMode.Instance.StartCampaign(_newGameMenu.GameTypeSelected);
            SceneManager.SetScene(Scenes.Action);
        }

        void continueItem_Selected(object sender, MenuEventArgs e)
        {
            ActionMode.Instance.ContinueFromAutosave();
            SceneManager.SetScene(Scenes.Action);
        }

        void challengeRoomsItem_Selected(object sender, MenuEventArgs e)
        {
            ActionMode.Instance.StartChallengeRooms();
            SceneManager.SetScene(Scenes.Action);
        }

        void settingsItem_Selected(object sender, MenuEventArgs e)
        {
            _settingsMenu.Focus();
        }

        void creditsItem_Selected(object sender, MenuEventArgs e)
        {
            SceneManager.SetScene(Scenes.Credits);
        }

        void quitItem_Selected(object sender, MenuEventArgs e)
        {
            SoulcasterGame.Instance.Exit();
        }
    }
}
