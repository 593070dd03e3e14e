/*
 * A melee summon that attacks a foe on an adjacent tile and turns to face it, or stuns itself for
 * 20 when none is adjacent. Its attack plays a sound and builds the weapon's attack. When the
 * spear has splash damage, it also spawns an explosion ahead of the tank and heals it.
 */
using System;

using Renrorio.Actors.Attacks;
using Auxiliary;
using Renrorio.MapData;
using Renrorio.Items;
using Renrorio.Graphics;
using Microsoft.Xna.Framework;

namespace Renrorio.Actors.Creatures.Heroes {
    class Tank : Summon {
        public Tank(UpgradeState upgrades)
            : base(SpiritWorld.GetStatsFor(CreatureTypes.Tank), upgrades) {

        }
        protected override void MakeNextMove() {
            Directions direction;
            TargetFoeProvider.GetAdjacentFoe(this, out direction);
            // GetAdjacentFoe reports "no foe" through the direction; the returned foe is ignored.
            if (direction == Directions.None) {
                Stun(20);
            }
            else {
                Facing = direction;
                StartAttack();
            }
        }

        protected override Attack CreateAttack(Vector2 attackerPosition, Vector2 spawnPoint) {
            PlaySoundEffectInWorld(SoundEffects.TankAttack);
            Attack attack = _equippedWeapon.CreateAttack(this, spawnPoint);
            if (((Spear)_equippedWeapon).SplashDamage) {
                // The explosion deals half the weapon's attack power, starts at the attack's
                // position, and picks its sprite column from twice the facing value.
                BombExplosion b = new BombExplosion(attack, this, _equippedWeapon.AttackPower / 2, false, new int[] { 1, 20, 20 },
                    attack.Glide.PositionVector, TileFactory.CreateMiscTile(new TileIndex( (int)Facing * 2, 9), 2, 0.125f));
                b.Glide.MoveTargetPosition(Facing, 16);
                GameWorld.AddActor(b);

                _health += 15;
                // Healing is capped at the maximum, so 90 health with a maximum of 100 becomes
                // 100, not 105.
                if (_health > _stats.MaxHealth) _health = _stats.MaxHealth;
            }
            return attack;
        }
    }
}
