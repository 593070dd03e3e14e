namespace Renrorio {
    /// <summary>
    /// Values are implicit and positional, so inserting a member in the middle shifts every later
    /// number; add new effects at the end if the numbers are stored or indexed anywhere.
    /// </summary>
    public enum SoundEffects {
        NONE,
        ArcherFire,
        BombToss,
        BombExplode,
        TankAttack,
        PhaseDodge,
        EnemyDamage,
        EnemyDieRat,
        EnemyAttackRat,
        EnemyDieBat,
        EnemyAttackBat,
        EnemyDieZombie,
        EnemyAttackZombie,
        EnemyDieReaper,
        EnemyAttackReaper,
        SummonDamage,
        SummonDieArcher,
        SummonDieTank,
        SummonDieBomber,
        PlayerDamage,
        PlayerDie,
        MagicWandFire,
        UseWizardScroll,
        Summon,
        DispelSummons,
        RetriveSoulOrb,
        SummonDie,
        GateDestroyed,
        SpawnerDestroyed,
        UiCursorMove,
        UiAccept,
        UiCancel,
        UiTextDraw,
        UiObtainHealthPotion,
        UiObtainSoulOrb,
        UiObtainUpgrade,
        UiObtainWizardScroll,
        UiObtainGold,
        UiRestoreHealth,
        UiCannotSummon,
        UiGameStart,
        UiCycleSummonType,
        /// <summary>
        /// The _lp and _LP suffixes name looping sounds as they stand.
        /// </summary>
        Wind_lp,
        Stream_lp,

        EnemyAttackDeathReaper,
        EnemyDieDeathReaper,
        EnemyAppearDeathReaper,
        TelraNixLogo,
        Secret,
        DemonLaugh,
        WaterSplash,
        MechanicalChunk,
        BloodDrip,
        Splatt,
        Faceplant,
        Groan,
        PopGoesTheWeasel_LP,
        DarkMagic,
        Spittle,
        GoldImpact,
        GoldToss

    }
}
