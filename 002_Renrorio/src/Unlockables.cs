/*
 * Numbers unlockable modes, units and endings, with None as zero.
 */
namespace Renrorio {
    public enum Unlockables {
        None            = 0,
        NormalMode      = 1,
        HardMode        = 2,
        ChallengeRooms  = 3,
        ShaeduOnly      = 4,
        MaxedOut        = 5,
        AeoxOnly        = 6,
        MaxedOutBloodfireOnly = 7,
        NoBloodfire     = 8,
        NoShaedu        = 9,
        /// <summary>
        /// Values after NoShaedu continue implicitly from 9, so NoAeox is 10 and TrueEnding is 18.
        /// </summary>
        NoAeox,
        MerchantMode,
        Tank,
        Bomber,
        VeryHard,
        BeastMode,
        Summoner,
        Explosives,
        TrueEnding,
        /// <summary>
        /// The statistics screen's name for HardMode.
        /// </summary>
        Hard = HardMode
    }
}
