/*
 * Checks the pause menu during play and the settings reached from the title: sound volume, key and
 * mouse remapping, and that these choices act at once and survive a reload. Menus are opened with
 * Escape or GameHost.Choose, and their private child menus are read by field name. User.Settings
 * and the controller bindings are shared by every test in the run. For that reason the volume test
 * puts them back and saves before it ends.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Renrorio.GameModes;
using Renrorio.MapData;
using Renrorio.Menus;
using Xunit;

namespace Renrorio.Tests
{
    public class SettingsTests
    {
        static ActionMode Play
        {
            get { return ActionMode.Instance; }
        }

        static PauseMenu Pause
        {
            get { return GameHost.Field<PauseMenu>(Play, "_pauseMenu"); }
        }

        /// <summary>
        /// Escape must give the pause menu focus at once; the 8 frames that follow let it open
        /// before anything is chosen.
        /// </summary>
        static void OpenPause()
        {
            GameHost.Press(Keys.Escape);
            Assert.True(Pause.HasFocus);
            GameHost.Frames(8);
        }

        [Fact]
        public void Escape_pauses_play_and_each_choice_of_the_pause_menu_does_what_it_says()
        {
            GameHost.StartNewGame();
            GameHost.Frames(30);
            OpenPause();
            // While paused, 40 frames of holding Right must neither advance the clock nor move the
            // hero off the floor's start.
            string time = Play.Statistics.TotalTimeString;
            GameHost.Hold(Keys.Right);
            GameHost.Frames(40);
            GameHost.Hold();
            Assert.Equal(time, Play.Statistics.TotalTimeString);
            Assert.Equal(Play.CurrentFloor.PlayerStartPosition, Play.MainCharacter.Glide.MapPosition);
            // The pause tooltip shows the stage and the frozen time.
            Assert.Equal("Stage 1 - Time: " + time, GameHost.Field<BestTimeToolTip>(Pause, "_toolTip").Text);

            GameHost.Choose(Pause, "Continue");
            Assert.True(Play.HasExclusiveFocus);
            // Five frames after Continue, the clock has moved on.
            GameHost.Frames(5);
            Assert.NotEqual(time, Play.Statistics.TotalTimeString);

            // The hero walks away first so that Restart Level has a move to undo.
            GameHost.Hold(Keys.Right);
            GameHost.Frames(20);
            GameHost.Hold();
            OpenPause();
            GameHost.Choose(Pause, "Restart Level");
            Assert.True(Play.HasExclusiveFocus);
            Assert.Equal(Play.CurrentFloor.PlayerStartPosition, Play.MainCharacter.Glide.MapPosition);

            OpenPause();
            GameHost.Choose(Pause, "Settings");
            // Settings takes exclusive focus, and Escape hands it back to the pause menu.
            Assert.True(GameHost.Field<SettingsMenu>(Pause, "_settingsMenu").HasExclusiveFocus);
            GameHost.Press(Keys.Escape);
            GameHost.Frames(8);
            Assert.True(Pause.HasExclusiveFocus);

            GameHost.Choose(Pause, "Quit to Title");
            ConfirmationMenu confirm = GameHost.Field<ConfirmationMenu>(Pause, "_confirmationMenu");
            // Quit to Title asks first; No returns focus to the pause menu, and Yes goes to the
            // title.
            Assert.Equal("Progress on this stage will be lost.", confirm.CurrentMenu.HeaderText);
            GameHost.Choose(confirm, "No");
            Assert.True(Pause.HasExclusiveFocus);
            GameHost.Choose(Pause, "Quit to Title");
            GameHost.Choose(confirm, "Yes");
            Assert.True(GameHost.RunUntil(() => SceneManager.CurrentScene is TitleMenu, 30));
        }

        [Fact]
        public void Volume_keys_and_mouse_buttons_set_in_the_settings_are_obeyed_at_once_and_kept()
        {
            GameHost.GoToTitle();
            // The settings menu is read before it is opened, so the same instance serves the later
            // choices.
            SettingsMenu settings = GameHost.Field<SettingsMenu>(SceneManager.TitleMenu, "_settingsMenu");
            GameHost.Choose(SceneManager.TitleMenu, "Settings");
            int volume = User.Settings.SfxVolume;
            float loudness = SoundPlayer.GetSfxVolume();
            // Left on the first row lowers the SFX volume by one step, and the sound player's
            // level drops at once.
            GameHost.Press(Keys.Left);
            Assert.Equal(volume - 1, User.Settings.SfxVolume);
            Assert.True(SoundPlayer.GetSfxVolume() < loudness);

            GameHost.Choose(settings, "Keyboard");
            KeyMapperMenu keys = GameHost.Field<KeyMapperMenu>(settings, "_keyMapperMenu");
            // After Move Up is chosen, the mapper waits two frames and then takes the next key, W,
            // as the binding.
            GameHost.Choose(keys, "Move Up");
            GameHost.Frames(2);
            GameHost.Press(Keys.W);
            GameHost.Frames(8);
            Assert.Equal(Keys.W, SoulcasterGame.PlayerOneController.GetKeyMappedToAction(PlayerActions.MoveUp));
            GameHost.Choose(keys, "(OK)");

            GameHost.Choose(settings, "Mouse");
            MouseMapperMenu mouse = GameHost.Field<MouseMapperMenu>(settings, "_mouseMapperMenu");
            // Row 1 of the mouse menu is put under the cursor; Left there sets the right button to
            // DispelSummons.
            GameHost.Invoke(() => mouse.CurrentMenu.CursorPosition = 1);
            GameHost.Press(Keys.Left);
            Assert.Equal(PlayerActions.DispelSummons, SoulcasterGame.PlayerOneController.GetActionMappedToMouseButton(MouseButtons.RightButton));
            // Two Escapes back out of the mouse menu and then the settings.
            GameHost.Press(Keys.Escape);
            GameHost.Frames(8);
            GameHost.Press(Keys.Escape);
            GameHost.Frames(8);

            GameHost.StartNewGame();
            MapGridPosition start = Play.MainCharacter.Glide.MapPosition;
            // Tapping W for two frames must move the hero one tile up under the new binding.
            GameHost.Hold(Keys.W);
            GameHost.Frames(2);
            GameHost.Hold();
            GameHost.Frames(20);
            Assert.Equal(start.Y - 1, Play.MainCharacter.Glide.MapPosition.Y);

            GameHost.Invoke(() =>
            {
                // Load rereads the saved settings, which must hold the new volume, key and button.
                User.Settings.Load();
                Assert.Equal(volume - 1, User.Settings.SfxVolume);
                Assert.Equal(Keys.W, SoulcasterGame.PlayerOneController.GetKeyMappedToAction(PlayerActions.MoveUp));
                Assert.Equal(PlayerActions.DispelSummons, SoulcasterGame.PlayerOneController.GetActionMappedToMouseButton(MouseButtons.RightButton));
                // Puts the bindings, the right button and the volume back and saves them, so later
                // tests start from these values.
                SoulcasterGame.PlayerOneController.RestoreKeyBindingsToDefault();
                SoulcasterGame.PlayerOneController.SetMappedMouseButton(MouseButtons.RightButton, PlayerActions.UseScroll);
                User.Settings.SfxVolume = volume;
                User.Settings.Save();
            });
        }

        [Fact]
        public void The_mouse_menu_steps_through_move_recall_scroll_and_nothing()
        {
            GameHost.GoToTitle();
            SettingsMenu settings = GameHost.Field<SettingsMenu>(SceneManager.TitleMenu, "_settingsMenu");
            GameHost.Choose(SceneManager.TitleMenu, "Settings");
            GameHost.Choose(settings, "Mouse");
            MouseMapperMenu mouse = GameHost.Field<MouseMapperMenu>(settings, "_mouseMapperMenu");
            // Each Right press on the first row moves the left button to the next action; the
            // fourth press lands on ClickToMove, closing a cycle of four.
            PlayerActions[] seen = new PlayerActions[4];
            for (int i = 0; i < 4; i++)
            {
                GameHost.Press(Keys.Right);
                seen[i] = SoulcasterGame.PlayerOneController.GetActionMappedToMouseButton(MouseButtons.LeftButton);
            }
            Assert.Equal(new[] { PlayerActions.DispelSummons, PlayerActions.UseScroll, PlayerActions.Nothing, PlayerActions.ClickToMove }, seen);
        }
    }
}
