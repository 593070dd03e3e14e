/*
 * A zombie bomb that may drift forward, groans partway through its countdown and then bursts into
 * eight explosions, one sent outward per direction index. Each explosion rises and falls in an arc
 * over 32 frames and shares the bomb's hit list.
 */
using System;
using Renrorio.Actors.Creatures;
using Microsoft.Xna.Framework;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors.Attacks
{
    class ZombieBomb : Attack
    {
        public ZombieBomb(Creature attacker, Vector2 spawnPoint, Vector2 targetPoint)
            : base(attacker, 45, spawnPoint, null)
        {
            Sprite = TileFactory.CreateCreatureTile(new AnimationDefinition(
                TileSheets.Monster,
                new TileIndex(
                    8 + (int)attacker.Facing,
                    4),
                1,
                0,
                0.125f));

            // The checks in Update run before base.Update decrements the timer. Starting from 50,
            // the groan plays on the 36th update and the burst comes on the 50th.
            lifeTimer = 50;

            // The bomb gets a 16-unit drift in the facing direction only while the attacker is
            // still moving.
            if (!attacker.Glide.ReachedTarget)
            {
                this.Glide.MoveSpeed = 0.5f;
                this.Glide.MoveTargetPosition(attacker.Facing, 16);
            }
        }

        public override void Update()
        {
            if (lifeTimer == 15)
            {
                PlaySoundEffectInWorld(SoundEffects.Groan);
            }

            if (lifeTimer <= 1)
            {
                PlaySoundEffectInWorld(SoundEffects.Splatt);

                for (int i = 0; i < 8; i++)
                {
                    var explosion = createBombExplosion(TileFactory.CreateMiscTile(new TileIndex(i * 2, 9), 2, 0.125f));

                    int dist = 40;

                    if (i >= 4)
                    {
                        dist = 30;
                    }

                    explosion.Glide.MoveTargetPosition((Directions)i, dist);

                    explosion.Glide.SetVectors(explosion.Glide.PositionVector, explosion.Glide.TargetPosition, 1);

                    GameWorld.AddActor(explosion);
                }

                Destroy();
            }

            base.Update();
        }

        ZombieExplosion createBombExplosion(Sprite tile)
        {
            var mapPos = Glide.MapPosition;
            // Map position is in tiles and is scaled by 16 to pixels. Unstable is true, so the
            // burst can hurt the attacker's own faction. A fresh stage array for each explosion
            // keeps the base constructor's write into it from affecting the others.
            return new ZombieExplosion(this, Attacker, Damage, true, new[] { 1, 60, 40 }, new Vector2(mapPos.X * 16, mapPos.Y * 16), tile);
        }
    }

    class ZombieExplosion : BombExplosion
    {
        readonly float LifeTime;

        public ZombieExplosion(Attack parentAttack, Creature attacker, int damage, bool unstable, int[] stageTimes, Vector2 mapPosition, Sprite tile)
            : base(parentAttack, attacker, 25, unstable, stageTimes, mapPosition, tile)
        {
            lifeTimer = 32;
            LifeTime = 32;
        }

        public override void Update()
        {
            double val = PercentComplete * 3.14;

            // PercentComplete falls from 1 to 0. The sine arc starts near 0, peaks at 18 when
            // lifeTimer is 16 (sin(1.57) is about 1) and returns near 0.
            Elevation = (int)(Math.Sin(val) * 18);

            base.Update();
        }

        double PercentComplete
        {
            get
            {
                return (double)lifeTimer / LifeTime;
            }
        }

    }

}
