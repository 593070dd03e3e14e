/*
 * Orders actors by deferring to Actor's own CompareTo, so that ordering can be passed wherever an
 * IComparer<Actor> is required.
 */
using System;
using System.Collections.Generic;

namespace Renrorio.Actors
{
    class ActorComparer : IComparer<Actor>
    {
        public int Compare(Actor x, Actor y)
        {
            return x.CompareTo(y);
        }
    }
}
