using Renrorio.Actors.Attacks;
using Renrorio.GameModes;
using Renrorio.MapData;

namespace Renrorio.Actors.Creatures.Heroes
{
    /// <summary>
    /// The player's character: it walks a tile at a time while a move is held, or along the path
    /// to a clicked tile, and keeps a map of the paths towards itself for the monsters. At death
    /// a potion restores it if there is one.
    /// </summary>
    class Summoner : Creature
    {
        const int RepathFrames = 30;

        int _repathTimer;

        public Summoner()
            : base(SpiritWorld.GetStatsFor(CreatureTypes.PlayerOne))
        {
        }

        /// <summary>
        /// The walk to a clicked tile, until it is done or a move key is pressed.
        /// </summary>
        public Path ClickPath { get; set; }

        public override void Update()
        {
            if (--_repathTimer <= 0 && CollisionProvider != null)
            {
                _repathTimer = RepathFrames;
                PathsToMe = CollisionProvider.GetPathsToMe(this);
            }
            base.Update();
        }

        protected override void MakeNextMove()
        {
            EntityController controller = SoulcasterGame.PlayerOneController;
            Directions direction = controller.WalkDirectionY != Directions.None ? controller.WalkDirectionY : controller.WalkDirectionX;
            if (direction != Directions.None)
            {
                ClickPath = null;
                if (!TryMove(direction))
                    Facing = direction;
                return;
            }
            if (ClickPath != null && !TryMove(ClickPath.GetNextDirection()))
                ClickPath = null;
        }

        protected override void Kill(Attack deathblow)
        {
            if (ActionMode.Instance.Inventory.TryUsePotion())
                return;
            ActionMode.Instance.Statistics.CountDeath();
            base.Kill(deathblow);
        }
    }
}
