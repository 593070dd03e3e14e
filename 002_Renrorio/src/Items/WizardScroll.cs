/*
 * Shop item whose effect depends on the main character. A Wizard keeps it in the inventory, while
 * any other character uses it at once.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Items
{
    public class WizardScroll : Item
    {
        public WizardScroll()
            : base("Scroll of Ruin", 300)
        {
            this.SalesPitch = "Call down the fury of" + Environment.NewLine + "hell upon your foes!";
            this.ToolTipText = "Damage nearby enemies";

            _sprite = TileFactory.CreateMiscTile(new TileIndex(0, 6, 2, 8));
            _sprite.Update();
        }

        public override void Obtain(Inventory inventory)
        {
            // Only a Wizard main character stores the scroll and hears the pickup sound. Any other
            // character sets off the scroll's effect immediately through its game world.
            if (inventory.MainCharacter.CreatureType == CreatureTypes.Wizard)
            {
                inventory.AddScroll();
                SoundPlayer.PlaySoundEffect(SoundEffects.UiObtainWizardScroll);
            }
            else
            {
                // player is not the wizard, just use it.
                inventory.MainCharacter.GameWorld.UseScroll();
            }
        }
    }
}
