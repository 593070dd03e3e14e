using Renrorio.Actors.Creatures;
using Renrorio.GameModes;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors
{
    /// <summary>
    /// The merchant's spot: stepping on it opens the shop. Its icon is drawn only when ShowIcon
    /// is set.
    /// </summary>
    public class Shop : Actor
    {
        Shop(ShopDefinition def)
        {
            Sprite = TileFactory.CreateMiscTile(def.TileIndex);
            Glide.MapPosition = def.GridPosition;
        }

        public static Shop CreateFromDefinition(ShopDefinition def)
        {
            return new Shop(def);
        }

        public bool ShowIcon { get; set; }

        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.RugGates; }
        }

        public override void Activate(Creature creature)
        {
            ActionMode.Instance.OpenShop();
        }

        public override void Draw()
        {
            if (ShowIcon)
                base.Draw();
        }
    }
}
