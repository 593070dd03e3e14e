/*
 * Builds melee attacks that land on the tile the attacker faces, each with a new animated tile
 * made from the stored animation definition.
 */
using Microsoft.Xna.Framework;
using Renrorio.Actors.Attacks;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Items {
    public class MeleeWeapon : Weapon {
        private readonly AnimationDefinition Animation;

        public MeleeWeapon( CreatureStats stats, string name, int cost, int attackPower, AnimationDefinition animation )
            : base( stats, name, cost, attackPower ) {
            Animation = animation;
        }

        /// <summary>
        /// The target position is ignored, so placement depends only on which way the attacker
        /// faces.
        /// </summary>
        public override Attack CreateAttack( Creature attacker, Vector2 targetPosition ) {
            var position = attacker.FacingPosition;
            return new MeleeAttack( attacker, AttackPower, 10, position, TileFactory.CreateTile( Animation ) );
        }
    }
}
