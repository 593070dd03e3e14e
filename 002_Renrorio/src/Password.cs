/*
 * Captures an inventory as sixteen integers and round-trips them through text. FromInventory reads
 * each hero's upgrade levels and the totals. ToString joins the values with dashes, and Parse
 * reads that same layout back into a new Password. The fields are fixed in order and count, so the
 * text layout and the properties must change together.
 */
using System;
using Renrorio.Actors.Creatures;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.MapData;

namespace Renrorio
{
    /// <summary>
    /// An inventory written down as text: which heroes are held with their upgrade levels, and
    /// the gold, potions, scrolls and soul orbs. Inventory.FromPassword builds it back.
    /// </summary>
    public class Password
    {
        /// <summary>
        /// The setters are private, so a Password is only ever filled by FromInventory or Parse.
        /// </summary>
        public bool ArcherAvailable { get; private set; }
        public int ArcherWeaponLevel { get; private set; }
        public int ArcherAttackSpeedLevel { get; private set; }
        public int ArcherRangeUpgradeLevel { get; private set; }
        public bool TankAvailable { get; private set; }
        public int TankWeaponLevel { get; private set; }
        public int TankAttackSpeedLevel { get; private set; }
        /// <summary>
        /// The tank stores its maximum-health level where the archer and bomber store a range
        /// upgrade.
        /// </summary>
        public int TankHealthLevel { get; private set; }
        public bool BomberAvailable { get; private set; }
        public int BomberWeaponLevel { get; private set; }
        public int BomberAttackSpeedLevel { get; private set; }
        public int BomberRangeUpgradeLevel { get; private set; }
        public int Gold { get; private set; }
        public int Potions { get; private set; }
        public int Scrolls { get; private set; }
        public int SoulOrbs { get; private set; }

        public static Password FromInventory(Inventory inventory)
        {
            Password password = new Password();
            UpgradeState archer = inventory.GetUpgradesFor(CreatureTypes.Archer);
            UpgradeState tank = inventory.GetUpgradesFor(CreatureTypes.Tank);
            UpgradeState bomber = inventory.GetUpgradesFor(CreatureTypes.Bomber);
            // A hero the inventory returns null for stays unavailable, with every level left at 0.
            if (archer != null)
            {
                password.ArcherAvailable = true;
                password.ArcherWeaponLevel = archer._weaponLevel;
                password.ArcherAttackSpeedLevel = archer._attackSpeedLevel;
                password.ArcherRangeUpgradeLevel = archer._rangeUpgradeLevel;
            }
            if (tank != null)
            {
                password.TankAvailable = true;
                password.TankWeaponLevel = tank._weaponLevel;
                password.TankAttackSpeedLevel = tank._attackSpeedLevel;
                password.TankHealthLevel = tank._maxHealthLevel;
            }
            if (bomber != null)
            {
                password.BomberAvailable = true;
                password.BomberWeaponLevel = bomber._weaponLevel;
                password.BomberAttackSpeedLevel = bomber._attackSpeedLevel;
                password.BomberRangeUpgradeLevel = bomber._rangeUpgradeLevel;
            }
            password.Gold = inventory.Gold;
            password.Potions = inventory.PotionsTotal;
            password.Scrolls = inventory.ScrollsTotal;
            password.SoulOrbs = inventory.SoulOrbsTotal;
            return password;
        }

        /// <summary>
        /// Sixteen numbers separated by dashes, in the order of the properties; a held hero
        /// counts 1.
        /// </summary>
        public override string ToString()
        {
            int[] values =
            {
                ArcherAvailable ? 1 : 0, ArcherWeaponLevel, ArcherAttackSpeedLevel, ArcherRangeUpgradeLevel,
                TankAvailable ? 1 : 0, TankWeaponLevel, TankAttackSpeedLevel, TankHealthLevel,
                BomberAvailable ? 1 : 0, BomberWeaponLevel, BomberAttackSpeedLevel, BomberRangeUpgradeLevel,
                Gold, Potions, Scrolls, SoulOrbs
            };
            // For example, an inventory with only the archer at levels 2, 1 and 0, 150 gold and 3
            // potions gives "1-2-1-0-0-0-0-0-0-0-0-0-150-3-0-0".
            return string.Join("-", values);
        }

        /// <summary>
        /// Reads what ToString wrote; throws FormatException for anything else.
        /// </summary>
        public static Password Parse(string text)
        {
            // The text is trimmed first, so surrounding whitespace is ignored; a count other than
            // sixteen is rejected before any number is read.
            string[] parts = text.Trim().Split('-');
            if (parts.Length != 16)
                throw new FormatException("A password holds 16 numbers: " + text);
            // int.Parse throws a FormatException for a part that is not a number, empty parts
            // included.
            int[] v = Array.ConvertAll(parts, int.Parse);
            return new Password
            {
                ArcherAvailable = v[0] == 1, ArcherWeaponLevel = v[1], ArcherAttackSpeedLevel = v[2], ArcherRangeUpgradeLevel = v[3],
                TankAvailable = v[4] == 1, TankWeaponLevel = v[5], TankAttackSpeedLevel = v[6], TankHealthLevel = v[7],
                BomberAvailable = v[8] == 1, BomberWeaponLevel = v[9], BomberAttackSpeedLevel = v[10], BomberRangeUpgradeLevel = v[11],
                Gold = v[12], Potions = v[13], Scrolls = v[14], SoulOrbs = v[15]
            };
        }
    }
}
