using System.Collections.Generic;
using Renrorio.MapData;

namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// A walk as a list of one-tile steps, handed out one at a time.
    /// </summary>
    public class Path
    {
        readonly List<Directions> _steps;
        int _next;

        public Path(List<Directions> steps)
        {
            _steps = steps;
        }

        /// <summary>
        /// Whether every step has been handed out.
        /// </summary>
        public bool Complete
        {
            get { return _next >= _steps.Count; }
        }

        /// <summary>
        /// The steps the whole walk takes.
        /// </summary>
        public int Length
        {
            get { return _steps.Count; }
        }

        /// <summary>
        /// The next step, or None once the walk is used up.
        /// </summary>
        public Directions GetNextDirection()
        {
            return Complete ? Directions.None : _steps[_next++];
        }
    }
}
