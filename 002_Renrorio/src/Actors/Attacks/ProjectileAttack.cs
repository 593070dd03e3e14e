/*
 * A flying projectile that moves through a Glide from its spawn point toward a target. Its
 * lifetime is set by the attacker's range, so it flies out to full range. When no tile is given,
 * it picks a sprite and a four-way fire direction from its velocity. Each hit uses up one of its
 * one or two allowed hits.
 */
using Microsoft.Xna.Framework;
using Renrorio.MapData;
using Renrorio.Graphics;
using Renrorio.Actors;
using Renrorio.Actors.Creatures;

namespace Renrorio.Actors.Attacks
{
    class ProjectileAttack : Attack
    {
        int _hitsLeft;
        /// <summary>
        /// Stays None when the caller supplies a tile, because only the tile-less branch sets it.
        /// </summary>
        readonly Directions fireDirection = Directions.None;

        public Directions FireDirection
        {
            get { return fireDirection; }
        }

        public ProjectileAttack( Creature attacker, int damage, Vector2 spawnPoint, float speed,
            Vector2 targetPoint, Sprite tile, bool piercing) :
            base(attacker, damage, spawnPoint, tile)
        {
            Glide = new Glide(this);
            // A piercing shot survives its first hit and dies on the second.
            _hitsLeft = (piercing) ? 2 : 1;
            this.clipType = ClipTypes.Flying;
            Glide.SetVectors( spawnPoint, targetPoint, speed );
            
            // Frames needed to cover the attacker's range: a range of 64 px at speed 4 gives 16
            // frames, and the division truncates.
            lifeTimer = (int)(attacker._attackRangeInPixels / speed);

            // The target is pushed out to where lifeTimer frames of velocity lead, so the shot
            // keeps going past the clicked point to the edge of its range.
            Glide.TargetPosition = new Vector2(
                spawnPoint.X + (lifeTimer * Glide.Velocity.X),
                spawnPoint.Y + (lifeTimer * Glide.Velocity.Y));

            if (tile == null)
            {
                int dir = GetDirection(Glide.Velocity);

                Sprite = (piercing) ?
                    TileFactory.CreateMiscTile(new TileIndex(dir + 8, 10)) :
                    TileFactory.CreateMiscTile(new TileIndex(dir, 1));

                // The eight velocity directions collapse into four: values 0, 1 and 7 count as Up,
                // and 3, 4 and 5 count as Down.
                switch (dir)
                {
                    case 0:
                    case 1:
                    case 7:
                        fireDirection = Directions.Up;
                        break;
                    case 2:
                        fireDirection = Directions.Right;
                        break;
                    case 3:
                    case 4:
                    case 5:
                        fireDirection = Directions.Down;
                        break;
                    case 6:
                        fireDirection = Directions.Left;
                        break;
                    default:
                        fireDirection = Directions.Right;
                        break;
                }
            }
        }

        public override bool CheckCreatureHit(Creature victim)
        {
            if (IsExpired) { return false; }

            bool returnValue = base.CheckCreatureHit(victim);

            if (returnValue)
            {
                // The hit count goes down whenever the base class reports a hit.
                if (--_hitsLeft <= 0) { Kill(); }
            }

            // Victims from the attacker's own faction are reported to the caller as not hit.
            if (victim.Faction == this.Attacker.Faction)
            {
                returnValue = false;
            }

            return returnValue;
        }
    }
}
