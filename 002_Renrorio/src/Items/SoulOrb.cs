/*
 * Shop item priced by the caller. Obtaining it raises the inventory's soul total and plays the
 * soul orb sound. Its base receives the stats that SpiritWorld returns for the Wizard creature
 * type.
 */
using System;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Graphics;
using Renrorio.MapData;
using Renrorio.Actors.Creatures;

namespace Renrorio.Items
{
    public class SoulOrb : Item
    {
        public SoulOrb(int cost)
            : base(SpiritWorld.GetStatsFor(CreatureTypes.Wizard), "Soul Orb", cost)
        {
            // The pitch is split over two lines with Environment.NewLine.
            this.SalesPitch = "Summon an additional " + Environment.NewLine +
                            "ally. Worth the cost!";
            this.ToolTipText = "Summon additional ally";

            _sprite = TileFactory.CreateMiscTile(new TileIndex(12, 14, 2, 8));
        }

        public override void Obtain(Inventory inventory)
        {
            inventory.IncreaseSoulsTotal();
            SoundPlayer.PlaySoundEffect(SoundEffects.UiObtainSoulOrb);
        }
    }
}
