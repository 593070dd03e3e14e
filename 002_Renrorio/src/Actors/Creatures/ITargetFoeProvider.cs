using System.Collections.Generic;
using Renrorio.MapData;

namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// Finds the living creatures of other factions that a creature may attack.
    /// </summary>
    public interface ITargetFoeProvider
    {
        /// <summary>
        /// The nearest foe within range, optionally only one in line of sight; the last flag is
        /// not used.
        /// </summary>
        Creature GetNearestFoe(Creature seeker, float rangeInPixels, bool requireLineOfSight, bool unused);

        /// <summary>
        /// The nearest foe within range that the seeker could walk to in a straight line.
        /// </summary>
        Creature GetNearestFoeWalkable(Creature seeker, float rangeInPixels);

        /// <summary>
        /// A foe on a neighbouring tile, with the direction in which it lies; else null and None.
        /// </summary>
        Creature GetAdjacentFoe(Creature seeker, out Directions direction);

        bool LineOfSightToCreature(Creature looker, Creature target, ClipTypes clipType);

        IEnumerable<Creature> GetAllFoesOf(Creature creature);
    }
}
