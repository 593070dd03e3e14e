/*
 * Tracks the hero's gold, potions, scrolls and soul orb count, and an UpgradeState of zero-based
 * levels for each unlocked summon type. Shop menus are built on demand: CreateMenu offers a
 * general items submenu plus one upgrade submenu per summon. Each upgrade submenu sells the entry
 * one past the current level in that summon's CreatureStats lists. Purchases deduct gold and then
 * call the item's Obtain with this inventory. AutoFarm spends a budget the same way, picking
 * affordable next items and biasing the choice through FilterStats toward the debug-chosen
 * favourites. MainCharacter must be assigned before potions are used, or added past their cap, and
 * before the items submenu is built.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Renrorio.Graphics;
using Renrorio.Items;
using Renrorio.MapData;
using Renrorio.Menus;

namespace Renrorio.Actors.Creatures.Heroes
{
    public class Inventory : IMenuProvider
    {
        /// <summary>
        /// Dereferenced by TryUsePotion, by AddPotion at the cap and by HeroItemMenu. Clone does
        /// not copy it, so a cloned inventory holds null here until it is assigned.
        /// </summary>
        public Creature MainCharacter;

        /// <summary>
        /// Capped at 3 by AddScroll. TryUseScroll refuses at 0, so it cannot go negative through
        /// these methods.
        /// </summary>
        private int _scrollsTotal;

        /// <summary>
        /// AddGold keeps this within 0..99999, but the Gold setter and TryPurchase write it without
        /// that clamp.
        /// </summary>
        private int _gold;

        /// <summary>
        /// Doubles as the index of the next orb in _soulOrbList. AddAvailableSummon raises it to at
        /// least the summon count, and RemoveSummon resets it to that count.
        /// </summary>
        private int _soulOrbsTotal;

        /// <summary>
        /// A key being present means that summon is unlocked, and its value holds the summon's
        /// levels. Most readers here index the dictionary directly, so passing a type that is not
        /// unlocked throws KeyNotFoundException.
        /// </summary>
        private Dictionary<CreatureTypes, UpgradeState> _summonUpgradeList =
            new Dictionary<CreatureTypes, UpgradeState>();

        /// <summary>
        /// Capped at 3 by AddPotion.
        /// </summary>
        private int _potionsTotal;

        /// <summary>
        /// Sold strictly in order: the orb at index _soulOrbsTotal is the next one offered. Once
        /// the total reaches the array length of 5, none are left to sell.
        /// </summary>
        private readonly SoulOrb[] _soulOrbList = new[]
                                                      {
                                                          new SoulOrb(3500),
                                                          new SoulOrb(3500),
                                                          new SoulOrb(3500),
                                                          new SoulOrb(3600),
                                                          new SoulOrb(9999)
                                                      };

        public string ToolTipText
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Copies the counters and gives each summon its own UpgradeState copy, so upgrading the
        /// clone leaves this inventory unchanged.
        /// </summary>
        public object Clone()
        {
            var result = new Inventory {_scrollsTotal = this._scrollsTotal, _gold = this._gold, _soulOrbsTotal = this._soulOrbsTotal, _potionsTotal = this.PotionsTotal};
            foreach (var summonType in _summonUpgradeList.Keys)
            {
                // Creates the key with an empty state that the next line replaces. It can also
                // raise the copied soul orb count up to the summon count.
                result.AddAvailableSummon(summonType);
                result._summonUpgradeList[summonType] = (UpgradeState) this._summonUpgradeList[summonType].Clone();
            }

            return result;
        }

        /// <summary>
        /// True only when attack speed, range and max health each sit at the last index of their
        /// list and the weapon sits one short of its last. Example: with 6 weapons and 3 entries in
        /// each upgrade list, levels 4, 2, 2, 2 return true. This is the gate that releases the
        /// final weapon. Throws if summonType is not unlocked.
        /// </summary>
        public bool IsMaxedOut( CreatureTypes summonType)
        {
            var upgradeState = _summonUpgradeList[summonType];
            return upgradeState._weaponLevel == SpiritWorld.GetStatsFor( summonType).WeaponList.Count - 2 &&
                   upgradeState._rangeUpgradeLevel == SpiritWorld.GetStatsFor( summonType).UpgradeRangeList.Count - 1 &&
                   upgradeState._maxHealthLevel == SpiritWorld.GetStatsFor( summonType).UpgradeMaxHealthList.Count - 1 &&
                   upgradeState._attackSpeedLevel == SpiritWorld.GetStatsFor( summonType).UpgradeAttackSpeedList.Count - 1;
        }

        /// <summary>
        /// Archer and Bomber restore their weapon, attack speed and range levels, while Tank
        /// restores weapon, attack speed and max health. Levels not read from the password stay at
        /// 0.
        /// </summary>
        public static Inventory FromPassword(Password password)
        {
            var result = new Inventory();

            if (password.ArcherAvailable)
            {
                result.AddAvailableSummon(CreatureTypes.Archer);

                result._summonUpgradeList[CreatureTypes.Archer]._weaponLevel =
                    password.ArcherWeaponLevel;
                result._summonUpgradeList[CreatureTypes.Archer]._attackSpeedLevel =
                    password.ArcherAttackSpeedLevel;
                result._summonUpgradeList[CreatureTypes.Archer]._rangeUpgradeLevel =
                    password.ArcherRangeUpgradeLevel;
            }

            if (password.TankAvailable)
            {
                result.AddAvailableSummon(CreatureTypes.Tank);

                result._summonUpgradeList[CreatureTypes.Tank]._weaponLevel =
                    password.TankWeaponLevel;
                result._summonUpgradeList[CreatureTypes.Tank]._attackSpeedLevel =
                    password.TankAttackSpeedLevel;
                result._summonUpgradeList[CreatureTypes.Tank]._maxHealthLevel =
                    password.TankHealthLevel;
            }

            if (password.BomberAvailable)
            {
                result.AddAvailableSummon(CreatureTypes.Bomber);

                result._summonUpgradeList[CreatureTypes.Bomber]._weaponLevel =
                    password.BomberWeaponLevel;
                result._summonUpgradeList[CreatureTypes.Bomber]._attackSpeedLevel =
                    password.BomberAttackSpeedLevel;
                result._summonUpgradeList[CreatureTypes.Bomber]._rangeUpgradeLevel =
                    password.BomberRangeUpgradeLevel;
            }

            // Counters are assigned after the summons are added, so the password's soul orb value
            // replaces whatever AddAvailableSummon raised it to.
            result._gold = password.Gold;
            result._potionsTotal = password.Potions;
            result._scrollsTotal = password.Scrolls;
            result._soulOrbsTotal = password.SoulOrbs;

            return result;
        }

        /// <summary>
        /// At 0 potions it returns false and changes nothing. Otherwise it spends one potion, heals
        /// MainCharacter and plays the restore sound.
        /// </summary>
        public bool TryUsePotion()
        {
            if (_potionsTotal == 0)
            {
                return false;
            }

            _potionsTotal--;
            MainCharacter.RestoreHealth();
            SoundPlayer.PlaySoundEffect(SoundEffects.UiRestoreHealth);
            return true;
        }

        /// <summary>
        /// Adds one and clamps at 3, so a fourth scroll is simply lost.
        /// </summary>
        public void AddScroll()
        {
            _scrollsTotal++;
            if (_scrollsTotal > 3)
            {
                _scrollsTotal = 3;
            }
        }

        public int ScrollsTotal
        {
            get { return _scrollsTotal; }
        }

        public int PotionsTotal
        {
            get { return _potionsTotal; }
        }

        public int SoulOrbsTotal
        {
            get { return _soulOrbsTotal; }
        }

        /// <summary>
        /// Spends one scroll and reports true, or reports false at 0 and changes nothing.
        /// </summary>
        public bool TryUseScroll()
        {
            if (_scrollsTotal == 0)
            {
                return false;
            }

            _scrollsTotal--;
            return true;
        }

        public int Gold
        {
            get { return _gold; }
            set { _gold = value; }
        }

        /// <summary>
        /// Accepts negative amounts and clamps the result to 0..99999. Example: 99990 + 20 gives
        /// 99999, and 10 + (-25) gives 0.
        /// </summary>
        public void AddGold(int amount)
        {
            _gold += amount;
            if (_gold > 99999)
            {
                _gold = 99999;
            }

            if (_gold < 0)
            {
                _gold = 0;
            }
        }

        /// <summary>
        /// Returns null once all five orbs are sold. Example: with _soulOrbsTotal at 2 it returns
        /// the third orb.
        /// </summary>
        public SoulOrb GetNextSoulOrb()
        {
            if (_soulOrbsTotal >= _soulOrbList.Length)
            {
                return null;
            }

            return _soulOrbList[_soulOrbsTotal];
        }

        /// <summary>
        /// These four methods each raise one level by one with no bounds check, and they throw if
        /// ct is not unlocked. The menus and GetListOfAffordableItems only offer an upgrade when
        /// its next index exists.
        /// </summary>
        public void UpgradeRange(CreatureTypes ct)
        {
            _summonUpgradeList[ct]._rangeUpgradeLevel++;
        }

        public void UpgradeAttackSpeed(CreatureTypes ct)
        {
            _summonUpgradeList[ct]._attackSpeedLevel++;
        }

        public void UpgradeMaxHealth(CreatureTypes ct)
        {
            _summonUpgradeList[ct]._maxHealthLevel++;
        }

        public void UpgradeWeapon(CreatureTypes ct)
        {
            _summonUpgradeList[ct]._weaponLevel++;
        }

        public bool HasSummons
        {
            get { return _summonUpgradeList.Count > 0; }
        }

        /// <summary>
        /// Returns the same value as SoulOrbsTotal.
        /// </summary>
        public int SoulsTotal
        {
            get { return _soulOrbsTotal; }
        }

        /// <summary>
        /// Needs the type to be unlocked with a non-null state stored for it.
        /// </summary>
        public bool CanSummon(CreatureTypes summonType)
        {
            if (!HasSummons)
            {
                return false;
            }

            if (_summonUpgradeList.ContainsKey(summonType) && _summonUpgradeList[summonType] != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Hands the summon the stored UpgradeState itself, not a clone. Returns null when the type
        /// is not unlocked or has no case in the switch.
        /// </summary>
        public Summon TrySummon(CreatureTypes heroType)
        {
            if (!HasSummons)
            {
                return null;
            }

            if (!_summonUpgradeList.ContainsKey(heroType))
            {
                return null;
            }

            switch (heroType)
            {
                case CreatureTypes.Archer:
                    return new Archer(_summonUpgradeList[heroType]);
                case CreatureTypes.Bomber:
                    return new Bomber(_summonUpgradeList[heroType]);
                case CreatureTypes.Tank:
                    return new Tank(_summonUpgradeList[heroType]);
            }
            return null;
        }

        /// <summary>
        /// Adds one potion. At the cap of 3 the extra potion is not stored, and MainCharacter is
        /// healed straight away instead.
        /// </summary>
        public void AddPotion()
        {
            _potionsTotal++;
            if (_potionsTotal > 3)
            {
                _potionsTotal = 3;
                MainCharacter.RestoreHealth();
            }
        }

        /// <summary>
        /// Has no upper bound; GetNextSoulOrb returns null for totals past the end of the orb
        /// array.
        /// </summary>
        public void IncreaseSoulsTotal()
        {
            _soulOrbsTotal++;
        }

        /// <summary>
        /// The item is affordable when its cost is at most the gold held, so buying with exactly
        /// enough leaves 0. Gold is deducted before Obtain receives this inventory to apply the
        /// item.
        /// </summary>
        public bool TryPurchase(Item item)
        {
            if (item.Cost > _gold)
            {
                return false;
            }

            _gold -= item.Cost;
            item.Obtain(this);

            return true;
        }

        /// <summary>
        /// Returns null for a type that is not unlocked, unlike the Upgrade methods, which throw.
        /// </summary>
        public UpgradeState GetUpgradesFor(CreatureTypes ct)
        {
            if (_summonUpgradeList.ContainsKey(ct))
            {
                return _summonUpgradeList[ct];
            }

            return null;
        }

        /// <summary>
        /// Leaves the levels of an already unlocked type untouched. Keeps the soul orb count at
        /// least the number of summons: unlocking a second summon with 1 orb raises the count to 2.
        /// </summary>
        public void AddAvailableSummon( CreatureTypes creatureType)
        {
            if (!_summonUpgradeList.ContainsKey(creatureType))
            {
                _summonUpgradeList[creatureType] = new UpgradeState();
            }

            if (_soulOrbsTotal < _summonUpgradeList.Count)
            {
                _soulOrbsTotal = _summonUpgradeList.Count;
            }
        }

        /// <summary>
        /// Unlike AddAvailableSummon, this sets the soul orb count to the summon count outright, so
        /// orbs beyond that count are dropped.
        /// </summary>
        public void RemoveSummon(CreatureTypes creatureType)
        {
            if (_summonUpgradeList.ContainsKey(creatureType))
            {
                _summonUpgradeList.Remove(creatureType);
            }

            _soulOrbsTotal = _summonUpgradeList.Count;
        }

        /// <summary>
        /// Lists the general items entry first, then one upgrade entry per unlocked summon in
        /// dictionary key order, then Exit.
        /// </summary>
        public Menu CreateMenu()
        {
            var result = new Menu("Greetings, traveler!" + Environment.NewLine + "What'll it be today?");

            result.AddItem(new MenuItem(new HeroItemMenu(this)));

            foreach (var summonType in _summonUpgradeList.Keys)
            {
                var stats = SpiritWorld.GetStatsFor( summonType);
                result.AddItem(new MenuItem(new SummonUpgradePurchaseMenu(this, stats)));
            }

            result.AddItem(MenuItem.Exit);

            return result;
        }

        public Sprite Tile
        {
            get { return TileFactory.CreateMiscTile(3, 3); }
        }

        public string ItemText
        {
            get { return "inventory"; }
        }

        /// <summary>
        /// Spends the budget argument rather than _gold and returns what is left; with the debug
        /// mode off it returns the budget untouched. Each pass rebuilds the candidate list from the
        /// current state, so it sees whatever the previous Obtain changed.
        /// </summary>
        public int AutoFarm(int budget)
        {
            if (DebugSettings.AutoFarmMode == AutoFarmModes.Off)
            {
                return budget;
            }

            var items = new List<Item>();
            var done = false;
            while (!done)
            {
                items.Clear();

                // Only the next orb in sequence can be a candidate.
                var orb = GetNextSoulOrb();
                if (orb != null && orb.Cost <= budget)
                {
                    items.Add(orb);
                }

                foreach (var summonType in _summonUpgradeList.Keys)
                {
                    var stats = SpiritWorld.GetStatsFor(summonType);
                    var upgradeMenu = new SummonUpgradePurchaseMenu(this, stats);
                    // The summon type picks the UpgradeState, and stats supplies the lists that
                    // the next items are taken from.
                    items.AddRange(upgradeMenu.GetListOfAffordableItems(summonType, budget));
                }

                // The loop ends only when nothing at all fits the remaining budget.
                if (items.Count == 0)
                {
                    done = true;
                    break;
                }

                // Favoured candidates win whenever there are any; otherwise the pick is random
                // among all affordable items.
                var filteredItems = FilterStats(items);

                Item item;
                if (filteredItems.Count > 0)
                {
                    item = filteredItems[SoulcasterGame.RandomNumber(0, filteredItems.Count - 1)];
                }
                else
                {
                    item = items[SoulcasterGame.RandomNumber(0, items.Count - 1)];
                }
                // Deducting each cost shrinks what later passes can afford, which is what
                // eventually empties the list.
                budget -= item.Cost;
                item.Obtain(this);
            }

            return budget;
        }

        /// <summary>
        /// Narrows the candidates toward the debug-favoured summon and upgrade kind. Example:
        /// favoured Archer and Range with items [Tank range, Archer weapon, Archer range] returns
        /// only Archer range. Every item needs non-null TargetStats.
        /// </summary>
        public List<Item> FilterStats(List<Item> items)
        {
            var result = new List<Item>();
            Type type = null;
            var creatureType = DebugSettings.AutoFarmFavoredSummon;
            // Favoured types not covered by these cases leave type null, so then only the favoured
            // creature decides.
            switch (DebugSettings.AutoFarmFavoredType)
            {
                case UpgradeTypes.Weapon:
                    type = typeof (Weapon);
                    break;
                case UpgradeTypes.AttackSpeed:
                    type = typeof (AttackSpeedUpgrade);
                    break;
                case UpgradeTypes.Range:
                    type = typeof (RangeUpgrade);
                    break;
                case UpgradeTypes.MaxHealth:
                    type = typeof (MaxHealthUpgrade);
                    break;
                case UpgradeTypes.SoulOrb:
                    type = typeof (SoulOrb);
                    // For soul orbs the creature filter becomes Undefined, so it matches items
                    // whose target stats report that type.
                    creatureType = CreatureTypes.Undefined;
                    break;
            }

            foreach (var item in items)
            {
                // An item matching both the creature and the type returns at once as the only
                // choice. IsSubclassOf lets derived item classes match as well.
                if (item.TargetStats.CreatureType == creatureType)
                {
                    if (type != null)
                    {
                        if (item.GetType() == type || item.GetType().IsSubclassOf(type))
                        {
                            result.Clear();
                            result.Add(item);
                            return result;
                        }
                    }
                }

                // Otherwise every item matching either the creature or the type is kept, in input
                // order.
                if (item.TargetStats.CreatureType == creatureType)
                {
                    result.Add(item);
                }
                else if (type != null &&
                         (item.GetType() == type || item.GetType().IsSubclassOf(type)))
                {
                    result.Add(item);
                }

            }

            return result;
        }

        #region Nested type: HeroItemMenu

        /// <summary>
        /// Submenu for consumables and soul orbs; it reads the owning inventory's private counters
        /// directly.
        /// </summary>
        private class HeroItemMenu : IMenuProvider
        {
            private readonly Inventory Inventory;

            public string ToolTipText
            {
                get { return string.Empty; }
            }

            public HeroItemMenu(Inventory inventory)
            {
                this.Inventory = inventory;
            }

            #region IMenuProvider Members

            public Menu CreateMenu()
            {
                var result = new Menu("Got some rare things" + Environment.NewLine + "on sale!");

                // Potions stay on sale at the cap while the hero is hurt, because AddPotion heals
                // instead of storing once the cap is reached.
                if (Inventory._potionsTotal < 3 || !Inventory.MainCharacter.IsAtFullHealth)
                {
                    result.AddItem(new MenuItem(new HealthPotion()));
                }

                if (Inventory._scrollsTotal < 3)
                {
                    result.AddItem(new MenuItem(new WizardScroll()));
                }

                // Only the next orb is offered, and nothing is offered once all have been sold.
                SoulOrb orb = Inventory.GetNextSoulOrb();
                if (orb != null)
                {
                    result.AddItem(new MenuItem(orb));
                }

                result.AddItem(MenuItem.Exit);

                return result;
            }

            public string ItemText
            {
                get { return "Purchase Items"; }
            }

            public Sprite Tile
            {
                get { return TileFactory.CreateMiscTile(2, 10); }
            }

            #endregion
        }

        #endregion
        #region Nested type: SummonUpgradePurchaseMenu

        /// <summary>
        /// Upgrade shop for one summon kind: Stats supplies the ordered lists and ct selects that
        /// summon's UpgradeState. A level L means index L is current and L + 1 is for sale, while L
        /// == Count - 1 means the list is finished.
        /// </summary>
        private class SummonUpgradePurchaseMenu : IMenuProvider
        {
            private readonly Inventory Inventory;
            private readonly CreatureStats Stats;

            public string ToolTipText
            {
                get { return string.Empty; }
            }

            public SummonUpgradePurchaseMenu(Inventory inventory, CreatureStats stats)
            {
                this.Inventory = inventory;
                this.Stats = stats;
            }

            #region IMenuProvider Members

            public string ItemText
            {
                get { return "Upgrade " + Stats.Name; }
            }

            public Sprite Tile
            {
                get { return TileFactory.CreateCreatureTile(Stats.DefaultTile); }
            }

            /// <summary>
            /// At weapon level 4 the next weapon is withheld until IsMaxedOut holds for this
            /// summon.
            /// </summary>
            private Weapon GetNextWeapon(CreatureTypes ct)
            {
                var upgradeState = Inventory._summonUpgradeList[ct];
                if (upgradeState._weaponLevel == Stats.WeaponList.Count - 1)
                {
                    return null;
                }
                if (upgradeState._weaponLevel == 4 && !Inventory.IsMaxedOut(ct))
                {
                    return null;
                }

                return Stats.WeaponList[upgradeState._weaponLevel + 1];
            }

            private AttackSpeedUpgrade GetNextAttackSpeedUpgrade(CreatureTypes ct)
            {
                var upgradeState = Inventory._summonUpgradeList[ct];
                if (upgradeState._attackSpeedLevel == Stats.UpgradeAttackSpeedList.Count - 1)
                {
                    return null;
                }
                return Stats.UpgradeAttackSpeedList[upgradeState._attackSpeedLevel + 1];
            }

            private RangeUpgrade GetNextRangeUpgrade(CreatureTypes ct)
            {
                var upgradeState = Inventory._summonUpgradeList[ct];
                if (upgradeState._rangeUpgradeLevel == Stats.UpgradeRangeList.Count - 1)
                {
                    return null;
                }
                return Stats.UpgradeRangeList[upgradeState._rangeUpgradeLevel + 1];
            }

            private MaxHealthUpgrade GetNextMaxHealthUpgrade(CreatureTypes ct)
            {
                var upgradeState = Inventory._summonUpgradeList[ct];
                if (upgradeState._maxHealthLevel == Stats.UpgradeMaxHealthList.Count - 1)
                {
                    return null;
                }
                return Stats.UpgradeMaxHealthList[upgradeState._maxHealthLevel + 1];
            }

            /// <summary>
            /// Writes the sales text onto the upgrade object held in Stats before listing it, so
            /// the text is refreshed each time the menu is built. Example: with NewRange values 1,
            /// 2, 3 and level 0, it reads 1 to 2 and is labelled Level 2, since levels are
            /// zero-based and name the current entry.
            /// </summary>
            private void TryAddRangeUpgradeMenuItem(CreatureTypes ct, Menu menu)
            {
                var upgradeState = Inventory._summonUpgradeList[ct];
                if (upgradeState._rangeUpgradeLevel == Stats.UpgradeRangeList.Count - 1)
                {
                    return;
                }

                var upgrade = Stats.UpgradeRangeList[upgradeState._rangeUpgradeLevel + 1];

                // Reads the level of the Stats creature, which is the same as ct when called from
                // CreateMenu.
                int level = Inventory._summonUpgradeList[Stats.CreatureType]._rangeUpgradeLevel;
                int oldRange = Stats.UpgradeRangeList[level].NewRange;
                upgrade.SalesPitch = "Increase range from " + Environment.NewLine + oldRange + " to " +
                                     upgrade.NewRange + " squares.";
                upgrade.ToolTipText = "Level " + (level + 2) + " Range: " + oldRange + " -> " + upgrade.NewRange;

                if (upgrade != null)
                {
                    menu.AddItem(new MenuItem(upgrade));
                }
            }

            /// <summary>
            /// Follows the same pattern as the range entry, with attack speeds: at level 1,
            /// NewSpeed values 20, 30, 40 give 30 -&gt; 40 labelled Level 3.
            /// </summary>
            private void TryAddAttackSpeedUpgradeMenuItem(CreatureTypes ct, Menu menu)
            {
                var upgradeState = Inventory._summonUpgradeList[ct];
                if (upgradeState._attackSpeedLevel == Stats.UpgradeAttackSpeedList.Count - 1)
                {
                    return;
                }

                var upgrade = Stats.UpgradeAttackSpeedList[upgradeState._attackSpeedLevel + 1];

                int level = Inventory._summonUpgradeList[Stats.CreatureType]._attackSpeedLevel;
                int oldSpeed = Stats.UpgradeAttackSpeedList[level].NewSpeed;
                upgrade.SalesPitch = "Increase attacks per " + Environment.NewLine + "minute from " + oldSpeed +
                                     " to " + upgrade.NewSpeed + ".";
                upgrade.ToolTipText = "Level " + (level + 2) + " Speed: " + oldSpeed + " -> " + upgrade.NewSpeed;

                if (upgrade != null)
                {
                    menu.AddItem(new MenuItem(upgrade));
                }
            }

            private void TryAddWeaponUpgradeMenuItem(CreatureTypes ct, Menu menu)
            {
                var upgradeState = Inventory._summonUpgradeList[ct];
                if (upgradeState._weaponLevel == Stats.WeaponList.Count - 1)
                {
                    return;
                }

                // Same gate as GetNextWeapon: the weapon after level 4 appears only once
                // everything else is maxed.
                if (upgradeState._weaponLevel == 4 && !Inventory.IsMaxedOut(ct))
                {
                    return;
                }

                var upgrade = Stats.WeaponList[upgradeState._weaponLevel + 1];

                var level = Inventory._summonUpgradeList[Stats.CreatureType]._weaponLevel;
                // At level 4 the offered weapon is the gated one, and its damage is left out of
                // the text.
                if (level == 4)
                {
                    upgrade.SalesPitch = "Now here's something" + Environment.NewLine + "interesting...";
                    upgrade.ToolTipText = "??????";
                }
                else
                {
                    var oldDamage = Stats.WeaponList[level].AttackPower;
                    upgrade.SalesPitch = "Increase damage from " + Environment.NewLine + oldDamage + " to " +
                                         upgrade.AttackPower + ".";
                    upgrade.ToolTipText = "Level " + (level + 2) + " Damage: " + oldDamage + " -> " +
                                          upgrade.AttackPower;
                }

                if (upgrade != null)
                {
                    menu.AddItem(new MenuItem(upgrade));
                }
            }

            /// <summary>
            /// Follows the same pattern as the range entry, using NewHealth from the max health
            /// list.
            /// </summary>
            private void TryAddMaxHealthUpgradeMenuItem(CreatureTypes ct, Menu menu)
            {
                var upgradeState = Inventory._summonUpgradeList[ct];
                if (upgradeState._maxHealthLevel == Stats.UpgradeMaxHealthList.Count - 1)
                {
                    return;
                }

                var upgrade = Stats.UpgradeMaxHealthList[upgradeState._maxHealthLevel + 1];

                int level = Inventory._summonUpgradeList[Stats.CreatureType]._maxHealthLevel;
                int oldHealth = Stats.UpgradeMaxHealthList[level].NewHealth;
                upgrade.SalesPitch = "Increase max health" + Environment.NewLine + "from " + oldHealth + " to " +
                                     upgrade.NewHealth + ".";
                upgrade.ToolTipText = "Level " + (level + 2) + " Health: " + oldHealth + " -> " + upgrade.NewHealth;

                if (upgrade != null)
                {
                    menu.AddItem(new MenuItem(upgrade));
                }
            }

            /// <summary>
            /// Each TryAdd method skips a finished list, so if only Exit was added, a separate
            /// fully-upgraded menu replaces the empty one.
            /// </summary>
            public Menu CreateMenu()
            {
                var result = new Menu(Stats.Name + "'s soul" + Environment.NewLine + "can be strengthened.");

                TryAddWeaponUpgradeMenuItem(Stats.CreatureType, result);
                TryAddAttackSpeedUpgradeMenuItem(Stats.CreatureType, result);
                TryAddRangeUpgradeMenuItem(Stats.CreatureType, result);
                TryAddMaxHealthUpgradeMenuItem(Stats.CreatureType, result);

                result.AddItem(MenuItem.Exit);

                if (result.Length == 1)
                {
                    var fullyUpgraded = new Menu(Stats.Name + " is fully" + Environment.NewLine + "upgraded.");
                    fullyUpgraded.AddItem(MenuItem.Exit);
                    return fullyUpgraded;
                }

                return result;
            }

            #endregion

            /// <summary>
            /// Returns up to four next-level items whose cost fits the budget, in weapon, attack
            /// speed, range, max health order. Unlike the TryAdd methods, it sets no sales text.
            /// </summary>
            public List<Item> GetListOfAffordableItems(CreatureTypes ct, int budget)
            {
                var result = new List<Item>();
                var weapon = GetNextWeapon(ct);
                var attackSpeed = GetNextAttackSpeedUpgrade(ct);
                var range = GetNextRangeUpgrade(ct);
                var maxHealth = GetNextMaxHealthUpgrade(ct);

                if (weapon != null && weapon.Cost <= budget)
                {
                    result.Add(weapon);
                }

                if (attackSpeed != null && attackSpeed.Cost <= budget)
                {
                    result.Add(attackSpeed);
                }

                if (range != null && range.Cost <= budget)
                {
                    result.Add(range);
                }

                if (maxHealth != null && maxHealth.Cost <= budget)
                {
                    result.Add(maxHealth);
                }

                return result;
            }
        }

        #endregion
    }
}
