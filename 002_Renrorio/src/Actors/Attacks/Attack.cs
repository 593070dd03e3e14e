/*
 * Base for short-lived damage actors. Each one is placed at a position, counts a frame timer down
 * in Update and flags itself expired when the timer runs out. Hit tests go through
 * CheckCreatureHit, where the hitCreatures list limits each creature to one hit per attack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Renrorio.MapData;
using Renrorio.Graphics;
using Renrorio.Actors.Creatures;

namespace Renrorio.Actors.Attacks
{
    public abstract class Attack : Actor
    {

        public readonly Creature Attacker;

        protected readonly Sprite ActiveTile;

        public readonly int Damage;

        /// <summary>
        /// When true, faction is ignored, so the attack can also hit the attacker's own side.
        /// </summary>
        protected bool _unstable;

        /// <summary>
        /// Frames left before expiry. It is 30 unless the sprite has a fixed animation length, and
        /// subclasses may overwrite it.
        /// </summary>
        protected int lifeTimer = 30;

        public List<Creature> hitCreatures = new List<Creature>();

        public Attack(Creature attacker, int damage, Vector2 Position, Sprite tile)
            : base(new Rectangle(4, 4, 8, 8))
        {
            Elevation = 4;

            Attacker = attacker;

            Damage = damage;

            this.Glide.WarpTo(Position);

            ActiveTile = tile;

            Sprite = ActiveTile;

            // A length of -1 means no fixed length, so the default timer is kept.
            if (ActiveTile != null && ActiveTile.AnimationLengthInFrames != -1)
            {
                lifeTimer = ActiveTile.AnimationLengthInFrames;
            }

            _collisionColor = Color.Red;

        }


        /// <summary>
        /// Returns false when there is no attacker, when the victim is on the attacker's faction
        /// (unless unstable), when the victim is dying or decomposed, or when it was already
        /// struck. A colliding creature is recorded before true is returned, so later calls for it
        /// return false.
        /// </summary>
        public virtual bool CheckCreatureHit(Creature victim)
        {
            if (Attacker == null)
            {
                return false;
            }

            if (!_unstable)
            {
                if (Attacker.Faction == victim.Faction)
                {
                    return false;
                }
            }

            if ((victim.State == CreatureStates.Dying) || (victim.State == CreatureStates.Decomposed))
            {
                return false;
            }


            if (hitCreatures.Contains(victim))
            {
                return false;
            }

            if (CheckCollision(victim))
            {
                hitCreatures.Add(victim);

                    return true;
            }

            return false;
        }


        public override void Update()
        {
            // The timer is decremented before the test, so a timer of 30 expires on the 30th
            // Update.
            if (--lifeTimer <= 0)
            {
                IsExpired = true;
            }
            base.Update();
        }


        public void Kill()
        {
            // Expiry is flagged on the next Update, when the timer drops below zero.
            lifeTimer = 0;
        }

        protected override void UpdateCollisionRectangle(int x, int y)
        {
            _collisionRectangleCached.X = x + 4;
            _collisionRectangleCached.Y = y + 4;
            _collisionRectangleCached.Width = 8;
            _collisionRectangleCached.Height = 8;
        }


        public override int CompareTo(Actor a)
        {
            if (a is Attack)
            {
                return 0;
            }

            return 1;
        }

        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.GroundLevelSprites; }
        }

        public static int GetDirection(Vector2 vector)
        {
            // Splits the circle into eight 45-degree sectors, and the +0.5 centres each sector on
            // its direction. For example, (0,-1) gives 0, (1,0) gives 2.5 and floors to 2, (0,1)
            // gives 4 and (-1,0) gives 6. The modulo folds 8 back to 0.
            double degree = (Math.PI - Math.Atan2(vector.X, vector.Y)) / (Math.PI / 4) + 0.5;
            degree = Math.Floor(degree % 8);

            return (int)degree;
        }
    }
}
