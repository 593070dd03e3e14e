/*
 * Casts an invisible probe attack from one creature toward another to test whether anything stands
 * in the way. The probe glides from the looker's position toward the target's position at speed 4.
 * CheckCreatureHit reports a hit for any creature it touches except the target, the dying or
 * decomposed, and, when asked, the looker's own faction.
 */
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;

namespace Renrorio.Actors.Attacks
{
  class LineOfSight : Attack
  {
    readonly bool IgnoreSameFaction;
    Creature TargetCreature;

    public LineOfSight(Creature lookingCreature, Creature targetCreature, ClipTypes clipType, bool ignoreSameFaction) :
      base(lookingCreature, 0, lookingCreature.Glide.PositionVector, null)
    {
      IgnoreSameFaction = ignoreSameFaction;

      TargetCreature = targetCreature;
      this.clipType = clipType;
      // The value SetVectors returns for this glide becomes the probe's lifetime.
      lifeTimer = this.Glide.SetVectors(lookingCreature.Glide.PositionVector, targetCreature.Glide.PositionVector, 4f);
    }

    public override bool CheckCreatureHit(Creature victim)
    {
      if (victim == TargetCreature)
        return false;

      if (IgnoreSameFaction && victim.Faction == Attacker.Faction)
        return false;

      if (victim.State == CreatureStates.Dying || victim.State == CreatureStates.Decomposed)
        return false;

      if (CheckCollision(victim))
      {
        TargetCreature = null;
        return true;
      }
      else
        return false;
    }

    public override void Update()
    {
      base.Update();

      if (DebugSettings.DrawLineOfSightTracers == true)
      {
        // With the debug flag on, each update drops a particle at the probe's position, leaving a
        // visible trail.
        Actor particle = new Particle(TileFactory.CreateMiscTile(0, 0), 4);
        particle.Glide.WarpTo(Glide.PositionVector);
        GameWorld.AddActor(particle);
      }
    }
  }
}
