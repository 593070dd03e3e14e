/*
 * A ranged summon that, on each move, targets the nearest foe within its attack range and fires at
 * it, or stuns itself for 20 when no foe is found.
 */
using Renrorio.Actors.Attacks;
using Renrorio.MapData;
using Microsoft.Xna.Framework;

namespace Renrorio.Actors.Creatures.Heroes {
    class Archer : Summon {
        public Archer(UpgradeState upgrades)
            : base(SpiritWorld.GetStatsFor(CreatureTypes.Archer), upgrades) {
            _stats.AttackSoundEffect = SoundEffects.ArcherFire;
        }
        protected override void MakeNextMove() {
            _targetCreature = TargetFoeProvider.GetNearestFoe(this, _attackRangeInPixels, true, false);
            if (_targetCreature != null) {
                ProjectileAttack a = StartAttack() as ProjectileAttack;
                // StartAttack may return null or a non-projectile attack, so Facing changes only
                // when a ProjectileAttack comes back.
                if (a != null)
                    Facing = a.FireDirection;
            }
            else Stun(20);
        }
    }
}
