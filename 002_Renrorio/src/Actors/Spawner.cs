/*
 * Counts down one update at a time and adds a monster on its own tile each time the count runs
 * out. It only counts while it is enabled, has monsters left and sits in a world that can answer
 * collision queries. If the tile is taken when the count runs out, it tries again after a full
 * interval.
 */
using Microsoft.Xna.Framework;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors
{
    /// <summary>
    /// Makes a monster of its type on its tile every SpawnInterval updates, up to TotalMonsters,
    /// while it is enabled and the tile is free.
    /// </summary>
    public class Spawner : Actor
    {
        readonly CreatureTypes _monsterType;
        readonly int _totalMonsters;
        readonly int _spawnInterval;
        int _spawned;
        int _timer;
        bool _enabled = true;

        Spawner(SpawnerDefinition def)
        {
            _monsterType = def.MonsterType;
            _totalMonsters = def.TotalMonsters;
            _spawnInterval = def.SpawnInterval;
            Sprite = TileFactory.CreateSpawnerTile(def);
            Glide.MapPosition = def.GridPosition;
        }

        public static Spawner CreateFromDefinition(SpawnerDefinition def)
        {
            return new Spawner(def);
        }

        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.PickupItems; }
        }

        public void Enable()
        {
            _enabled = true;
        }

        public void Disable()
        {
            _enabled = false;
        }

        public override void Update()
        {
            base.Update();
            ICollisionProvider world = GameWorld as ICollisionProvider;
            // The timer starts at 0, so the first counted update takes it to -1 and spawns at
            // once. After that, with an interval of 120, updates bring it from 119 down to 1 and
            // return, and the one that reaches 0 spawns. Because of short-circuiting, the timer
            // does not move while disabled or exhausted.
            if (!_enabled || _spawned >= _totalMonsters || world == null || --_timer > 0)
                return;
            // The timer is reset before the tile is checked, so a blocked tile costs a whole
            // interval rather than being retried on the next update.
            _timer = _spawnInterval;
            Rectangle tile = new Rectangle(Glide.X, Glide.Y, 16, 16);
            if (world.IsOccupied(tile, null))
                return;
            Monster monster = new Monster(_monsterType);
            monster.Glide.MapPosition = Glide.MapPosition;
            GameWorld.AddActor(monster);
            _spawned++;
        }
    }
}
