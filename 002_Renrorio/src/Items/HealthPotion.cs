/*
 * A shop item with a two-line sales pitch. Obtaining it adds one potion to the inventory and plays
 * the potion sound.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Items
{
    public class HealthPotion : Item
    {
        public HealthPotion()
            : base("Health Potion", 150)
        {
            // Environment.NewLine splits the pitch into two displayed lines.
            this.SalesPitch = "You would be wise to" + Environment.NewLine + "carry one of these.";
            this.ToolTipText = "Restores health on death";

            _sprite = TileFactory.CreateMiscTile(new TileIndex(5, 7, 2, 8));
            _sprite.Update();
        }

        /// <summary>
        /// Add a potion to the player's inventory.
        /// </summary>
        public override void Obtain(Inventory inventory)
        {
            inventory.AddPotion();
            SoundPlayer.PlaySoundEffect(SoundEffects.UiObtainHealthPotion);
        }
    }
}
