using System;
using Renrorio.Actors.Creatures;
using Renrorio.MapData;
using Renrorio.GameModes;
using Renrorio.Items;

namespace Renrorio.Actors
{
    public class PickupItem : Actor
    {
        public Item ItemRepresented { get { return _itemRepresented; } }
        /// <summary>
        /// Replaced by the constructor, which every instance goes through.
        /// </summary>
        Item _itemRepresented = new WizardScroll();

        public PickupItem(Item itemRepresented)
        {
            _itemRepresented = itemRepresented;

            // The pickup draws with the item's own tile, so it looks like the item it gives.
            Sprite = itemRepresented.Tile;

            if (itemRepresented is SummonSoulEmblem)
            {
                // Start the emblems off with an elevation, so they look cooler.
                Elevation = 4;
            }
        }

        /// <summary>
        /// The touching creature is not used; the item always goes to the action mode's inventory.
        /// </summary>
        public override void Activate(Creature mc)
        {
            // No matter what happens, the pickup will go away. We may not be able to obtain it, but it goes away
            // as it was not sent where we could take it.
            _itemRepresented.Obtain(ActionMode.Instance.Inventory);

            // This pickup is done with.
            Destroy();
        }

        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.PickupItems; }
        }

        public override string ToString()
        {
            return ItemRepresented.Name + " [pickup]";
        }

        public static PickupItem CreateFromDefinition(PickupItemDefinition def)
        {
            Item i = null;

            switch (def.Type)
            {
                // For gold, def.Value is the amount in the bag; the other types ignore it except
                // emblems.
                case VisibleItemTypes.BagOfGold:
                    i = new BagOfGold(def.Value);
                    break;
                case VisibleItemTypes.WizardCool:
                    i = new WizardScroll();
                    break;
                case VisibleItemTypes.SingularityStash:
                    // For emblems, def.Value is read as a CreatureTypes value rather than an
                    // amount.
                    i = new SummonSoulEmblem((CreatureTypes)def.Value);
                    break;
                case VisibleItemTypes.Potion:
                    i = new HealthPotion();
                    break;
                case VisibleItemTypes.SoulOrb:
                    i = new SoulOrb(0);
                    break;
            }

            // If def.Type matches no case, i stays null and the constructor fails reading
            // itemRepresented.Tile, so every VisibleItemTypes value placed on a map needs a case
            // here.
            return new PickupItem(i)
            {
                Glide = { MapPosition = def.GridPosition }
            };
        }
    }
}
