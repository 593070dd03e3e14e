/*
 * Lobs a bomb from a spawn point to a target along a glide. While it travels it is drawn above the
 * sky and rises and falls in a sine arc. When it reaches a small box around the target it snaps
 * there, plays an explosion sound, kills itself and spawns BombExplosion actors outward. The bomb
 * never damages anything itself; the damage goes to the explosions it spawns.
 */
using System;
using Microsoft.Xna.Framework;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors.Attacks
{
    class BombAttack : Attack
    {
        private readonly Rectangle targetArea;
        private readonly float LifeTime;
        private readonly int BlastRangeInPixels;

        private readonly Directions fireDirection = Directions.None;
        private readonly bool Unstable;
        private readonly bool Intense;


        public BombAttack(
            Creature attacker, 
            int damage, 
            bool unstable, 
            bool intense, 
            int blastRangeInTiles,
            Vector2 spawnPoint, 
            Vector2 targetPoint)
            : base(attacker, damage, spawnPoint, null)
        {
            this.Unstable = unstable;
            this.Intense = intense;
            // Tiles are 16 pixels, so a range of 3 tiles gives 48 pixels.
            this.BlastRangeInPixels = blastRangeInTiles * 16;

            this.clipType = ClipTypes.Intangible;

            // SetVectors returns the flight time, which is kept both as the float divisor for
            // PercentComplete and as the integer timer.
            this.LifeTime = Glide.SetVectors(spawnPoint, targetPoint, 1.6f);
            this.lifeTimer = (int)this.LifeTime;

            var direction = GetDirection(this.Glide.Velocity);

            this.Sprite = Intense 
                ? TileFactory.CreateMiscTile(new TileIndex(12,1), 4, 0.25f) 
                : TileFactory.CreateMiscTile(new TileIndex(0,2), 4, 0.125f);

            // Collapses the eight values from GetDirection into four: 0, 1 and 7 map to Up, 3 to 5
            // map to Down, 2 to Right, 6 to Left, and anything else falls back to Right.
            switch (direction)
            {
                case 0:
                case 1:
                case 7:
                    this.fireDirection = Directions.Up; break;

                case 2:
                    this.fireDirection = Directions.Right; break;

                case 3:
                case 4:
                case 5:
                    this.fireDirection = Directions.Down; break;

                case 6:
                    this.fireDirection = Directions.Left; break;

                default:
                    this.fireDirection = Directions.Right; break;
            }

            // Arrival is detected against a 6x6 box offset 4 pixels from the target position, not
            // against the exact target point.
            this.targetArea = new Rectangle((int)Glide.TargetPosition.X + 4, (int)Glide.TargetPosition.Y + 4, 6, 6);
        }


        public Directions FireDirection
        {
            get{ return fireDirection; }
        }


        public override void Update()
        {
            if (CollidesWith(targetArea, this))
            {
                PlaySoundEffectInWorld(SoundEffects.BombExplode);

                // Warping onto the target makes the explosions start from the exact target rather
                // than from wherever the collision was first detected.
                this.Glide.WarpTo(this.Glide.TargetPosition);
                this.Kill();

                // we've reached target, go boom:

                if (Unstable)
                {
                    // explode in all 8 directions:

                    for (int direction = 0; direction < 8; direction++)
                    {
                        var explosion = createBombExplosion(TileFactory.CreateMiscTile(new TileIndex(0, 3), 4, 0.125f));
                        // Directions 0 to 3 travel 20 pixels and 4 to 7 travel 14, so the
                        // eight-way burst does not use the configured blast range.
                        int blastRange = direction < 4 ? 20 : 14;
                        explosion.Glide.MoveTargetPosition((Directions)direction, blastRange);

                        GameWorld.AddActor(explosion);
                    }
                }
                else
                {
                    // explode in 4 directions only:
                    for (int direction = 0; direction < 4; direction++)
                    {
                        if (Intense && direction <= 1)
                        {
                            // add an Intense explosion first:
                            var displacement = new Vector2(SoulcasterGame.RandomNumber(-12, 12), SoulcasterGame.RandomNumber(-12, 12));
                            var baseExplosion = new ScrollAttack(Attacker, 4, Glide.PositionVector + displacement, TileFactory.CreateMiscTile(new TileIndex(8, 0), 4, 0.25f));
                            GameWorld.AddActor(baseExplosion);
                            // Direction 0 waits 30 and direction 1 waits 60, so the two extra
                            // blasts are staggered.
                            baseExplosion.Wait(30 + (direction * 30));
                        }

                        // Each direction uses its own sprite column: 8, 10, 12 or 14.
                        var explosion = createBombExplosion(TileFactory.CreateMiscTile(Intense ? new TileIndex(8 + (direction * 2), 11) : new TileIndex(8 + (direction * 2), 2), 2, 0.125f));

                        explosion.Glide.MoveTargetPosition((Directions)direction, BlastRangeInPixels);
                        GameWorld.AddActor(explosion);
                    }
                }
            }

            // At halfway the elevation peaks at about 24, since sin(0.5 × 3.14) ≈ 1. It is near 0
            // at both ends.
            var radians = PercentComplete * 3.14;
            var arc = Math.Sin(radians) * 24;
            this.Elevation = (int)arc;
            
            base.Update();
        }

        private BombExplosion createBombExplosion(Sprite tile)
        {
            // Explosions start at the bomb's map cell times 16, which snaps them to the tile grid.
            var mapPosition = Glide.MapPosition;

            return new BombExplosion(this,
                this.Attacker,
                Damage,
                Unstable,
                new[] { 1, 20, 20 },
                new Vector2(mapPosition.X * 16, mapPosition.Y * 16),
                tile
            );
        }


        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.AboveSky; }
        }


        public override bool CheckCreatureHit(Creature victim)
        {
            return false;
        }


        private double PercentComplete
        {
            get { return ((double)lifeTimer / this.LifeTime); }
        }
    }
}
