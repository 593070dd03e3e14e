/*
 * Spear attacks are melee attacks on the facing tile, with the starting animation tile picked from
 * the attacker's facing direction.
 */
using Microsoft.Xna.Framework;
using Renrorio.Actors.Attacks;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Items {
    public class Spear : Weapon {
        private static readonly AnimationDefinition[] Animations = new AnimationDefinition[] {
            new AnimationDefinition( TileSheets.ItemTileSheet, new TileIndex(8, 1), 3, 0, 0.25f )
        };

        public readonly bool SplashDamage;

        public Spear( CreatureStats stats, string name, int cost, int attackPower, Sprite tile, bool splashDamage )
            : base( stats, name, cost, attackPower ) {
            SplashDamage = splashDamage;
            _sprite = tile;
        }

        public override Attack CreateAttack( Creature attacker, Vector2 targetPosition ) {
            // This is the fallback start tile when the facing matches none of the four cases,
            // because the switch has no default branch.
            var animationTile = new TileIndex( 8, 2 );
            switch( attacker.Facing ) {
                case Directions.North:
                    animationTile = new TileIndex( 0, 8 );
                    break;
                case Directions.East:
                    animationTile = new TileIndex( 4, 8 );
                    break;
                case Directions.South:
                    animationTile = new TileIndex( 8, 7 );
                    break;
                case Directions.West:
                    animationTile = new TileIndex( 12, 7 );
                    break;
            }
            // The chosen start tile is passed with 4 and 0.25f to CreateMiscTile, so each attack
            // gets a newly built animation.
            var animation = TileFactory.CreateMiscTile( animationTile, 4, 0.25f );
            // As with MeleeWeapon, the target position is ignored.
            return new MeleeAttack( attacker, AttackPower, 10, attacker.FacingPosition, animation );
        }
    }
}
