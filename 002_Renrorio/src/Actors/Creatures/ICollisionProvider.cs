using Microsoft.Xna.Framework;

namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// Answers where things may move on the floor.
    /// </summary>
    public interface ICollisionProvider
    {
        /// <summary>
        /// A fresh map of the shortest walks from every reachable tile to the creature.
        /// </summary>
        PathMap GetPathsToMe(Creature creature);

        /// <summary>
        /// Whether the area lies on the floor and nothing there (tiles or closed gates) stops a
        /// mover of the clip type; creatures are not counted.
        /// </summary>
        bool CanMoveIgnoreCreatures(Rectangle area, ClipTypes clipType);

        /// <summary>
        /// Whether a living creature other than the mover stands on or walks into the area.
        /// </summary>
        bool IsOccupied(Rectangle area, Creature mover);
    }
}
