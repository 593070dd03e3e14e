/*
 * A particle that waits for a delay, then homes in on a target actor with growing speed, and plays
 * the soul-orb sound and removes itself once it touches that actor. The dispelled flag only
 * selects which tile it is drawn with.
 */
using Microsoft.Xna.Framework;

namespace Renrorio.Actors
{
    class SoulSprite : Particle
    {
        private readonly Actor Target;

        private int delayTimer;
        private float velocity = 0.5f;

        public SoulSprite(Vector2 startPosition, Actor target, int delay, bool dispelled)
            : base(dispelled ? Graphics.TileFactory.CreateMiscTile(new MapData.TileIndex(0, 4), 4, .125f) : 
                Graphics.TileFactory.CreateMiscTile(new MapData.TileIndex(4, 4), 4, .125f), 
                400)
        {
            delayTimer = delay;
            Target = target;
            Elevation = 4;
            this.Glide.WarpTo(startPosition);
        }

        public override void Update()
        {
            base.Update();
            // The counter is decremented before the test, so a delay of 1 means movement starts on
            // the first update, and a delay of 3 means it waits two updates.
            if (--delayTimer > 0)
            {
                return;
            }
            // Holding the counter at 0 keeps it from falling further on every later update.
            delayTimer = 0;

            // The target's current position is read on each update, so the sprite follows an actor
            // that moves.
            this.Glide.SetVectors(this.Glide.PositionVector, Target.Glide.PositionVector, velocity);

            if (CollidesWith(this, Target))
            {
                SoundPlayer.PlaySoundEffect(SoundEffects.RetriveSoulOrb);
                Kill();
            }

            // Speed grows by 6% per update from 0.5 and reaches the cap of 8 after about 48
            // updates.
            velocity *= 1.06f;
            if (velocity > 8)
            {
                velocity = 8;
            }
        }

        public override DrawOrders DrawOrder
        {
            get 
            { 
                return DrawOrders.AboveSky; 
            }
        }
    }
}
