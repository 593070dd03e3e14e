/*
 * A particle that spawns 40 pixels from a target point in a random direction, glides in toward
 * that point while slowing down, and then waits there before removing itself. It carries the
 * Summon it belongs to so that other code can read it.
 */
using Microsoft.Xna.Framework;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors
{
    class SoulBirthSprite : Particle
    {
        private const float MinSpeed = 1f;
        private const float MaxSpeed = 4f;
        private const int ChannelTime = 20;

        private float _velocity;
        private int _channelTimer;
        public readonly Summon Summon;
        private readonly Vector2 TargetPosition;

        public SoulBirthSprite(Vector2 targetPosition, Summon summon)
            : base(TileFactory.CreateMiscTile(new TileIndex(4, 2), 4, .125f), 60)
        {
            this.TargetPosition = targetPosition;
            _velocity = MaxSpeed;
            this.Summon = summon;
            _channelTimer = ChannelTime;

            // Each offset component is drawn from -32 to 32, and normalizing it makes every start
            // point exactly 40 pixels from the target, whatever the drawn values.
            Vector2 offset = new Vector2(SoulcasterGame.RandomNumber(-32, 32), SoulcasterGame.RandomNumber(-32, 32));
            offset.Normalize();
            this.Glide.WarpTo(offset * 40 + targetPosition);
        }

        public override void Update()
        {
            base.Update();
            // The wait only begins once the position exactly equals the target.
            if (Glide.PositionVector == TargetPosition)
            {
                // With ChannelTime 20, the sprite is killed on the 20th update spent at the
                // target.
                if (--_channelTimer <= 0)
                {
                    Kill();
                }
            }
            else
            {
                Glide.SetVectors(Glide.PositionVector, TargetPosition, _velocity);
                // Speed starts at 4 and drops by 0.3 per update until it is clamped at 1, so after
                // about ten updates it moves at the minimum speed.
                _velocity -= .3f;
                if (_velocity < MinSpeed)
                {
                    _velocity = MinSpeed;
                }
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
