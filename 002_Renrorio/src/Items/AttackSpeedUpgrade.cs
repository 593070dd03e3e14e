/*
 * When obtained, this item has the inventory raise attack speed for its target stats' creature
 * type, then plays the upgrade sound. The constructors keep the speed value and sprite; the base
 * Item holds stats, name and cost.
 */
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;

namespace Renrorio.Items
{
    public class AttackSpeedUpgrade : Item
    {
        public readonly int NewSpeed;

        public AttackSpeedUpgrade(CreatureStats stats, string name, int newSpeed, int cost, Sprite tile)
            : base(stats, name, cost)
        {
            NewSpeed = newSpeed;
            _sprite = tile;
        }

        /// <summary>
        /// Works like the named constructor, with the display name fixed to "Boost Attack Speed".
        /// </summary>
        public AttackSpeedUpgrade(CreatureStats stats, int newSpeed, int cost, Sprite tile)
            : base(stats, "Boost Attack Speed", cost)
        {
            NewSpeed = newSpeed;
            _sprite = tile;
        }

        public override void Obtain(Inventory inventory)
        {
            // Only the creature type from the target stats goes to the inventory, which applies
            // the upgrade for that type.
            inventory.UpgradeAttackSpeed(TargetStats.CreatureType);
            SoundPlayer.PlaySoundEffect(SoundEffects.UiObtainUpgrade);
        }
    }
}
