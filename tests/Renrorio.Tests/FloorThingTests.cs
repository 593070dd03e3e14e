/*
 * Drives the running game through GameHost to check the first floor, gate-group scripts and the
 * merchant. Each test starts a new game. It then either moves the hero with held keys and stepped
 * frames, or changes state directly inside GameHost.Invoke. Private fields are read by name
 * through GameHost.Field. Play reads ActionMode.Instance on every access instead of keeping a
 * copy. Purchases are checked through inventory totals and the gold left afterwards.
 */
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Input;
using Renrorio.Actors;
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.GameModes;
using Renrorio.Items;
using Renrorio.MapData;
using Renrorio.Menus;
using Xunit;

namespace Renrorio.Tests
{
    public class FloorThingTests
    {
        static ActionMode Play
        {
            get { return ActionMode.Instance; }
        }

        /// <summary>
        /// Holds the key for 16 frames per tile less 8, then releases every key and runs 20 more
        /// frames before the next move; for two tiles the key is held for 24 frames.
        /// </summary>
        static void Walk(Keys key, int tiles)
        {
            GameHost.Hold(key);
            GameHost.Frames(16 * tiles - 8);
            GameHost.Hold();
            GameHost.Frames(20);
        }

        [Fact]
        public void The_first_floor_gives_an_emblem_and_its_trigger_opens_the_gate_tells_the_story_and_teaches_the_key()
        {
            // A fresh game first runs 300 frames, and the starting floor must still have no
            // Monster in it.
            GameHost.StartNewGame();
            GameHost.Frames(300);
            Assert.Empty(Play.Actors.OfType<Monster>());

            // One tile right and two down reach the emblem that grants the archer summon and
            // raises the summon limit to 1.
            Walk(Keys.Right, 1);
            Walk(Keys.Down, 2);
            Assert.True(Play.Inventory.CanSummon(CreatureTypes.Archer));
            Assert.Equal(1, Play.MaxSummons);

            // One tile left and two down from there step on the trigger, which opens the story
            // dialog with exclusive focus and removes every Gate.
            Walk(Keys.Left, 1);
            Walk(Keys.Down, 2);
            StoryDialog story = GameHost.Field<StoryDialog>(Play, "_storyDialog");
            Assert.True(story.HasExclusiveFocus);
            Assert.Empty(Play.Actors.OfType<Gate>());
            GameHost.Frames(20);
            TextAnimatorText(story).StartsWith("I am Shaedu.");
            // Enter advances the dialog at most four times and stops early once the dialog loses
            // focus.
            for (int i = 0; i < 4 && story.HasFocus; i++)
            {
                GameHost.Press(Keys.Enter);
                GameHost.Frames(10);
            }
            // Once play regains exclusive focus, the tooltip teaches the summon key, and monsters
            // must appear within the 200-step limit.
            Assert.True(GameHost.RunUntil(() => Play.HasExclusiveFocus, 30));
            GameHost.Frames(10);
            Assert.Equal("Press D1 to summon Shaedu.", GameHost.Field<string>(GameHost.Field<ToolTip>(Play, "_toolTip"), "_text"));
            Assert.True(GameHost.RunUntil(() => Play.Actors.OfType<Monster>().Any(), 200));
        }

        /// <summary>
        /// Reads the text that the dialog's private _textAnimator is currently showing.
        /// </summary>
        static string TextAnimatorText(StoryDialog story)
        {
            return GameHost.Field<Renrorio.Graphics.TextAnimator>(story, "_textAnimator").CurrentStoryTextString;
        }

        [Fact]
        public void A_group_s_script_runs_once()
        {
            GameHost.StartNewGame();
            StoryDialog story = GameHost.Field<StoryDialog>(Play, "_storyDialog");
            // The first activation of the Blue group runs its script and opens the story dialog;
            // once the dialog is closed, a second activation must leave it closed.
            GameHost.Invoke(() => Play.ActivateGateGroup(GateGroups.Blue));
            Assert.True(story.HasFocus);
            GameHost.Invoke(() => story.Close());
            GameHost.Invoke(() => Play.ActivateGateGroup(GateGroups.Blue));
            Assert.False(story.HasFocus);
        }

        /// <summary>
        /// Starts a game on the Debug1 floor with the given gold and the archer summon, then places
        /// the hero on the first Shop so the merchant menu opens; it waits until play gives up
        /// exclusive focus, plus 8 frames, before returning.
        /// </summary>
        static void EnterShop(int gold)
        {
            GameHost.StartNewGame();
            GameHost.Invoke(() =>
            {
                Play.SetNextFloor(Floor.FromFile("Debug1"));
                Play.SetNextFloorNow();
                Play.Inventory.AddGold(gold);
                Play.Inventory.AddAvailableSummon(CreatureTypes.Archer);
                Play.MainCharacter.Glide.MapPosition = Play.Actors.OfType<Shop>().First().Glide.MapPosition;
            });
            Assert.True(GameHost.RunUntil(() => !Play.HasExclusiveFocus, 10));
            GameHost.Frames(8);
        }

        /// <summary>
        /// Read again on every access from ActionMode's private _merchantMenu field.
        /// </summary>
        static MerchantMenuMode Merchant
        {
            get { return GameHost.Field<MerchantMenuMode>(Play, "_merchantMenu"); }
        }

        [Fact]
        public void The_shop_sells_items_orbs_and_upgrades_refuses_the_poor_and_lets_you_leave()
        {
            EnterShop(5000);
            // Each item is chosen twice and counts once, as the totals of 1 show.
            GameHost.Choose(Merchant, "Purchase Items");
            GameHost.Choose(Merchant, "Health Potion");
            GameHost.Choose(Merchant, "Health Potion");
            Assert.Equal(1, Play.Inventory.PotionsTotal);
            GameHost.Choose(Merchant, "Scroll of Ruin");
            GameHost.Choose(Merchant, "Scroll of Ruin");
            Assert.Equal(1, Play.Inventory.ScrollsTotal);
            GameHost.Choose(Merchant, "Soul Orb");
            GameHost.Choose(Merchant, "Soul Orb");
            Assert.Equal(2, Play.Inventory.SoulsTotal);
            // The gold left is 5000 less 150 for the potion, 300 for the scroll and 3500 for the
            // orb, which is 1050.
            Assert.Equal(5000 - 150 - 300 - 3500, Play.Inventory.Gold);

            GameHost.Choose(Merchant, "Exit");
            // "Exit" backs out of the item list before the archer's upgrade list is opened.
            GameHost.Choose(Merchant, "Upgrade Shaedu");
            GameHost.Choose(Merchant, "Steel Arrows");
            GameHost.Choose(Merchant, "Steel Arrows");
            Assert.Equal(1, Play.Inventory.GetUpgradesFor(CreatureTypes.Archer)._weaponLevel);

            // 100 gold is below the potion's price of 150, so the purchase is refused, the header
            // reads "Not enough cash!", and gold and potions stay as they were.
            GameHost.Invoke(() => Play.Inventory.Gold = 100);
            GameHost.Choose(Merchant, "Exit");
            GameHost.Choose(Merchant, "Purchase Items");
            GameHost.Choose(Merchant, "Health Potion");
            GameHost.Choose(Merchant, "Health Potion");
            Assert.Equal("Not enough cash!", Merchant.CurrentMenu.HeaderText);
            Assert.Equal(100, Play.Inventory.Gold);
            Assert.Equal(1, Play.Inventory.PotionsTotal);

            GameHost.Choose(Merchant, "Exit");
            GameHost.Choose(Merchant, "Exit");
            Assert.True(GameHost.RunUntil(() => Play.HasExclusiveFocus, 30));

            // D1 summons the archer, which must carry the Steel Arrows bought above.
            GameHost.Press(Keys.D1);
            Summon archer = Play.Actors.OfType<Summon>().Single();
            Assert.Equal("Steel Arrows", GameHost.Field<Weapon>(archer, "_equippedWeapon").Name);
        }

        [Fact]
        public void A_purchase_costs_exactly_the_price_and_each_track_offers_only_its_next_level()
        {
            GameHost.StartNewGame();
            GameHost.Invoke(() =>
            {
                Inventory inventory = Play.Inventory;
                inventory.AddAvailableSummon(CreatureTypes.Bomber);
                // With exactly 240 gold, buying the attack-speed upgrade at index 1 succeeds and
                // leaves 0, so its price is 240; the retry, with no gold left, must fail.
                inventory.AddGold(240);
                Item speed = SpiritWorld.GetStatsFor(CreatureTypes.Bomber).UpgradeAttackSpeedList[1];
                Assert.True(inventory.TryPurchase(speed));
                Assert.Equal(0, inventory.Gold);
                Assert.False(inventory.TryPurchase(speed));

                // The upgrade menu lists Molotov but not Demons's Ale, and has exactly two entries
                // across attack speed and range; the attack-speed entry is the next level, priced
                // at 1000.
                Menu top = inventory.CreateMenu();
                Menu upgrades = top.Items.First(i => i.Text == "Upgrade Bloodfire").MenuProvider.CreateMenu();
                string[] offered = upgrades.Items.Select(i => i.Text).ToArray();
                Assert.Contains(offered, t => t.StartsWith("Molotov"));
                Assert.DoesNotContain(offered, t => t.StartsWith("Demons's Ale"));
                Assert.Equal(2, offered.Count(t => t.StartsWith("Boost Attack Speed")) + offered.Count(t => t.StartsWith("Boost Range")));
                Assert.Contains(offered, t => t.StartsWith("Boost Attack Speed") && t.Contains("1000"));
                // An item's text is its name, a comma, then its price followed by G.
                Assert.Equal("Health Potion, 150G", new HealthPotion().ToString());
            });
        }
    }
}
