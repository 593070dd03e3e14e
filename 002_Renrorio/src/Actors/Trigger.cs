using Renrorio.Actors.Creatures;
using Renrorio.GameModes;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors
{
    /// <summary>
    /// A spot that, stepped on by the main character, opens the gates of its group and runs the
    /// group's script, then is used up.
    /// </summary>
    public class Trigger : Actor
    {
        public readonly GateGroups GateGroup;

        Trigger(TriggerDefinition def)
        {
            GateGroup = def.GateGroup;
            Sprite = TileFactory.CreateGateGroupIcon(def);
            Glide.MapPosition = def.GridPosition;
        }

        public static Trigger CreateFromDefinition(TriggerDefinition def)
        {
            return new Trigger(def);
        }

        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.RugGates; }
        }

        public override void Activate(Creature creature)
        {
            ActionMode.Instance.ActivateGateGroup(GateGroup);
            Destroy();
        }
    }
}
