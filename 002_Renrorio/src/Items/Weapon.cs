/*
 * Weapons are items tied to a creature's stats. Once bought, a weapon upgrades that creature
 * type's weapon in the inventory, and when used it builds an Attack. Each concrete weapon fixes or
 * receives its name, cost and power through the base constructor and picks its own attack object
 * and tile. Every attack here starts at the attacker's glide position.
 */
using Microsoft.Xna.Framework;
using Renrorio.Actors.Attacks;
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Items
{
    public abstract class Weapon : Item
    {        
        public readonly int AttackPower;

        public abstract Attack CreateAttack(Creature attacker, Vector2 targetPosition);

        protected Weapon (CreatureStats stats, string name, int cost, int attackPower) : base(stats, name, cost)
        {
            AttackPower = attackPower;
        }

        public override void Obtain(Inventory inventory)
        {
            // Needs a non-null TargetStats, which every Weapon constructor takes as-is from its
            // caller.
            inventory.UpgradeWeapon(TargetStats.CreatureType);
            SoundPlayer.PlaySoundEffect(SoundEffects.UiObtainUpgrade);
        }
    }

    public class Sickle : Weapon
    {
        public Sickle(CreatureStats stats) : base(stats, "Sickle", 2, 15) { }

        public override Attack CreateAttack(Creature attacker, Vector2 targetPosition)
        {
            return new FlyingSickle(attacker, AttackPower,
                attacker.Glide.PositionVector, 2.0f, targetPosition, null, false);
        }
    }

    public class Moneybag : Weapon
    {
        public Moneybag(CreatureStats stats, int attackPower) : base(stats, "Moneybag", 1, attackPower) { }

        public override Attack CreateAttack(Creature attacker, Vector2 targetPosition)
        {
            Sprite tile = TileFactory.CreateMiscTile(new TileIndex(3, 13), 4, 0.125f);
            return new ExplodingGoldBag(attacker,
                attacker.Glide.PositionVector, tile);
        }
    }

    public class StingerTail : Weapon
    {
        public StingerTail(CreatureStats stats, int attackPower) : base(stats, "Stinger Tail", 1, attackPower) { }

        public override Attack CreateAttack(Creature attacker, Vector2 targetPosition)
        {
            TileIndex stinger = new TileIndex(3, 12);
            // Picks the stinger tile that matches the facing. Any other direction keeps the
            // starting (3,12), the same tile as Down.
            switch (attacker.Facing)
            {
                case Directions.Down:
                    stinger = new TileIndex(3, 12);
                    break;
                case Directions.Left:
                    stinger = new TileIndex(4, 12);
                    break;
                case Directions.Right:
                    stinger = new TileIndex(5, 12);
                    break;
                case Directions.Up:
                    stinger = new TileIndex(6, 12);
                    break;
            }

            Sprite tile = TileFactory.CreateMiscTile(stinger, 1, 0.125f);

            return new PoisonStinger(attacker, attacker.Glide.PositionVector, tile);
        }
    }

    public class BowAndArrow: Weapon
    {
        readonly bool Piercing;

        /// <summary>
        /// Note that the arguments come as attack power then cost, the reverse of the base Weapon
        /// constructor's order.
        /// </summary>
        public BowAndArrow(CreatureStats stats, string name, int attackPower, int cost, Sprite tile, bool piercing) : base(stats, name, cost, attackPower)
        {
            Piercing = piercing;
            // Set after the base call because Weapon's constructor chain passes no tile, which
            // leaves _sprite null until here.
            _sprite = tile;
        }

        public override Attack CreateAttack(Creature attacker, Vector2 targetPosition)
        {
            // Passes 6.0 in the slot where Sickle passes 2.0, and forwards Piercing where Sickle
            // passes false.
            return new ProjectileAttack(attacker, AttackPower,
                attacker.Glide.PositionVector,
                2.0f * 3.0f, targetPosition, null, Piercing);
        }
    }

}
