/*
 * Item tied to one summonable creature type, which picks its sprite in the constructor. Obtaining
 * it raises the soul total, makes that creature available to summon and plays the soul orb sound.
 */
using System;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Items
{
    public class SummonSoulEmblem : Item
    {
        public readonly CreatureTypes SummonType;

        public SummonSoulEmblem(CreatureTypes summonType) 
            : base ("Summon Soul Emblem", 1)
        {
            SummonType = summonType;

            // Only Kyra, Melvin and Khat are accepted. Any other type throws ArgumentException, so
            // no emblem can be built for it.
            switch (summonType)
            {
                case CreatureTypes.Kyra:
                    _sprite = TileFactory.CreateMiscTile(new TileIndex(8, 4, 2, 8));
                    break;
                case CreatureTypes.Melvin:
                    _sprite = TileFactory.CreateMiscTile(new TileIndex(10, 4, 2, 8));
                    break;
                case CreatureTypes.Khat:
                    _sprite = TileFactory.CreateMiscTile(new TileIndex(12, 4, 2, 8));
                    break;
                default:
                    {
                        throw new ArgumentException("Tried to create item with invalid creature type.");
                    }
            }
        }

        public override void Obtain(Inventory inventory)
        {
            // The soul total is raised and the specific summon is recorded. Both happen for every
            // emblem obtained.
            inventory.IncreaseSoulsTotal();
            inventory.AddAvailableSummon(SummonType);
            SoundPlayer.PlaySoundEffect(SoundEffects.UiObtainSoulOrb);
        }
    }
}
