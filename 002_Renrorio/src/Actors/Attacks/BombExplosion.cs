/*
 * Runs an attack through timed stages. It is hidden while warming up, drawn while active and
 * cooling down, then destroyed. Its hits are recorded on a parent attack's list, so all explosions
 * spawned by one parent strike each creature only once between them.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors.Attacks
{
    class BombExplosion : Attack
    {
        public readonly Attack ParentAttack;
        /// <summary>
        /// Holds one frame count per stage, indexed by the stage's numeric value.
        /// </summary>
        protected readonly int[] StageTimes;
        private int stageTimer;
        private AttackStages stage;

        public BombExplosion(Attack parentAttack, Creature attacker, int damage, bool unstable, int[] stageTimes, Vector2 mapPosition, Sprite tile)
            : base(attacker, damage, mapPosition, tile)
        {
            _unstable = unstable;
            ParentAttack = parentAttack;
            StageTimes = stageTimes;
            stageTimer = StageTimes[0];

            // This line dereferences the tile, so tile must not be null. It writes into the
            // caller's array, which makes the second and third stages together last exactly the
            // animation length.
            if (ActiveTile.AnimationLengthInFrames != -1)
            {
                StageTimes[2] = ActiveTile.AnimationLengthInFrames - StageTimes[1];
            }
        }


        public override void Update()
        {
            switch (stage)
            {
                case AttackStages.Warmup:
                    Sprite = null;
                    break;

                case AttackStages.Active:
                    Sprite = ActiveTile;
                    break;

                case AttackStages.Cooldown:
                    Sprite = ActiveTile;
                    break;
                case AttackStages.Expired:
                    // Returning here skips base.Update after Destroy.
                    Destroy();
                    return;
            }

            // When the current stage's count runs out, the stage advances by one. Expired gets no
            // count because StageTimes has no entry for it, and the next Update destroys the
            // actor.
            if (--stageTimer <= 0)
            {
                stage = (AttackStages)((int)stage + 1);

                stageTimer = stage == AttackStages.Expired ? 0 : StageTimes[(int)stage];
            }

            base.Update();
        }

        public override bool CheckCreatureHit(Creature victim)
        {
            if (Attacker == null)
            {
                return false;
            }

            if (!_unstable)
            {
                if (Attacker.Faction == victim.Faction)
                {
                    return false;
                }
            }

            if ((victim.State == CreatureStates.Dying) || (victim.State == CreatureStates.Decomposed))
            {
                return false;
            }


            // Unlike the base check, the list read and updated here is the parent's, so
            // ParentAttack must not be null.
            if (ParentAttack.hitCreatures.Contains(victim))
            {
                return false;
            }

            if (CheckCollision(victim))
            {
                ParentAttack.hitCreatures.Add(victim);

                return true;
            }

            return false;
        }

        public override DrawOrders DrawOrder
        {
            get { return DrawOrders.AboveSky; }
        }
    }
}
