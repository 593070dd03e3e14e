/*
 * Keeps one summon's four zero-based upgrade levels. Each level is an index into the matching
 * CreatureStats list, and Inventory reads and increments these fields directly.
 */
namespace Renrorio.Actors.Creatures
{
    public class UpgradeState
    {
        public int _weaponLevel;

        public int _attackSpeedLevel;

        public int _rangeUpgradeLevel;

        public int _maxHealthLevel;

        /// <summary>
        /// Returns a separate instance with the same four levels.
        /// </summary>
        public object Clone()
        {
            return new UpgradeState
                       {
                           _weaponLevel = this._weaponLevel,
                           _attackSpeedLevel = this._attackSpeedLevel,
                           _rangeUpgradeLevel = this._rangeUpgradeLevel,
                           _maxHealthLevel = this._maxHealthLevel
                       };
        }

        /// <summary>
        /// Joins the levels in weapon, attack speed, range, max health order; for example, "2, 1,
        /// 0, 3".
        /// </summary>
        public override string ToString()
        {
            return this._weaponLevel + ", " + this._attackSpeedLevel + ", " + this._rangeUpgradeLevel + ", " +
                   this._maxHealthLevel;
        }
    }
}
