/*
 * A short-lived marker shown at one map cell. It plays an animated tile above the sky layer and
 * removes itself after its animation has run twice, counting down one tick per Update.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Actors.Creatures;
using Renrorio.GameModes;
using Renrorio.MapData;

namespace Renrorio.Actors
{
    public class MoveTarget : Actor
    {
        public readonly MapGridPosition MapPosition;

        private int _lifeTimer;

        public MoveTarget(MapGridPosition position) 
        {
            Sprite = Graphics.TileFactory.CreateMiscTile(new TileIndex(10, 8), 6, 1f / 3f);
            this.MapPosition = position;
            this.Glide.MapPosition = MapPosition;
            // The lifetime is two full animation cycles, counted in updates. For example, an
            // 18-frame animation gives 36 updates.
            this._lifeTimer = Sprite.AnimationLengthInFrames * 2;
        }

        public override void Update()
        {
            // This is a pre-decrement, so Destroy runs on the update where the counter reaches
            // zero. base.Update still runs on that same tick.
            if (--_lifeTimer <= 0)
            {
                Destroy();
            }
            base.Update();
        }

        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.AboveSky;  }
        }
    }
}
