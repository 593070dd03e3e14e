using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Renrorio.MapData;

namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// Walking distances to one tile from every tile a walker can reach, found breadth first;
    /// a path from any reached tile follows the distances down to that tile.
    /// </summary>
    public class PathMap
    {
        /// <summary>
        /// The four steps a walker can take.
        /// </summary>
        internal static readonly Directions[] Steps = { Directions.Up, Directions.Down, Directions.Left, Directions.Right };

        readonly int[,] _distances;

        /// <summary>
        /// Maps a floor of the given size in tiles towards the goal, walking only where the
        /// test allows.
        /// </summary>
        public PathMap(int width, int height, MapGridPosition goal, Func<MapGridPosition, bool> walkable)
        {
            _distances = new int[width, height];
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++)
                    _distances[x, y] = -1;
            if (!Contains(goal))
                return;
            Queue<MapGridPosition> queue = new Queue<MapGridPosition>();
            _distances[goal.X, goal.Y] = 0;
            queue.Enqueue(goal);
            while (queue.Count > 0)
            {
                MapGridPosition tile = queue.Dequeue();
                foreach (Directions step in Steps)
                {
                    MapGridPosition next = Move(tile, step);
                    if (Contains(next) && _distances[next.X, next.Y] < 0 && walkable(next))
                    {
                        _distances[next.X, next.Y] = _distances[tile.X, tile.Y] + 1;
                        queue.Enqueue(next);
                    }
                }
            }
        }

        bool Contains(MapGridPosition tile)
        {
            return tile.X >= 0 && tile.Y >= 0 && tile.X < _distances.GetLength(0) && tile.Y < _distances.GetLength(1);
        }

        /// <summary>
        /// The tile one step away.
        /// </summary>
        internal static MapGridPosition Move(MapGridPosition tile, Directions step)
        {
            Vector2 offset = Actors.Glide.DirectionVector(step);
            return new MapGridPosition(tile.X + (int)offset.X, tile.Y + (int)offset.Y);
        }

        /// <summary>
        /// The shortest walk from a tile to this map's goal, or null when there is none. The
        /// second tile is not used: every path leads to the goal the map was made for.
        /// </summary>
        public Path GetPath(MapGridPosition from, MapGridPosition to)
        {
            if (!Contains(from) || _distances[from.X, from.Y] < 0)
                return null;
            List<Directions> steps = new List<Directions>();
            MapGridPosition tile = from;
            while (_distances[tile.X, tile.Y] > 0)
            {
                foreach (Directions step in Steps)
                {
                    MapGridPosition next = Move(tile, step);
                    if (Contains(next) && _distances[next.X, next.Y] == _distances[tile.X, tile.Y] - 1)
                    {
                        steps.Add(step);
                        tile = next;
                        break;
                    }
                }
            }
            return new Path(steps);
        }
    }
}
