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
    }
}
