using System.Collections.Generic;
using Renrorio.MapData;

namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// The Spirit World. 
    /// 
    /// All the stuff in Heaven and Hell. Always loaded on game start. An inhabitant of the Spirit World 
    /// is a creature. These comprise the player(s), the enemies the player fights, and the shopkeeper, 
    /// nobles, and clergy talked with.
    /// </summary>
    public abstract class SpiritWorld
    {
        static List<CreatureStats> _statsList;
 
        protected SpiritWorld()
        {
            // The list is static, so each new instance rebuilds the stats that GetStatsFor serves
            // to every caller.
            _statsList = new List<CreatureStats>();
            // Entry i belongs to creature type i. GetStatsFor indexes by the enum value, so types
            // must be numbered 0 to 20.
            for (var i = 0; i < 21; i++)
                _statsList.Add(CreateStatsFor((CreatureTypes) i));
        }
 
        protected abstract CreatureStats CreateStatsFor(CreatureTypes creatureType);

        public static CreatureStats GetStatsFor(CreatureTypes creatureType)
        {
            return _statsList[(int)creatureType];
        }
    }
}
