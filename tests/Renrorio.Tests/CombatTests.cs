/*
 * Plays combat, summoning, items and pathfinding through a running game. Most tests first load a
 * named level file as the current floor. GameHost drives the game: it starts a new game, runs code
 * blocks inside the game, holds or presses keys, steps frames and waits for a condition up to a
 * bound. The tests then check the inventory, actors, health and statistics that
 * ActionMode.Instance exposes. Some tests build creatures and attacks by hand and call TakeDamage
 * or CheckCreatureHit directly, to check damage rules without timing.
 */
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Renrorio.Actors;
using Renrorio.Actors.Attacks;
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.GameModes;
using Renrorio.Graphics;
using Renrorio.MapData;
using Renrorio.Menus;
using Xunit;

namespace Renrorio.Tests
{
    public class CombatTests
    {
        static ActionMode Play
        {
            get { return ActionMode.Instance; }
        }

        /// <summary>
        /// A new game is started first, then the named floor is swapped in at once with
        /// SetNextFloor followed by SetNextFloorNow.
        /// </summary>
        static void StartOn(string floorName)
        {
            GameHost.StartNewGame();
            GameHost.Invoke(() =>
            {
                Play.SetNextFloor(Floor.FromFile(floorName));
                Play.SetNextFloorNow();
            });
        }

        /// <summary>
        /// A throwaway sprite for attacks whose constructors take one; the tests never look at it.
        /// </summary>
        static Sprite Tile()
        {
            return TileFactory.CreateMiscTile(new TileIndex(0, 0), 4, 0.25f);
        }

        /// <summary>
        /// A monster's blow of the given damage on the summoner's tile.
        /// </summary>
        static void StrikeSummoner(int damage)
        {
            // The blow comes from a fresh Rat and lands on the summoner's current position. The
            // three frames that follow give it time to be processed before the caller checks the
            // result.
            GameHost.Invoke(() => Play.AddActor(new MeleeAttack(new Monster(CreatureTypes.Rat), damage, 1,
                Play.MainCharacter.Glide.PositionVector, Tile())));
            GameHost.Frames(3);
        }

        [Fact]
        public void Heroes_summoned_from_picked_up_emblems_kill_spawned_monsters_for_gold_then_go_home()
        {
            StartOn("Debug1");
            GameHost.Hold(Keys.Right);
            // Walks right for 16 * 14 + 4 = 228 frames, then releases the key and waits 20 more
            // frames so the last step can finish before counting souls.
            GameHost.Frames(16 * 14 + 4);
            GameHost.Hold();
            GameHost.Frames(20);
            Assert.Equal(4, Play.Inventory.SoulsTotal);
            int gold = Play.Inventory.Gold;

            GameHost.Press(Keys.D1);
            Assert.Single(Play.Actors.OfType<Archer>());
            // Waits for any monster to leave the Alive state. The gold check that follows expects
            // exactly one Rat's kill reward, so that first kill must be a rat.
            Assert.True(GameHost.RunUntil(() => Play.Actors.OfType<Monster>().Any(m => m.State != CreatureStates.Alive), 3000));
            Assert.True(GameHost.RunUntil(() => Play.Inventory.Gold > gold, 60));
            Assert.Equal(Play.Inventory.Gold, gold + SpiritWorld.GetStatsFor(CreatureTypes.Rat).GoldForKill);
            Assert.Equal(1, Play.Statistics.TotalSummonCountsFor(CreatureTypes.Archer));

            // D4 must end the summon: none stays active, and a SoulSprite is left among the
            // actors.
            GameHost.Press(Keys.D4);
            Assert.Equal(0, Play.ActiveSummonsCount);
            Assert.NotEmpty(Play.Actors.OfType<SoulSprite>());
        }

        [Fact]
        public void A_scroll_strikes_the_monsters_near_the_summoner_and_spares_the_far_ones()
        {
            StartOn("Flanked");
            Monster near = null, far = null;
            GameHost.Invoke(() =>
            {
                Play.Inventory.AddScroll();
                MapGridPosition at = Play.MainCharacter.Glide.MapPosition;
                near = new Monster(CreatureTypes.Zombie);
                // The near zombie is diagonal to the summoner, one tile over on each axis. The far
                // one is five tiles to the right, so only the near one should be within the
                // scroll's reach.
                near.Glide.MapPosition = new MapGridPosition(at.X + 1, at.Y + 1);
                far = new Monster(CreatureTypes.Zombie);
                far.Glide.MapPosition = new MapGridPosition(at.X + 5, at.Y);
                Play.AddActor(near);
                Play.AddActor(far);
            });
            // One frame lets the added actors settle before D5 uses the scroll.
            GameHost.Frames(1);
            GameHost.Press(Keys.D5);
            GameHost.Frames(60);
            Assert.Equal(0, Play.Inventory.ScrollsTotal);
            Assert.True(near.Health < SpiritWorld.GetStatsFor(CreatureTypes.Zombie).MaxHealth);
            Assert.Equal(SpiritWorld.GetStatsFor(CreatureTypes.Zombie).MaxHealth, far.Health);
        }

        [Fact]
        public void A_potion_saves_the_summoner_and_without_one_the_game_over_menu_restarts_or_quits()
        {
            StartOn("TutorialArcher4");
            GameHost.Invoke(() => Play.Inventory.AddPotion());
            // With a potion held, a 500-damage blow must leave the summoner alive at 99 health and
            // use up the potion.
            StrikeSummoner(500);
            Assert.True(Play.MainCharacter.Alive);
            Assert.Equal(99, Play.MainCharacter.Health);
            Assert.Equal(0, Play.Inventory.PotionsTotal);

            StrikeSummoner(500);
            // The game-over menu takes focus away from play. The eight frames after it wait before
            // the menu's keys are pressed.
            Assert.True(GameHost.RunUntil(() => !Play.HasExclusiveFocus, 200));
            GameHost.Frames(8);
            // Enter on the first entry restarts. Play must get focus back, with the summoner alive
            // at the floor's start and one death counted.
            GameHost.Press(Keys.Enter);
            Assert.True(GameHost.RunUntil(() => Play.HasExclusiveFocus, 30));
            Assert.True(Play.MainCharacter.Alive);
            Assert.Equal(Play.CurrentFloor.PlayerStartPosition, Play.MainCharacter.Glide.MapPosition);
            Assert.Equal(1, Play.Statistics.TotalDeathCount);

            StrikeSummoner(500);
            Assert.True(GameHost.RunUntil(() => !Play.HasExclusiveFocus, 200));
            GameHost.Frames(8);
            // Down then Enter picks the second entry, and Up then Enter on what follows must lead
            // back to the TitleMenu.
            GameHost.Press(Keys.Down);
            GameHost.Press(Keys.Enter);
            GameHost.Frames(8);
            GameHost.Press(Keys.Up);
            GameHost.Press(Keys.Enter);
            Assert.True(GameHost.RunUntil(() => SceneManager.CurrentScene is TitleMenu, 60));
        }

        [Fact]
        public void Restarting_a_floor_brings_back_the_inventory_it_began_with()
        {
            StartOn("Debug1");
            GameHost.Invoke(() =>
            {
                Play.Inventory.AddGold(700);
                Play.Inventory.AddPotion();
                // RestartFloor must restore the inventory the floor began with. Gold and potions
                // added afterwards are gone, and the restored inventory points at the current
                // summoner.
                Play.RestartFloor();
            });
            Assert.Equal(0, Play.Inventory.Gold);
            Assert.Equal(0, Play.Inventory.PotionsTotal);
            Assert.Same(Play.MainCharacter, Play.Inventory.MainCharacter);
        }

        [Fact]
        public void Summoning_stops_at_the_soul_total_and_needs_the_hero_held()
        {
            StartOn("Flanked");
            GameHost.Invoke(() =>
            {
                // Only the Archer is made available. The Tank request must therefore be refused,
                // and of the two Archer requests only one may succeed, leaving a single Summon.
                Play.Inventory.AddAvailableSummon(CreatureTypes.Archer);
                Play.TrySummon(CreatureTypes.Tank);
                Play.TrySummon(CreatureTypes.Archer);
                Play.TrySummon(CreatureTypes.Archer);
            });
            GameHost.Frames(1);
            Assert.Equal(1, Play.ActiveSummonsCount);
            Assert.Single(Play.Actors.OfType<Summon>());
        }

        /// <summary>
        /// GetStatsFor must hand back a shared, changeable stats object, since the change has to
        /// reach monsters created inside the test. The finally block puts back only Armor, so the
        /// change may touch nothing else.
        /// </summary>
        static void WithStats(CreatureTypes type, System.Action<CreatureStats> change, System.Action test)
        {
            CreatureStats stats = SpiritWorld.GetStatsFor(type);
            int armor = stats.Armor;
            try
            {
                change(stats);
                test();
            }
            finally
            {
                stats.Armor = armor;
            }
        }

        [Fact]
        public void Damage_is_lessened_by_armor_and_by_facing_armor_from_the_front_and_immunities_ignore_their_attacks()
        {
            StartOn("Flanked");
            GameHost.Invoke(() =>
            {
                Monster attacker = new Monster(CreatureTypes.Rat);
                attacker.Glide.MapPosition = new MapGridPosition(5, 5);

                WithStats(CreatureTypes.Zombie, s => s.Armor = 4, () =>
                {
                    Monster zombie = new Monster(CreatureTypes.Zombie);
                    zombie.TakeDamage(new MeleeAttack(attacker, 10, 0, Vector2.Zero, Tile()));
                    // 10 damage less 4 armor is 6, taken from a zombie whose health starts at 30.
                    Assert.Equal(30 - 6, zombie.Health);
                });

                Tank tank = new Tank(new UpgradeState());
                tank.Glide.MapPosition = new MapGridPosition(6, 5);
                // Facing Left turns the tank toward the attacker at (5, 5), so 20 damage costs
                // only 10. Turned away (Facing Right), the next 20 lands in full.
                tank.Facing = Directions.Left;
                tank.TakeDamage(new MeleeAttack(attacker, 20, 0, Vector2.Zero, Tile()));
                Assert.Equal(50 - 10, tank.Health);
                tank.Facing = Directions.Right;
                tank.TakeDamage(new MeleeAttack(attacker, 20, 0, Vector2.Zero, Tile()));
                Assert.Equal(50 - 10 - 20, tank.Health);

                Monster fireproof = new Monster(CreatureTypes.BossZombie);
                // Only the BombExplosion reaches the BossZombie, and it must be ignored, leaving
                // health at 90.
                fireproof.TakeDamage(new BombExplosion(new MeleeAttack(attacker, 0, 0, Vector2.Zero, Tile()), attacker, 30, false, new[] { 1, 20, 20 }, Vector2.Zero, Tile()));
                Assert.Equal(90, fireproof.Health);

                Archer archer = new Archer(new UpgradeState());
                Monster arrowproof = new Monster(CreatureTypes.BossReaper);
                // The BossReaper must ignore the archer's projectile but take the same 30 damage
                // from a melee attack.
                arrowproof.TakeDamage(new ProjectileAttack(archer, 30, Vector2.Zero, 4f, Vector2.One, null, false));
                Assert.Equal(230, arrowproof.Health);
                arrowproof.TakeDamage(new MeleeAttack(archer, 30, 0, Vector2.Zero, Tile()));
                Assert.Equal(200, arrowproof.Health);
            });
        }

        [Fact]
        public void An_attack_hits_a_creature_once_and_spares_its_own_side_unless_unstable()
        {
            StartOn("Flanked");
            GameHost.Invoke(() =>
            {
                Monster rat = new Monster(CreatureTypes.Rat);
                Monster otherRat = new Monster(CreatureTypes.Rat);
                Archer archer = new Archer(new UpgradeState());
                MeleeAttack bite = new MeleeAttack(rat, 5, 0, Vector2.Zero, Tile());
                // The same attack may hit a creature only once; the second check on the archer is
                // false. It also never hits a creature on its own side, such as another rat.
                Assert.True(bite.CheckCreatureHit(archer));
                Assert.False(bite.CheckCreatureHit(archer));
                Assert.False(bite.CheckCreatureHit(otherRat));

                // Passing true as the fourth argument makes the blast hit the rat's own side.
                BombExplosion blast = new BombExplosion(bite, rat, 5, true, new[] { 1, 20, 20 }, Vector2.Zero, Tile());
                Assert.True(blast.CheckCreatureHit(otherRat));
            });
        }

        [Fact]
        public void The_path_map_finds_the_shortest_way_round_walls()
        {
            // .....
            // .###.
            // ..G#.   walk from the far right of the bottom row to G
            // ####.
            string[] rows = { ".....", ".###.", "...#.", "####." };
            // The map is built toward (2, 2) and treats '.' cells as walkable. From (4, 3) the
            // only way is up three to (4, 0), left four to (0, 0), down two to (0, 2) and right
            // two to (2, 2): 3 + 4 + 2 + 2 = 11 steps.
            PathMap map = new PathMap(5, 4, new MapGridPosition(2, 2), t => rows[t.Y][t.X] == '.');
            Path path = map.GetPath(new MapGridPosition(4, 3), new MapGridPosition(2, 2));
            Assert.Equal(11, path.Length);
            MapGridPosition at = new MapGridPosition(4, 3);
            Directions step;
            // Each direction must land on a '.' cell, and GetNextDirection returns None once the
            // path is used up.
            while ((step = path.GetNextDirection()) != Directions.None)
            {
                Vector2 offset = Glide.DirectionVector(step);
                at = new MapGridPosition(at.X + (int)offset.X, at.Y + (int)offset.Y);
                Assert.Equal('.', rows[at.Y][at.X]);
            }
            Assert.Equal(new MapGridPosition(2, 2), at);
            Assert.True(path.Complete);
            // (0, 3) is a wall cell, so no path starts there and GetPath returns null.
            Assert.Null(map.GetPath(new MapGridPosition(0, 3), new MapGridPosition(2, 2)));
        }
    }
}
