namespace Renrorio.Actors.Attacks
{
    /// <summary>
    /// Stages of an explosion, numbered as its stage-time array is indexed.
    /// </summary>
    enum AttackStages
    {
        Warmup = 0,
        Active = 1,
        Cooldown = 2,
        Expired = 3
    }
}
