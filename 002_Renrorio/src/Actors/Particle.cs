using Renrorio.Graphics;

namespace Renrorio.Actors
{
    /// <summary>
    /// A sprite that lives for a number of updates and then goes.
    /// </summary>
    public class Particle : Actor
    {
        int _lifeTimer;

        public Particle(Sprite sprite, int lifeTimeInFrames)
        {
            Sprite = sprite;
            _lifeTimer = lifeTimeInFrames;
        }

        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.AboveSky; }
        }

        public override void Update()
        {
            if (--_lifeTimer <= 0)
                Kill();
            base.Update();
        }

        public void Kill()
        {
            Destroy();
        }
    }
}
