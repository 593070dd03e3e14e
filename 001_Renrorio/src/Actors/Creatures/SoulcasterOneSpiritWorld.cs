/*
 * Builds the stat block for each kind of creature in this world. One override of the SpiritWorld
 * factory method switches on the requested CreatureTypes value and fills a new CreatureStats with
 * animations, faction, sounds, combat numbers and tiered weapon and upgrade lists, then returns
 * it. Four cases belong to Factions.PlayerOne and twelve to Factions.Monsters1. Every weapon and
 * upgrade receives the stats object under construction, so those objects and the stats refer to
 * each other. A type with no case yields null rather than a default creature.
 */
using Renrorio.Items;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors.Creatures {
    /// <summary>
    /// Gives SpiritWorld this world's creature roster by overriding its protected stats factory; no
    /// other member is overridden here.
    /// </summary>
    class SoulcasterOneSpiritWorld : SpiritWorld {
        /// <summary>
        /// Creates a new CreatureStats and new weapon and upgrade instances on every call, so
        /// creatures of one type do not share weapon or upgrade objects. Callers must check for
        /// null, which comes back for any type not listed in the switch.
        /// </summary>
        protected override CreatureStats CreateStatsFor(CreatureTypes creatureType) {
            CreatureStats retVal = new CreatureStats();

            // Set before the switch so every stats object that is returned carries its type,
            // whichever case fills in the rest.
            retVal.CreatureType = creatureType;

            // Within a case, the weapon and upgrade constructors receive retVal while it is only
            // partly filled. For Shaedu, for example, DamageSoundEffect is assigned only after all
            // of its lists are built. Moving assignments across those constructor calls could
            // change what the constructors see if they read retVal.
            switch (creatureType) {
                // The summoner adds no WeaponList entries, unlike the other three PlayerOne cases,
                // which each add five.
                case CreatureTypes.PlayerOne:
                    retVal.Name = "Summoner";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 9), 1, 0);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 10), 4, 0, 1.0f / 8.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 9), 1, 0);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(4, 9), 4, 0, 1.0f / 16.0f);
                    // Factions.PlayerOne is shared with the Shaedu, Aeox and Bloodfire cases;
                    // every monster case uses Factions.Monsters1 instead.
                    retVal.Faction = Factions.PlayerOne;

                    // Each of the three upgrade lists gets a single entry here. The health entry's
                    // 99 matches the MaxHealth assigned below.
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 2, 1, TileFactory.CreateMiscTile(10, 9)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 360, 1, TileFactory.CreateMiscTile(6, 15)));
                    retVal.UpgradeMaxHealthList.Add(new MaxHealthUpgrade(retVal, 99, 1, TileFactory.CreateMiscTile(11, 11)));

                    retVal.DamageSoundEffect = SoundEffects.NecromancerDamage;
                    retVal.DeathSoundEffect = SoundEffects.NecromancerDeath;

                    // Of the four PlayerOne cases, only this one assigns MaxHealth and MoveSpeed
                    // directly; its 99 equals the value in its lone MaxHealthUpgrade.
                    retVal.MaxHealth = 99;
                    retVal.MoveSpeed = 1.0f;
                    break;
                // Shaedu, Aeox and Bloodfire share one layout: five weapons, upgrade lists of five
                // entries or one, and the same DeathTileDef arguments starting at TileIndex(8, 2).
                case CreatureTypes.Shaedu:
                    // Assigned first here and in the Aeox and Bloodfire cases, while
                    // DamageSoundEffect is set at the end of each.
                    retVal.DeathSoundEffect = SoundEffects.ArcherDeath;
                    
                    retVal.Name = "Shaedu";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 1), 1, 1);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 1), 2, 0, 1.0f / 8.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(1, 1), 1, 1);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 2), 1, 0);
                    retVal.Faction = Factions.PlayerOne;

                    // Five arrow tiers are appended in rising order. The first number climbs 16,
                    // 20, 24, 28, 32 and the second climbs 1, 290, 1150, 2550, 4600. Each tier
                    // takes the next misc tile from (11, 6) to (15, 6), so list position follows
                    // that progression.
                    retVal.WeaponList.Add(new BowAndArrow(retVal, "Flint Arrows", 16, 1, TileFactory.CreateMiscTile(11, 6), false));
                    retVal.WeaponList.Add(new BowAndArrow(retVal, "Steel Arrows", 20, 290, TileFactory.CreateMiscTile(12, 6), false));
                    retVal.WeaponList.Add(new BowAndArrow(retVal, "Silver Arrows", 24, 1150, TileFactory.CreateMiscTile(13, 6), false));
                    retVal.WeaponList.Add(new BowAndArrow(retVal, "Blessed Arrows", 28, 2550, TileFactory.CreateMiscTile(14, 6), false));
                    retVal.WeaponList.Add(new BowAndArrow(retVal, "Beloved Arrows", 32, 4600, TileFactory.CreateMiscTile(15, 6), false));

                    // Attack speed tiers run 45 to 85 in steps of 10, with second values 1, 325,
                    // 1250, 2800, 5000. They reuse the same five tile coordinates as the weapons.
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 45, 1, TileFactory.CreateMiscTile(11, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 55, 325, TileFactory.CreateMiscTile(12, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 65, 1250, TileFactory.CreateMiscTile(13, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 75, 2800, TileFactory.CreateMiscTile(14, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 85, 5000, TileFactory.CreateMiscTile(15, 6)));

                    // Range tiers run 5 to 9, one step each, with second values 1, 280, 1100,
                    // 2500, 4500.
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 5, 1, TileFactory.CreateMiscTile(11, 6)));
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 6, 280, TileFactory.CreateMiscTile(12, 6)));
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 7, 1100, TileFactory.CreateMiscTile(13, 6)));
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 8, 2500, TileFactory.CreateMiscTile(14, 6)));
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 9, 4500, TileFactory.CreateMiscTile(15, 6)));

                    // One health entry only, so this list has no later tiers, unlike Aeox's five.
                    retVal.UpgradeMaxHealthList.Add(new MaxHealthUpgrade(retVal, 26, 1, TileFactory.CreateMiscTile(11, 6)));

                    // ArcherDamage is also the damage sound for Aeox and Bloodfire.
                    retVal.DamageSoundEffect = SoundEffects.ArcherDamage;

                    break;
                // Aeox's range list has a single entry while its max-health list has five, the
                // reverse of Shaedu and Bloodfire.
                case CreatureTypes.Aeox:
                    retVal.DeathSoundEffect = SoundEffects.WarriorDeath;
                    
                    retVal.Name = "Aeox";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 2), 1, 1);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 2), 2, 0, 1.0f / 8.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(1, 2), 1, 1, 1.0f / 16.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 2), 1, 0);
                    retVal.Faction = Factions.PlayerOne;
                    // FacingArmor is set only in this case among all creatures in the method.
                    retVal.FacingArmor = 0.5f;

                    // Spear takes its two numbers in the other order from BowAndArrow. The 1, 270,
                    // 1000, 2400, 4300 series comes first and the 14 to 30 series second, so check
                    // the parameter order when adding tiers.
                    retVal.WeaponList.Add(new Spear(retVal, "Jagged Spear", 1, 14, TileFactory.CreateMiscTile(11, 6), false));
                    retVal.WeaponList.Add(new Spear(retVal, "Razor Pike", 270, 18, TileFactory.CreateMiscTile(12, 6), false));
                    retVal.WeaponList.Add(new Spear(retVal, "Halberd", 1000, 22, TileFactory.CreateMiscTile(13, 6), false));
                    retVal.WeaponList.Add(new Spear(retVal, "Halberd of Doom", 2400, 26, TileFactory.CreateMiscTile(14, 6), false));
                    retVal.WeaponList.Add(new Spear(retVal, "Fire Lance", 4300, 30, TileFactory.CreateMiscTile(15, 6), false));

                    // Attack speed tiers run 40 to 80 in steps of 10, with second values 1, 340,
                    // 1350, 3000, 5400.
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 40, 1, TileFactory.CreateMiscTile(11, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 50, 340, TileFactory.CreateMiscTile(12, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 60, 1350, TileFactory.CreateMiscTile(13, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 70, 3000, TileFactory.CreateMiscTile(14, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 80, 5400, TileFactory.CreateMiscTile(15, 6)));

                    // A single range entry of 1. It uses tile (15, 6), whereas the other first
                    // entries in the Shaedu, Aeox and Bloodfire lists use (11, 6).
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 1, 1, TileFactory.CreateMiscTile(15, 6)));

                    // Health tiers rise by 14 each, giving 50, 64, 78, 92, 106, with second values
                    // 1, 300, 1200, 2700, 4800.
                    retVal.UpgradeMaxHealthList.Add(new MaxHealthUpgrade(retVal, 50, 1, TileFactory.CreateMiscTile(11, 6)));
                    retVal.UpgradeMaxHealthList.Add(new MaxHealthUpgrade(retVal, 64, 300, TileFactory.CreateMiscTile(12, 6)));
                    retVal.UpgradeMaxHealthList.Add(new MaxHealthUpgrade(retVal, 78, 1200, TileFactory.CreateMiscTile(13, 6)));
                    retVal.UpgradeMaxHealthList.Add(new MaxHealthUpgrade(retVal, 92, 2700, TileFactory.CreateMiscTile(14, 6)));
                    retVal.UpgradeMaxHealthList.Add(new MaxHealthUpgrade(retVal, 106, 4800, TileFactory.CreateMiscTile(15, 6)));

                    retVal.DamageSoundEffect = SoundEffects.ArcherDamage;

                    break;
                // Bloodfire follows Shaedu's layout, with bombs in place of arrows and a lower
                // single health entry.
                case CreatureTypes.Bloodfire:
                    retVal.DeathSoundEffect = SoundEffects.WizardDeath;

                    retVal.Name = "Bloodfire";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 3), 1, 1);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 3), 2, 0, 1.0f / 8.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(1, 3), 1, 1, 1.0f / 16.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 2), 1, 0);
                    retVal.Faction = Factions.PlayerOne;

                    // BombWeapon takes one more number than Spear, fixed at 1 on every tier here.
                    // Its leading order matches Spear's: 1, 220, 875, 1900, 3500 come first, then
                    // 11 to 23 in steps of 3.
                    retVal.WeaponList.Add(new BombWeapon(retVal, "Oil and wick", 1, 11, 1, TileFactory.CreateMiscTile(11, 6), false));
                    retVal.WeaponList.Add(new BombWeapon(retVal, "Molotov", 220, 14, 1, TileFactory.CreateMiscTile(12, 6), false));
                    retVal.WeaponList.Add(new BombWeapon(retVal, "Demons's Ale", 875, 17, 1, TileFactory.CreateMiscTile(13, 6), false));
                    retVal.WeaponList.Add(new BombWeapon(retVal, "Destructor", 1900, 20, 1, TileFactory.CreateMiscTile(14, 6), false));
                    retVal.WeaponList.Add(new BombWeapon(retVal, "Teardrops", 3500, 23, 1, TileFactory.CreateMiscTile(15, 6), false));

                    // Attack speed tiers run 30 to 50 in steps of 5, with second values 1, 240,
                    // 1000, 2200, 3900.
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 30, 1, TileFactory.CreateMiscTile(11, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 35, 240, TileFactory.CreateMiscTile(12, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 40, 1000, TileFactory.CreateMiscTile(13, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 45, 2200, TileFactory.CreateMiscTile(14, 6)));
                    retVal.UpgradeAttackSpeedList.Add(new AttackSpeedUpgrade(retVal, 50, 3900, TileFactory.CreateMiscTile(15, 6)));

                    // Range tiers run 4 to 8, with second values 1, 250, 1000, 2250, 4000.
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 4, 1, TileFactory.CreateMiscTile(11, 6)));
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 5, 250, TileFactory.CreateMiscTile(12, 6)));
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 6, 1000, TileFactory.CreateMiscTile(13, 6)));
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 7, 2250, TileFactory.CreateMiscTile(14, 6)));
                    retVal.UpgradeRangeList.Add(new RangeUpgrade(retVal, 8, 4000, TileFactory.CreateMiscTile(15, 6)));

                    // Lone health entry of 18, the lowest of the three PlayerOne heroes that use
                    // tiered lists.
                    retVal.UpgradeMaxHealthList.Add(new MaxHealthUpgrade(retVal, 18, 1, TileFactory.CreateMiscTile(11, 6)));

                    retVal.DamageSoundEffect = SoundEffects.ArcherDamage;

                    break;

                // Each monster case assigns AttackDelay, MaxHealth, GoldForKill and MoveSpeed
                // directly, and carries one MeleeWeapon and no upgrade entries.
                case CreatureTypes.Rat:
                    retVal.Name = "Rat";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 7), 1, 1, 1.0f / 4.0f);
                    retVal.WalkingTileDef = new AnimationDefinition ( TileSheets.Creatures, new TileIndex(0,7), 2, 0, 1.0f / 8.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 7), 1, 0, 1.0f / 8.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 7), 4, 0, 1.0f / 16.0f);
                    retVal.Faction = Factions.Monsters1;
                    // Monster AttackDelay values here range from 30 for ScaryReaper up to 120 for
                    // Reaper.
                    retVal.AttackDelay = 42;
                    retVal.MaxHealth = 17;
                    // Only Rat, Bat, Zombie and Reaper set HardModeIncreasedAttackSpeed. Their
                    // Boss and Scary variants leave it at whatever CreatureStats holds by default.
                    retVal.HardModeIncreasedAttackSpeed = true;
                    retVal.GoldForKill = 10;
                    // All twelve monster weapons pass 1 as their first number and share identical
                    // animation arguments on the misc sheet at (4, 0). Only the name and the
                    // second number differ, from 5 here up to 28 for ScaryRat.
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "Claws", 1, 5, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 1.0f;
                    retVal.AttackSoundEffect = SoundEffects.RatAttack;
                    retVal.DeathSoundEffect = SoundEffects.MonsterDeath1;
                    break;
                // Compared with Rat, BossRat has 44 health against 17, 22 gold against 10, and a
                // weapon value of 12 against 5.
                case CreatureTypes.BossRat:
                    retVal.Name = "BossRat";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 8), 1, 1, 1.0f / 4.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 8), 2, 0, 1.0f / 8.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 8), 1, 0, 1.0f / 8.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 8), 4, 0, 1.0f / 16.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 45;
                    retVal.MaxHealth = 44;
                    retVal.GoldForKill = 22;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "SharpClaws", 1, 12, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 1.0f;
                    retVal.AttackSoundEffect = SoundEffects.RatAttack;
                    retVal.DeathSoundEffect = SoundEffects.MonsterDeath1;
                    break;
                case CreatureTypes.ScaryRat:
                    retVal.Name = "ScaryRat";
                    // ScaryRat's facing and walking animations start at TileIndex(8, 2), the same
                    // index the three armed PlayerOne heroes use for death.
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 2), 1, 1, 1.0f / 4.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 2), 2, 0, 1.0f / 8.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 3), 1, 0, 1.0f / 8.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 3), 4, 0, 1.0f / 16.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 45;
                    retVal.MaxHealth = 80;
                    // Written as a product: 10 * 4 = 40 gold, four times the Rat's 10.
                    retVal.GoldForKill = 10 * 4;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "PoisonClaws", 1, 28, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 1.0f;
                    retVal.AttackSoundEffect = SoundEffects.RatAttack;
                    retVal.DeathSoundEffect = SoundEffects.MonsterDeath1;
                    break;
                // Bats use one animation start, (0, 11), for facing, walking and attacking; only
                // the last argument differs for the attack.
                case CreatureTypes.Bat:
                    retVal.Name = "Bat";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 11), 3, 0, 1.0f / 8.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 11), 3, 0, 1.0f / 8.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 11), 3, 0, 1.0f / 4.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 11), 4, 0, 1.0f / 8.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 40;
                    retVal.HardModeIncreasedAttackSpeed = true;
                    retVal.MaxHealth = 20;
                    retVal.GoldForKill = 11;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "Teeth", 1, 7, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 1f;
                    // OffMapClipping and usesPathing set to false appear on all three bat cases
                    // and in no other case here.
                    retVal.ClipType = ClipTypes.OffMapClipping;
                    retVal.usesPathing = false;
                    retVal.AttackSoundEffect = SoundEffects.BatAttack;
                    retVal.DeathSoundEffect = SoundEffects.MonsterDeath2;
                    break;
                // BossBat has a shorter AttackDelay than Bat, 35 against 40, and more health, 30
                // against 20.
                case CreatureTypes.BossBat:
                    retVal.Name = "BossBat";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 6), 3, 0, 1.0f / 8.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 6), 3, 0, 1.0f / 8.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 6), 3, 0, 1.0f / 4.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 6), 4, 0, 1.0f / 8.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 35;
                    retVal.MaxHealth = 30;
                    retVal.GoldForKill = 22;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "SharpTeeth", 1, 10, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 1f;
                    retVal.ClipType = ClipTypes.OffMapClipping;
                    retVal.usesPathing = false;
                    retVal.AttackSoundEffect = SoundEffects.BatAttack;
                    retVal.DeathSoundEffect = SoundEffects.MonsterDeath2;
                    break;
                // ScaryBat has the same MaxHealth as Bat, 20, but a weapon value of 20 against 7.
                case CreatureTypes.ScaryBat:
                    retVal.Name = "ScaryBat";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 15), 3, 0, 1.0f / 8.0f);
                    // Walking uses 1.0f / 4.0f here, where Bat and BossBat use 1.0f / 8.0f.
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 15), 3, 0, 1.0f / 4.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 15), 3, 0, 1.0f / 4.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 15), 4, 0, 1.0f / 8.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 35;
                    retVal.MaxHealth = 20;
                    retVal.GoldForKill = 23;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "PoisonTeeth", 1, 20, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 1f;
                    retVal.ClipType = ClipTypes.OffMapClipping;
                    retVal.usesPathing = false;
                    retVal.AttackSoundEffect = SoundEffects.BatAttack;
                    retVal.DeathSoundEffect = SoundEffects.MonsterDeath2;
                    break;
                // Zombies move at 0.5f, half the 1.0f used by the rats and bats.
                case CreatureTypes.Zombie:
                    retVal.Name = "Zombie";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 12), 1, 1, 1.0f / 16.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 12), 2, 0, 1.0f / 16.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 12), 2, 0, 1.0f / 8.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 12), 4, 0, 1.0f / 8.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 55;
                    retVal.HardModeIncreasedAttackSpeed = true;
                    retVal.MaxHealth = 30;
                    // 4 * 4 = 16 gold.
                    retVal.GoldForKill = 4 * 4;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "BoneHands", 1, 14, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 0.5f;
                    retVal.AttackSoundEffect = SoundEffects.ZombieAttack;
                    retVal.DeathSoundEffect = SoundEffects.ZombieDeath;
                    break;
                case CreatureTypes.BossZombie:
                    // The Name "Zombie" is identical to the plain Zombie's, so CreatureType, not
                    // Name, is what tells the two apart.
                    retVal.Name = "Zombie";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 4), 1, 1, 1.0f / 16.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 4), 2, 0, 1.0f / 16.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 4), 2, 0, 1.0f / 8.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 4), 4, 0, 1.0f / 8.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 75;
                    retVal.MaxHealth = 90;
                    retVal.GoldForKill = 46;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "SharpBoneHands", 1, 17, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 0.5f;
                    retVal.AttackSoundEffect = SoundEffects.ZombieAttack;
                    retVal.DeathSoundEffect = SoundEffects.ZombieDeath;
                    // FireImmunity is set only in this case.
                    retVal.FireImmunity = true;
                    break;
                // ScaryZombie's AttackDelay of 35 is less than half of BossZombie's 75, and its
                // 170 health is the highest among the zombies.
                case CreatureTypes.ScaryZombie:
                    retVal.Name = "ScaryZombie";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 1), 1, 1, 1.0f / 16.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 1), 2, 0, 1.0f / 16.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 1), 2, 0, 1.0f / 8.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 4), 4, 0, 1.0f / 8.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 35;
                    retVal.MaxHealth = 170;
                    retVal.GoldForKill = 20 * 4;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "GraveDiggers", 1, 21, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 0.5f;
                    retVal.AttackSoundEffect = SoundEffects.ZombieAttack;
                    retVal.DeathSoundEffect = SoundEffects.ZombieDeath;
                    break;
                // Reaper has the longest AttackDelay here, 120, and the slowest MoveSpeed, 0.25f,
                // which it shares with BossReaper.
                case CreatureTypes.Reaper:
                    retVal.Name = "Reaper";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 5), 1, 1, 1.0f / 16.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 5), 2, 0, 1.0f / 16.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 5), 1, 0, 1.0f / 16.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 5), 4, 0, 1.0f / 16.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 120;
                    retVal.HardModeIncreasedAttackSpeed = true;
                    retVal.MaxHealth = 150;
                    // 17 * 3 = 51 gold.
                    retVal.GoldForKill = 17 * 3;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "Scythe", 1, 22, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 0.25f;
                    retVal.AttackSoundEffect = SoundEffects.ReaperScythe;
                    retVal.DeathSoundEffect = SoundEffects.ReaperDeath;
                    break;
                // The Name "Reaper" matches the plain Reaper's, as in the BossZombie case.
                case CreatureTypes.BossReaper:
                    retVal.Name = "Reaper";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 13), 1, 1, 1.0f / 16.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 13), 2, 0, 1.0f / 16.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 13), 1, 0, 1.0f / 16.0f);
                    // The death animation begins at (0, 14) with 7 as its third argument, where
                    // the other monster deaths pass 4.
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 14), 7, 0, 1.0f / 16.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 40;
                    retVal.MaxHealth = 230;
                    retVal.GoldForKill = 110;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "DeathScythe", 1, 20, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 0.25f;
                    retVal.AttackSoundEffect = SoundEffects.ReaperScythe;
                    retVal.DeathSoundEffect = SoundEffects.ReaperDeath;
                    // ArrowImmunity is set only in this case.
                    retVal.ArrowImmunity = true;
                    break;
                // ScaryReaper has the highest MaxHealth in the method (600) and the shortest
                // AttackDelay (30). It moves at 0.5f, twice the other reapers' speed.
                case CreatureTypes.ScaryReaper:
                    retVal.Name = "ScaryReaper";
                    retVal.FacingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 0), 1, 1, 1.0f / 16.0f);
                    retVal.WalkingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(0, 0), 2, 0, 1.0f / 16.0f);
                    retVal.AttackingTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(8, 0), 1, 0, 1.0f / 16.0f);
                    retVal.DeathTileDef = new AnimationDefinition(TileSheets.Creatures, new TileIndex(12, 0), 4, 0, 1.0f / 16.0f);
                    retVal.Faction = Factions.Monsters1;
                    retVal.AttackDelay = 30;
                    retVal.MaxHealth = 600;
                    // 53 * 4 = 212 gold, the largest reward in the method.
                    retVal.GoldForKill = 53 * 4;
                    retVal.WeaponList.Add(new MeleeWeapon(retVal, "SoulScythe", 1, 25, new AnimationDefinition(TileSheets.Misc, new TileIndex(4, 0), 4, 0, 0.5f)));
                    retVal.MoveSpeed = 0.5f;
                    retVal.AttackSoundEffect = SoundEffects.ScaryReaperAttack;
                    retVal.DeathSoundEffect = SoundEffects.ScaryReaperDeath;
                    break;
                // Any CreatureTypes value without a case, including values added to the enum
                // later, returns null here, and the stats object built above is dropped.
                default:
                    return null;
            }
            // Reached only through a case's break, so the returned object always has its Name,
            // Faction and all four animation definitions set.
            return retVal;
        }
    }
}
