/*
 * Small extension helpers. They format a TimeSpan for best-time display, turn a sprite layer into
 * a float, map movement actions to directions, and flip a direction.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.MapData;
using Renrorio.Actors.Creatures;

namespace Renrorio
{
    static class Extensions
    {
        /// <summary>
        /// Converts a TimeSpan into a string: hh:mm:ss.mmm
        /// </summary>
        public static string ToTimeTrialString(this TimeSpan time)
        {
            // Hours come from TimeSpan.Hours, which excludes whole days, so 1 day 2 hours shows as
            // "02:…". For example, 65.3 seconds gives "00:01:05.300".
            return String.Format("{0:00}:{1:00}:{2:00}.{3:000}",
               time.Hours,
               time.Minutes,
               time.Seconds,
               time.Milliseconds);
        }

        public static float ToFloat(this SpriteLayers layer)
        {
            // The result is the enum's underlying numeric value.
            return (float)layer;
        }

        public static Directions GetDirection(this PlayerActions action)
        {
            switch (action)
            {
                case PlayerActions.MoveUp:
                    return Directions.Up;
                case PlayerActions.MoveDown:
                    return Directions.Down;
                case PlayerActions.MoveLeft:
                    return Directions.Left;
                case PlayerActions.MoveRight:
                    return Directions.Right;
                // Any action other than the four moves, such as a summon, gives None.
                default:
                    return Directions.None;
            }
        }

        public static Directions Opposite(this Directions direction)
        {
            switch (direction)
            {
                case Directions.Up:
                    return Directions.Down;
                case Directions.Down:
                    return Directions.Up;
                case Directions.Left:
                    return Directions.Right;
                case Directions.Right:
                    return Directions.Left;
                default:
                    // None and any other value have no opposite and throw.
                    throw new ArgumentException("Cannot handle opposite for case: " + direction);
            }
        }
    }
}
