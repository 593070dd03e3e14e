/*
 * Obtaining this item makes the inventory raise range for its target stats' creature type and then
 * plays the upgrade sound. Constructors record the range and sprite; stats, name and cost go to
 * the base Item.
 */
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;

namespace Renrorio.Items
{
    public class RangeUpgrade : Item
    {
        public readonly int NewRange;
        public RangeUpgrade(CreatureStats stats, string name, int newRange, int cost, Sprite tile)
            : base(stats, name, cost)
        {
            _sprite = tile;
            NewRange = newRange;
        }

        /// <summary>
        /// Works like the named constructor, with the display name fixed to "Boost Range".
        /// </summary>
        public RangeUpgrade(CreatureStats stats, int newRange, int cost, Sprite tile)
            : base(stats, "Boost Range", cost)
        {
            _sprite = tile;
            NewRange = newRange;
        }

        public override void Obtain(Inventory inventory)
        {
            // Only the creature type is passed, so the inventory applies the range upgrade for
            // that type.
            inventory.UpgradeRange(TargetStats.CreatureType);
            SoundPlayer.PlaySoundEffect(SoundEffects.UiObtainUpgrade);
        }
    }
}
