/*
 * Lets the player change volumes and full screen with left/right nudges, and opens the key and
 * mouse mapping menus as child controls. Each nudge copies the item's index straight into
 * User.Settings and saves the file, so nothing is held back for a later confirm. Focus reloads the
 * items from User.Settings each time, so the menu always shows the stored values. Backing out
 * closes the window, and MenuMode then closes the control.
 */
using System;
using System.Collections.Generic;

namespace Renrorio.Menus
{
    /// <summary>
    /// Sound and music volume from 0 to 10, full screen, and the keyboard and mouse mappings.
    /// Every change takes effect at once and is saved.
    /// </summary>
    class SettingsMenu : MenuMode
    {
        Menu _menu;
        MultiMenuItem _soundItem;
        MultiMenuItem _musicItem;
        MultiMenuItem _fullScreenItem;
        KeyMapperMenu _keyMapperMenu;
        MouseMapperMenu _mouseMapperMenu;

        public override void Initialize()
        {
            _menu = new Menu("Settings");
            _menu.Back += menu_Back;

            _soundItem = new MultiMenuItem(VolumeTexts("Sound: "));
            _soundItem.Nudged += soundItem_Nudged;
            _menu.AddItem(_soundItem);

            _musicItem = new MultiMenuItem(VolumeTexts("Music: "));
            _musicItem.Nudged += musicItem_Nudged;
            _menu.AddItem(_musicItem);

            _fullScreenItem = new MultiMenuItem(new List<string> { "Full Screen: Off", "Full Screen: On" });
            _fullScreenItem.Nudged += fullScreenItem_Nudged;
            _menu.AddItem(_fullScreenItem);

            MenuItem keyboardItem = new MenuItem("Keyboard", MenuActions.OK);
            keyboardItem.Selected += keyboardItem_Selected;
            _menu.AddItem(keyboardItem);

            MenuItem mouseItem = new MenuItem("Mouse", MenuActions.OK);
            mouseItem.Selected += mouseItem_Selected;
            _menu.AddItem(mouseItem);

            _menu.AddItem(new MenuItem("(Back)", MenuActions.Cancel));

            ShowHeader = true;
            // Twelve tiles wide; the six items plus three rows make the window 9 tiles tall.
            Window.SetDimensionsCentered(12, _menu.Items.Count + 3);

            _keyMapperMenu = new KeyMapperMenu();
            AddChildControl(_keyMapperMenu);
            _mouseMapperMenu = new MouseMapperMenu();
            AddChildControl(_mouseMapperMenu);

            base.Initialize();
        }

        /// <summary>
        /// Builds 11 labels, from "label0" to "label10", so that an item's string index is the
        /// volume itself. For example, index 8 shows "Sound: 8".
        /// </summary>
        static List<string> VolumeTexts(string label)
        {
            List<string> texts = new List<string>();
            for (int volume = 0; volume <= 10; volume++)
                texts.Add(label + volume);
            return texts;
        }

        public override void Focus()
        {
            // These indices rely on the stored volumes staying within 0 to 10, which Settings.Load
            // enforces by clamping.
            _soundItem.CurrentStringIndex = User.Settings.SfxVolume;
            _musicItem.CurrentStringIndex = User.Settings.MusicVolume;
            _fullScreenItem.CurrentStringIndex = User.Settings.FullScreen ? 1 : 0;
            // The cursor is reset to its starting position each time the menu opens, not left
            // where it was.
            _menu.CursorReset();
            SetCurrentMenu(_menu);
            base.Focus();
        }

        void soundItem_Nudged(object sender, MenuEventArgs e)
        {
            User.Settings.SfxVolume = _soundItem.CurrentStringIndex;
            User.Settings.Save();
            // The effect plays after the new volume has been stored, so it is heard at the new
            // level.
            SoundPlayer.PlaySoundEffect(SoundEffects.UiCursorMove);
        }

        void musicItem_Nudged(object sender, MenuEventArgs e)
        {
            User.Settings.MusicVolume = _musicItem.CurrentStringIndex;
            User.Settings.Save();
        }

        void fullScreenItem_Nudged(object sender, MenuEventArgs e)
        {
            // Index 1 is "Full Screen: On", the second string in the list.
            User.Settings.FullScreen = _fullScreenItem.CurrentStringIndex == 1;
            User.Settings.Save();
            // The stored setting is the player's choice alone; DebugSettings.FullScreenWindows can
            // also make this call request full screen.
            SoulcasterGame.Instance.SetFullScreen(User.Settings.FullScreen || DebugSettings.FullScreenWindows);
        }

        void keyboardItem_Selected(object sender, MenuEventArgs e)
        {
            _keyMapperMenu.Focus();
        }

        void mouseItem_Selected(object sender, MenuEventArgs e)
        {
            _mouseMapperMenu.Focus();
        }

        void menu_Back(object sender, EventArgs e)
        {
            // Starts the window's closing animation; the control closes itself only when that
            // animation ends.
            Window.Close();
        }
    }
}
