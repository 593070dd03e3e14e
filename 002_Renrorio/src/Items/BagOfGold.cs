/*
 * Gold pickup. Its sprite is chosen by amount, and obtaining it adds that amount to the
 * inventory's gold and plays the gold sound.
 */
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Items
{
    public class BagOfGold : Item
    {
        public readonly int Amount;

        public BagOfGold(int amount) 
            : base("Bag of Gold", 0)
        {
            Amount = amount;

            // Tiers are up to 25, 26–50, 51–100 and 101–500. For example, 60 uses the third tile.
            // No branch here sets _sprite for amounts over 500.
            if (amount <= 25)
            {
                _sprite = TileFactory.CreateMiscTile(new TileIndex(2,6,2,8));
            }
            else if (amount <= 50)
            {
                _sprite = TileFactory.CreateMiscTile(new TileIndex(4, 6, 2, 8));
            }
            else if (amount <= 100)
            {
                _sprite = TileFactory.CreateMiscTile(new TileIndex(6, 6, 2, 8));
            }
            else if (amount <= 500)
            {
                _sprite = TileFactory.CreateMiscTile(new TileIndex(8, 6, 2, 8));
            }
        }

        public override void Obtain(Inventory inventory)
        {
            // The stored Amount is added as given, with no scaling.
            inventory.AddGold(Amount);
            SoundPlayer.PlaySoundEffect(SoundEffects.UiObtainGold);
        }
    }
}
