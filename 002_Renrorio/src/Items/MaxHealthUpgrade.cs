/*
 * When obtained, this shop item asks the inventory to raise maximum health for its target stats'
 * creature type and plays the upgrade sound. Each constructor stores the health value and sprite
 * alongside base stats, name and cost.
 */
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;

namespace Renrorio.Items
{
    public class MaxHealthUpgrade : Item
    {
        public readonly int NewHealth;

        public MaxHealthUpgrade(CreatureStats stats, string name, int newHealth, int cost, Sprite tile)
            : base(stats, name, cost)
        {
            NewHealth = newHealth;
            _sprite = tile;
        }

        /// <summary>
        /// Works like the named constructor, with the display name fixed to "Boost Health".
        /// </summary>
        public MaxHealthUpgrade(CreatureStats stats, int newHealth, int cost, Sprite tile)
            : base(stats, "Boost Health", cost)
        {
            NewHealth = newHealth;
            _sprite = tile;
        }

        public override void Obtain(Inventory inventory)
        {
            // The inventory receives only the creature type, not NewHealth, and does the upgrade
            // for it.
            inventory.UpgradeMaxHealth(TargetStats.CreatureType);
            SoundPlayer.PlaySoundEffect(SoundEffects.UiObtainUpgrade);
        }
    }
}
