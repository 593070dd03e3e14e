/*
 * Configures a weapon whose every use becomes a BombAttack that starts at the attacker's current
 * glide position and heads toward the given target position.
 */
using Microsoft.Xna.Framework;
using Renrorio.Actors.Attacks;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;

namespace Renrorio.Items {
    public class BombWeapon : Weapon {
        private readonly int BlastRangeInTiles;
        private readonly bool Intense;

        public BombWeapon(CreatureStats stats, string name, int cost, int attackPower, int blastRangeInTiles, Sprite tile, bool intense)
            : base( stats, name, cost, attackPower ) {
            _sprite = tile;
            BlastRangeInTiles = blastRangeInTiles;
            Intense = intense;
        }

        /// <summary>
        /// Unlike the melee weapons, this one uses the target position, and it passes the stored
        /// blast range and intensity flag to each new attack.
        /// </summary>
        public override Attack CreateAttack( Creature attacker, Vector2 targetPosition ) {
            return new BombAttack( attacker, AttackPower, false, Intense, BlastRangeInTiles, attacker.Glide.PositionVector, targetPosition );
        }
    }
}
