using Renrorio.Actors.Creatures;
using Renrorio.GameModes;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors
{
    /// <summary>
    /// A way off the floor: stepping on it leads to its floor, or to the next floor of the list.
    /// Its icon is drawn only when ShowIcon is set.
    /// </summary>
    public class Exit : Actor
    {
        public readonly string ExitToFloorName;

        Exit(ExitDefinition def)
        {
            ExitToFloorName = def.ExitToFloorName;
            Sprite = TileFactory.CreateMiscTile(def.TileIndex);
            Glide.MapPosition = def.GridPosition;
        }

        public static Exit CreateFromDefinition(ExitDefinition def)
        {
            return new Exit(def);
        }

        public bool ShowIcon { get; set; }

        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.RugGates; }
        }

        public override void Activate(Creature creature)
        {
            ActionMode.Instance.LeaveFloor(ExitToFloorName);
        }

        public override void Draw()
        {
            if (ShowIcon)
                base.Draw();
        }
    }
}
