using Renrorio.Actors.Creatures;

namespace Renrorio.Actors
{
    /// <summary>
    /// The world an actor lives in: it holds the main character, takes new actors and carries
    /// out a scroll's strike.
    /// </summary>
    public interface IGameWorld
    {
        Creature MainCharacter { get; }
        void AddActor(Actor actor);
        void UseScroll();
    }
}
