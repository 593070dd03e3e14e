/*
 * A summoned hero that throws bombs at the nearest foe in range and leaves a bomb behind when it
 * dies. Each move either starts an attack and turns toward where the bomb was thrown, or stuns
 * itself for 20 when nothing is in range.
 */
using Renrorio.Actors.Attacks;
using Renrorio.MapData;

namespace Renrorio.Actors.Creatures.Heroes
{
    class Bomber : Summon
    {
        public Bomber(UpgradeState upgrades)
            : base(SpiritWorld.GetStatsFor(CreatureTypes.Bomber), upgrades)
        {
            _stats.AttackSoundEffect = SoundEffects.BombToss;
        }

        protected override void MakeNextMove()
        {
            _targetCreature = TargetFoeProvider.GetNearestFoe(this, _attackRangeInPixels, false, false);
            
            if (_targetCreature != null)
            {
                // The attack started here is treated as a BombAttack so the Bomber can face its
                // FireDirection.
                var bombAttack = StartAttack() as BombAttack;
                Facing = bombAttack.FireDirection;
            }
            else
            {
                Stun(20);
            }
        }

        protected override void Kill(Attack deathblow)
        {
            if (deathblow != null)
            {
                // Only a death caused by an attack leaves a bomb, at the Bomber's own position
                // with double its weapon's attack power; for example, power 7 gives a bomb of 14.
                var bombAttack = new BombAttack(this, (int)(_equippedWeapon.AttackPower * 2f), true, false, 1,
                    Glide.PositionVector, Glide.PositionVector);
                bombAttack.GameWorld = GameWorld;
                GameWorld.AddActor(bombAttack);
            }
            // Runs after the bomb is added, so the bomb is already in the world when the normal
            // death handling takes place.
            base.Kill(deathblow);
        }
    }
}
