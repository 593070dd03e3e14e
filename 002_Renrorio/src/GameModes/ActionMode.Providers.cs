/*
 * Answers movement and targeting questions against the floor's collision grid, the gates and the
 * creatures among the actors. Floor tiles and gates block by clip type. Creatures block only
 * through IsOccupied, and line of sight is found by stepping a probe actor until it expires. The
 * foe searches, path maps and the scroll and summon code in the other part of the class all build
 * on CanMoveIgnoreCreatures.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Renrorio.Actors;
using Renrorio.Actors.Attacks;
using Renrorio.Actors.Creatures;
using Renrorio.MapData;

namespace Renrorio.GameModes
{
    /// <summary>
    /// Where things may move on the floor, and which foes a creature can find.
    /// </summary>
    public partial class ActionMode : ICollisionProvider, ITargetFoeProvider
    {
        static Rectangle TileArea(MapGridPosition tile)
        {
            // Tiles are 16 pixels square, so tile (2, 3) covers pixels 32 to 47 across and 48 to
            // 63 down.
            return new Rectangle(tile.X * 16, tile.Y * 16, 16, 16);
        }

        /// <summary>
        /// Walls and solid rock stop walkers and flyers alike.
        /// </summary>
        static bool BlocksFlying(CollisionTypes collision)
        {
            return collision == CollisionTypes.Wall || collision == CollisionTypes.Solid;
        }

        /// <summary>
        /// Walkers are stopped by everything but open floor.
        /// </summary>
        static bool BlocksWalking(CollisionTypes collision)
        {
            return collision != CollisionTypes.None;
        }

        static bool Blocks(CollisionTypes collision, ClipTypes clipType)
        {
            if (clipType == ClipTypes.Walking)
                return BlocksWalking(collision);
            if (clipType == ClipTypes.Flying)
                return BlocksFlying(collision);
            // Any clip type other than walking or flying is never blocked by floor or gates.
            return false;
        }

        public bool CanMoveIgnoreCreatures(Rectangle area, ClipTypes clipType)
        {
            if (clipType == ClipTypes.Intangible)
                return true;
            // Right and Bottom are exclusive, hence the -1. An area at x 0 with width 16 reaches x
            // 15, so it covers tile column 0 only.
            int left = FloorDivide(area.Left), right = FloorDivide(area.Right - 1);
            int top = FloorDivide(area.Top), bottom = FloorDivide(area.Bottom - 1);
            for (int x = left; x <= right; x++)
            {
                for (int y = top; y <= bottom; y++)
                {
                    MapGridPosition tile = new MapGridPosition(x, y);
                    // Any part of the area outside the floor counts as blocked.
                    if (!_floor.Contains(tile))
                        return false;
                    if (Blocks(_floor.GetCollision(tile), clipType))
                        return false;
                }
            }
            foreach (Gate gate in _actors.OfType<Gate>())
            {
                // Only gates that have not expired and whose own collision type blocks this clip
                // type can stop the area.
                if (!gate.IsExpired && Blocks(gate.CollisionType, clipType) && gate.CollisionArea.Intersects(area))
                    return false;
            }
            return true;
        }

        static int FloorDivide(int pixels)
        {
            // Rounds toward negative infinity, so pixels just left of or above the floor land in
            // tile -1. For example, -1 gives -16 / 16 = -1, while plain division would give 0.
            return pixels >= 0 ? pixels / 16 : (pixels - 15) / 16;
        }

        public bool IsOccupied(Rectangle area, Creature mover)
        {
            foreach (Creature creature in _actors.OfType<Creature>())
            {
                // Both the collision area and the target area count. With a null mover, every live
                // creature counts, including the summoner.
                if (creature != mover && creature.Alive && !creature.IsExpired &&
                    (creature.CollisionArea.Intersects(area) || creature.TargetArea.Intersects(area)))
                    return true;
            }
            return false;
        }

        public PathMap GetPathsToMe(Creature creature)
        {
            return WalkingPathsTo(creature.Glide.MapPosition);
        }

        PathMap WalkingPathsTo(MapGridPosition goal)
        {
            // A tile is passable for the map when a walker could stand on all of it; creatures are
            // ignored.
            return new PathMap(_floor.GridWidth, _floor.GridHeight, goal,
                tile => CanMoveIgnoreCreatures(TileArea(tile), ClipTypes.Walking));
        }

        public IEnumerable<Creature> GetAllFoesOf(Creature creature)
        {
            // The list is a snapshot taken now, so actors added or expired during the loop that
            // uses it do not change it.
            return _actors.OfType<Creature>().Where(c => c.Alive && !c.IsExpired && c.Faction != creature.Faction).ToList();
        }

        public Creature GetNearestFoe(Creature seeker, float rangeInPixels, bool requireLineOfSight, bool unused)
        {
            // Sight is tested with the flying clip type, so only walls, solid tiles and gates that
            // block flyers cut it off.
            return NearestFoe(seeker, rangeInPixels, foe => !requireLineOfSight || HasLineOfSight(seeker, foe, ClipTypes.Flying));
        }

        public Creature GetNearestFoeWalkable(Creature seeker, float rangeInPixels)
        {
            return NearestFoe(seeker, rangeInPixels, foe => HasLineOfSight(seeker, foe, seeker.ClipType));
        }

        Creature NearestFoe(Creature seeker, float rangeInPixels, System.Func<Creature, bool> reachable)
        {
            Creature nearest = null;
            float nearestDistance = float.MaxValue;
            foreach (Creature foe in GetAllFoesOf(seeker))
            {
                float distance = Vector2.Distance(seeker.Glide.PositionVector, foe.Glide.PositionVector);
                // The range is inclusive, and on a tie the foe earlier in the actor list is kept.
                // The line-of-sight test runs last, so it is paid only for foes that would be the
                // new nearest.
                if (distance <= rangeInPixels && distance < nearestDistance && reachable(foe))
                {
                    nearest = foe;
                    nearestDistance = distance;
                }
            }
            return nearest;
        }

        public Creature GetAdjacentFoe(Creature seeker, out Directions direction)
        {
            foreach (Creature foe in GetAllFoesOf(seeker))
            {
                // The first foe in actor order that is adjacent wins, and its direction is handed
                // back.
                direction = Actor.GetDirectionIfAdjacent(foe, seeker);
                if (direction != Directions.None)
                    return foe;
            }
            direction = Directions.None;
            return null;
        }

        public bool LineOfSightToCreature(Creature looker, Creature target, ClipTypes clipType)
        {
            return HasLineOfSight(looker, target, clipType);
        }

        /// <summary>
        /// Sends a line-of-sight probe from the looker to the target at once: it sees the target
        /// unless the floor stops the probe or a creature of another faction stands in the way
        /// (attacks pass the attacker's own side).
        /// </summary>
        bool HasLineOfSight(Creature looker, Creature target, ClipTypes clipType)
        {
            LineOfSight probe = new LineOfSight(looker, target, clipType, true);
            // The world is set before the first Update.
            probe.GameWorld = this;
            // The looker is left out so the probe does not stop on its own sender, and dead
            // creatures do not block.
            List<Creature> creatures = _actors.OfType<Creature>().Where(c => c != looker && c.Alive).ToList();
            while (!probe.IsExpired)
            {
                probe.Update();
                // Each step of the probe is checked against the floor and gates before any
                // creature.
                if (!CanMoveIgnoreCreatures(probe.CollisionArea, clipType))
                    return false;
                foreach (Creature creature in creatures)
                {
                    if (probe.CheckCreatureHit(creature))
                        return false;
                }
            }
            return true;
        }
    }
}
