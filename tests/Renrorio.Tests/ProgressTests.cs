/*
 * Checks progress across floors and sessions: finishing the campaign, unlocks and best times, hard
 * mode, the credits, continuing an autosave, challenge rooms, and the password that encodes an
 * inventory. Tests move between floors by teleporting the hero onto an Exit. They move between
 * scenes through the title menu that GameHost opens. Best times and unlocks live in
 * User.UnlockableData, which keeps them from test to test, so the assertions on them allow earlier
 * results. Inventories are compared through their password strings.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework.Input;
using Renrorio.Actors;
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.GameModes;
using Renrorio.MapData;
using Renrorio.Menus;
using Xunit;

namespace Renrorio.Tests
{
    public class ProgressTests
    {
        static ActionMode Play
        {
            get { return ActionMode.Instance; }
        }

        /// <summary>
        /// Puts the hero on the floor's first Exit and runs two frames, which is enough for the
        /// tests below to see the next floor or scene.
        /// </summary>
        static void TakeExit()
        {
            GameHost.Invoke(() => Play.MainCharacter.Glide.MapPosition = Play.Actors.OfType<Exit>().First().Glide.MapPosition);
            GameHost.Frames(2);
        }

        [Fact]
        public void Finishing_the_last_floor_shows_the_run_unlocks_hard_with_the_best_time_and_hard_monsters_are_tougher()
        {
            GameHost.StartNewGame();
            GameHost.Invoke(() =>
            {
                // Jumps straight to the last floor in FloorList, so a single exit finishes the
                // campaign.
                Play.SetNextFloor(Floor.FromFile(FloorList.Floors.Last()));
                Play.SetNextFloorNow();
            });
            GameHost.Frames(60);
            TakeExit();
            Assert.IsAssignableFrom<PlayStatisticsMode>(SceneManager.CurrentScene);
            // Finishing Normal records a best time and unlocks the Tank. The stored time may come
            // from an earlier, faster run, so it is only required to be no greater than this run's
            // total.
            TimeSpan best = User.UnlockableData.GetBestCampaignTime(Unlockables.NormalMode);
            Assert.NotEqual(TimeSpan.Zero, best);
            Assert.True(best <= PlayStatisticsMode.Statistics.TotalTime);
            Assert.True(User.UnlockableData.IsUnlocked(Unlockables.Tank));
            // After 40 frames, Escape leaves the statistics screen for the title.
            GameHost.Frames(40);
            GameHost.Press(Keys.Escape);
            Assert.True(GameHost.RunUntil(() => SceneManager.CurrentScene is TitleMenu, 200));

            GameHost.GoToTitle();
            GameHost.Choose(SceneManager.TitleMenu, "New Game");
            NewGameMenu newGame = GameHost.Field<NewGameMenu>(SceneManager.TitleMenu, "_newGameMenu");
            // With Hard unlocked, the new-game menu lists both modes, and its tooltip shows the
            // best time formatted by ToTimeTrialString.
            Assert.Equal(new[] { "Normal", "Hard", "(Back)" }, newGame.CurrentMenu.Items.Select(i => i.Text).ToArray());
            BestTimeToolTip bestTime = GameHost.Field<BestTimeToolTip>(newGame, "_toolTip");
            Assert.True(bestTime.Visible);
            Assert.Equal("Best Time: " + best.ToTimeTrialString(), bestTime.Text);

            GameHost.Choose(newGame, "Hard");
            // The confirmation appears only when an autosave exists, so it is answered only if it
            // has focus.
            if (GameHost.Field<ConfirmationMenu>(newGame, "_confirmationMenu").HasFocus)
                GameHost.Choose(GameHost.Field<ConfirmationMenu>(newGame, "_confirmationMenu"), "Yes");
            Assert.True(GameHost.RunUntil(() => SceneManager.CurrentScene is ActionMode, 30));
            Assert.True(ActionMode.IsHardMode);
            // A Rat built while hard mode is on has 25 health.
            GameHost.Invoke(() => Assert.Equal(25, new Monster(CreatureTypes.Rat).Health));
        }

        [Fact]
        public void The_credits_scroll_with_their_song_and_return_to_the_title_on_every_visit()
        {
            // Two visits show that the credits start and return to the title each time.
            for (int visit = 0; visit < 2; visit++)
            {
                GameHost.GoToTitle();
                GameHost.Choose(SceneManager.TitleMenu, "Credits");
                Assert.IsType<SoulcasterOneCredits>(SceneManager.CurrentScene);
                // The current song sits in SoundPlayer's private static _customSongPlayer, read by
                // reflection with a null target.
                object songPlayer = typeof(SoundPlayer).GetField("_customSongPlayer", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
                Assert.Equal(Songs.CreditsTheme, ((Auxiliary.CustomSongPlayer)songPlayer).CurrentSong);
                // The credits end on their own; the large limit leaves them time to scroll.
                Assert.True(GameHost.RunUntil(() => SceneManager.CurrentScene is TitleMenu, 10000));
            }
        }

        [Fact]
        public void Continue_resumes_the_autosaved_floor_with_the_same_inventory_and_statistics_and_new_game_asks_first()
        {
            // Two exits from the first floor lead to the third, FloorList.Floors[2].
            GameHost.StartNewGame();
            TakeExit();
            TakeExit();
            Assert.Equal(FloorList.Floors[2], Play.CurrentFloor.Name);
            GameHost.Frames(60);
            TimeSpan time = TimeSpan.Zero;
            GameHost.Invoke(() =>
            {
                // Changes gold, items, souls and the Bomber's weapon, summons a Bomber, then
                // restarts the floor; the total time is read right after the restart.
                Play.Inventory.AddAvailableSummon(CreatureTypes.Bomber);
                Play.Inventory.UpgradeWeapon(CreatureTypes.Bomber);
                Play.Inventory.AddGold(321);
                Play.Inventory.AddPotion();
                Play.Inventory.AddScroll();
                Play.Inventory.IncreaseSoulsTotal();
                Play.TrySummon(CreatureTypes.Bomber);
                Play.RestartFloor();
                time = Play.Statistics.TotalTime;
            });
            // The password text stands for the whole inventory when comparing before and after
            // Continue.
            string saved = Password.FromInventory(Play.Inventory).ToString();

            GameHost.GoToTitle();
            GameHost.Choose(SceneManager.TitleMenu, "Continue");
            Assert.True(GameHost.RunUntil(() => SceneManager.CurrentScene is ActionMode, 30));
            Assert.Equal(FloorList.Floors[2], Play.CurrentFloor.Name);
            Assert.Equal(saved, Password.FromInventory(Play.Inventory).ToString());
            // Continue may add at most one second to the saved time, and the Bomber summoned
            // before the restart still counts once.
            Assert.InRange(Play.Statistics.TotalTime, time, time + TimeSpan.FromSeconds(1));
            Assert.Equal(1, Play.Statistics.TotalSummonCountsFor(CreatureTypes.Bomber));

            GameHost.GoToTitle();
            GameHost.Choose(SceneManager.TitleMenu, "New Game");
            NewGameMenu newGame = GameHost.Field<NewGameMenu>(SceneManager.TitleMenu, "_newGameMenu");
            GameHost.Choose(newGame, "Normal");
            // With an autosave present, Normal asks before overwriting; the test then leaves
            // through the title without answering.
            ConfirmationMenu confirm = GameHost.Field<ConfirmationMenu>(newGame, "_confirmationMenu");
            Assert.True(confirm.HasExclusiveFocus);
            Assert.Equal("Autosave found. Overwrite?", confirm.CurrentMenu.HeaderText);
            GameHost.GoToTitle();
        }

        [Fact]
        public void The_challenge_rooms_play_in_order_without_a_stage_and_end_on_the_title()
        {
            GameHost.GoToTitle();
            GameHost.Choose(SceneManager.TitleMenu, "Challenge Rooms");
            Assert.True(GameHost.RunUntil(() => SceneManager.CurrentScene is ActionMode, 30));
            // Challenge rooms run in ActionMode with stage number 0, and each exit loads the next
            // room in FloorList.ChallengeRooms order.
            Assert.True(Play.ChallengeRoomMode);
            Assert.Equal(0, Play.StageNumberOneBased);
            foreach (string room in FloorList.ChallengeRooms)
            {
                Assert.Equal(room, Play.CurrentFloor.Name);
                TakeExit();
            }
            // After the last room, the title menu is the current scene.
            Assert.IsAssignableFrom<TitleMenu>(SceneManager.CurrentScene);
        }

        [Fact]
        public void The_better_of_two_times_is_kept_and_unlocks_survive_a_restart()
        {
            GameHost.Invoke(() =>
            {
                // A worse time of 40 minutes does not replace 30, while a better one of 20 does.
                User.UnlockableData.SaveCampaignBestTime(Unlockables.NoAeox, TimeSpan.FromMinutes(30));
                User.UnlockableData.SaveCampaignBestTime(Unlockables.NoAeox, TimeSpan.FromMinutes(40));
                Assert.Equal(TimeSpan.FromMinutes(30), User.UnlockableData.GetBestCampaignTime(Unlockables.NoAeox));
                User.UnlockableData.SaveCampaignBestTime(Unlockables.NoAeox, TimeSpan.FromMinutes(20));
                User.UnlockableData.Unlock(Unlockables.BeastMode);
                // Save followed by Load proves that the 20-minute time and the BeastMode unlock
                // come back from storage.
                User.UnlockableData.Save();
                User.UnlockableData.Load();
                Assert.Equal(TimeSpan.FromMinutes(20), User.UnlockableData.GetBestCampaignTime(Unlockables.NoAeox));
                Assert.True(User.UnlockableData.IsUnlocked(Unlockables.BeastMode));
                // A mode with no saved time reads as TimeSpan.Zero.
                Assert.Equal(TimeSpan.Zero, User.UnlockableData.GetBestCampaignTime(Unlockables.NoShaedu));
            });
        }

        [Fact]
        public void A_password_written_and_read_back_rebuilds_the_same_inventory()
        {
            GameHost.Invoke(() =>
            {
                // A fresh Inventory, apart from the game's, so the round trip depends only on
                // these calls.
                Inventory inventory = new Inventory();
                inventory.AddAvailableSummon(CreatureTypes.Archer);
                inventory.AddAvailableSummon(CreatureTypes.Tank);
                inventory.UpgradeRange(CreatureTypes.Archer);
                inventory.UpgradeMaxHealth(CreatureTypes.Tank);
                inventory.UpgradeAttackSpeed(CreatureTypes.Tank);
                inventory.AddGold(4321);
                inventory.AddScroll();
                inventory.IncreaseSoulsTotal();
                // Writes the inventory as a password, turns it into a string, parses that string
                // and rebuilds an Inventory from it.
                Inventory rebuilt = Inventory.FromPassword(Password.Parse(Password.FromInventory(inventory).ToString()));
                Assert.Equal(inventory.Gold, rebuilt.Gold);
                Assert.Equal(inventory.ScrollsTotal, rebuilt.ScrollsTotal);
                Assert.Equal(3, rebuilt.SoulsTotal);
                Assert.Equal(1, rebuilt.GetUpgradesFor(CreatureTypes.Archer)._rangeUpgradeLevel);
                Assert.Equal("0, 1, 0, 1", rebuilt.GetUpgradesFor(CreatureTypes.Tank).ToString());
                // A creature that was never added has no upgrade record, so GetUpgradesFor gives
                // null.
                Assert.Null(rebuilt.GetUpgradesFor(CreatureTypes.Bomber));
            });
        }
    }
}
