/*
 * Checks engine rules that need no level loaded. RandomNumber must return both of its bounds, the
 * menu cursor must wrap, and Select and SelectCancelItem must raise item and menu events in order.
 * Key remapping must refuse a key already in use and save an accepted one to Settings.txt. Menu
 * and controller checks run inside GameHost.Invoke.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework.Input;
using Renrorio.Menus;
using Xunit;

namespace Renrorio.Tests
{
    /// <summary>
    /// The rules the start-up parts rest on: random bounds, menus and key mapping.
    /// </summary>
    public class EngineRuleTests
    {
        [Fact]
        public void RandomNumber_includes_both_bounds_and_nothing_beyond()
        {
            HashSet<int> seen = new HashSet<int>();
            for (int i = 0; i < 2000; i++)
                seen.Add(SoulcasterGame.RandomNumber(-1, 1));
            Assert.Equal(new HashSet<int> { -1, 0, 1 }, seen);
        }

        /// <summary>
        /// Builds two OK items that record their text when selected, then a Cancel item. The menu's
        /// Back event records "back".
        /// </summary>
        static Menu ThreeItemMenu(List<string> chosen, out MenuItem cancel)
        {
            Menu menu = new Menu("Header");
            foreach (string text in new[] { "One", "Two" })
            {
                MenuItem item = new MenuItem(text, MenuActions.OK);
                item.Selected += (s, e) => chosen.Add(text);
                menu.AddItem(item);
            }
            cancel = new MenuItem("Back", MenuActions.Cancel);
            menu.AddItem(cancel);
            menu.Back += (s, e) => chosen.Add("back");
            return menu;
        }

        [Fact]
        public void The_menu_cursor_wraps_and_choosing_raises_the_item_and_the_menu()
        {
            GameHost.Invoke(() =>
            {
                List<string> chosen = new List<string>();
                MenuItem cancel;
                Menu menu = ThreeItemMenu(chosen, out cancel);
                menu.ItemSelected += (s, e) => chosen.Add("menu:" + e.MenuItem.Text);

                // From 0, -1 wraps to the last index, 2. Two steps of +1 then go 2 → 0 → 1.
                menu.MoveCursor(-1);
                Assert.Equal(2, menu.CursorPosition);
                menu.MoveCursor(1);
                menu.MoveCursor(1);
                Assert.Equal(1, menu.CursorPosition);
                menu.Select();
                // The item's Selected handler runs before the menu's ItemSelected handler.
                Assert.Equal(new[] { "Two", "menu:Two" }, chosen);
            });
        }

        [Fact]
        public void Cancel_goes_back_through_the_cancel_item_or_the_last_cancel_entry()
        {
            GameHost.Invoke(() =>
            {
                List<string> chosen = new List<string>();
                MenuItem cancel;
                Menu menu = ThreeItemMenu(chosen, out cancel);
                menu.SelectCancelItem();
                Assert.Equal(new[] { "back" }, chosen);
                // Cancelling through the Cancel item moves the cursor onto it at index 2.
                Assert.Equal(2, menu.CursorPosition);

                chosen.Clear();
                menu.SetCancelMenuItem(menu.Items[0]);
                menu.SelectCancelItem();
                // With the first item set as the cancel item, cancelling raises that item's own
                // Selected event and no Back.
                Assert.Equal(new[] { "One" }, chosen);

                Menu noCancel = new Menu();
                noCancel.AddItem(new MenuItem("Restart", MenuActions.OK));
                noCancel.SetCancelMenuItem(null);
                noCancel.SelectCancelItem();
                // With no cancel item, SelectCancelItem does nothing and the cursor stays on the
                // only entry.
                Assert.Equal(0, noCancel.CursorPosition);
            });
        }

        [Fact]
        public void A_key_another_action_holds_is_refused_and_a_free_key_is_mapped_and_saved()
        {
            GameHost.Invoke(() =>
            {
                EntityController controller = SoulcasterGame.PlayerOneController;
                // Starts from the default bindings, where Up moves up, and puts them back at the
                // end for the tests that follow.
                controller.RestoreKeyBindingsToDefault();
                // Down is already bound to another action, so the request is refused and MoveUp
                // stays on Up.
                Assert.False(controller.TrySetMappedKey(PlayerActions.MoveUp, Keys.Down));
                Assert.Equal(Keys.Up, controller.GetKeyMappedToAction(PlayerActions.MoveUp));

                Assert.True(controller.TrySetMappedKey(PlayerActions.MoveUp, Keys.W));
                Assert.Equal(Keys.W, controller.GetKeyMappedToAction(PlayerActions.MoveUp));
                string saved = File.ReadAllText(Path.Combine(User.Settings.StorageFolder, "Settings.txt"));
                Assert.Contains("Key.MoveUp=W", saved);
                controller.RestoreKeyBindingsToDefault();
            });
        }
    }
}
