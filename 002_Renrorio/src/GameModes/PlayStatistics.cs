using System;
using System.Collections.Generic;
using Renrorio.MapData;

namespace Renrorio.GameModes
{
    /// <summary>
    /// One run's figures: the time played (counted in 60ths of a second while playing), the
    /// summoner's deaths and the summons of each hero.
    /// </summary>
    public class PlayStatistics
    {
        readonly Dictionary<CreatureTypes, int> _summonCounts = new Dictionary<CreatureTypes, int>();
        long _framesPlayed;

        public TimeSpan TotalTime
        {
            get { return TimeSpan.FromTicks(_framesPlayed * TimeSpan.TicksPerSecond / 60); }
        }

        public string TotalTimeString
        {
            get { return TotalTime.ToTimeTrialString(); }
        }

        public int TotalDeathCount { get; private set; }

        public int TotalSummonCountsFor(CreatureTypes creatureType)
        {
            int count;
            return _summonCounts.TryGetValue(creatureType, out count) ? count : 0;
        }

        internal void CountFrame()
        {
            _framesPlayed++;
        }

        internal void CountDeath()
        {
            TotalDeathCount++;
        }

        internal void CountSummon(CreatureTypes creatureType)
        {
            _summonCounts[creatureType] = TotalSummonCountsFor(creatureType) + 1;
        }

        /// <summary>
        /// The frames played, the deaths and the summons of the archer, the tank and the bomber,
        /// as Parse reads them.
        /// </summary>
        public override string ToString()
        {
            return string.Join("-", _framesPlayed, TotalDeathCount, TotalSummonCountsFor(CreatureTypes.Archer),
                TotalSummonCountsFor(CreatureTypes.Tank), TotalSummonCountsFor(CreatureTypes.Bomber));
        }

        public static PlayStatistics Parse(string text)
        {
            long[] values = Array.ConvertAll(text.Split('-'), long.Parse);
            PlayStatistics statistics = new PlayStatistics();
            statistics._framesPlayed = values[0];
            statistics.TotalDeathCount = (int)values[1];
            statistics._summonCounts[CreatureTypes.Archer] = (int)values[2];
            statistics._summonCounts[CreatureTypes.Tank] = (int)values[3];
            statistics._summonCounts[CreatureTypes.Bomber] = (int)values[4];
            return statistics;
        }
    }
}
