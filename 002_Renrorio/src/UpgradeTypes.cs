/*
 * Lists upgrade kinds numbered from zero, with None set to -1, outside that range.
 */
namespace Renrorio {
    public enum UpgradeTypes {
        Weapon,
        AttackSpeed,
        Range,
        MaxHealth,
        SoulOrb,
        None = -1
    }
}
