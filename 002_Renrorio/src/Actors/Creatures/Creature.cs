using System;
using Microsoft.Xna.Framework;
using Renrorio.Actors.Attacks;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.GameModes;
using Renrorio.Graphics;
using Renrorio.Items;
using Renrorio.MapData;

namespace Renrorio.Actors.Creatures
{
    /// <summary>
    /// A living actor with stats: it moves tile by tile, is asked for its next move whenever it
    /// stands still and is not stunned, attacks with its weapon, takes damage from attacks and
    /// dies, playing its death animation before it is gone.
    /// </summary>
    public abstract class Creature : Actor
    {
        const int AttackPoseFrames = 15;
        const int HurtFlashFrames = 10;
        const int BleedFrames = 30;

        protected CreatureStats _stats;
        protected int _health;
        protected Creature _targetCreature;
        protected Weapon _equippedWeapon;
        protected bool _bleeding;
        public float _attackRangeInPixels;

        readonly Sprite[] _facingSprites;
        readonly Sprite[] _walkingSprites;
        readonly Sprite[] _attackingSprites;
        readonly Sprite _deathSprite;
        int _stunTimer;
        int _attackPoseTimer;
        int _hurtTimer;
        int _bleedTimer;
        int _deathTimer;

        protected Creature(CreatureStats stats)
        {
            _stats = stats;
            _health = stats.MaxHealth;
            clipType = stats.ClipType;
            Facing = Directions.Down;
            if (stats.WeaponList.Count > 0)
                _equippedWeapon = stats.WeaponList[0];
            _attackRangeInPixels = stats.AttackRangeInTiles * 16;
            _facingSprites = CreateFourDirectionalSprites(stats.FacingTileDef);
            _walkingSprites = CreateFourDirectionalSprites(stats.WalkingTileDef);
            _attackingSprites = CreateFourDirectionalSprites(stats.AttackingTileDef);
            if (stats.DeathTileDef != null)
                _deathSprite = TileFactory.CreateCreatureTile(stats.DeathTileDef);
            ChooseSprite();
        }

        static Sprite[] CreateFourDirectionalSprites(AnimationDefinition definition)
        {
            return definition == null ? null : TileFactory.CreateCreatureFourDirectionalTiles(definition);
        }

        public int Health
        {
            get { return _health; }
            set { _health = value; }
        }

        public bool Alive
        {
            get { return State == CreatureStates.Alive; }
        }

        public bool IsAtFullHealth
        {
            get { return _health >= _stats.MaxHealth; }
        }

        public Directions Facing { get; set; }

        /// <summary>
        /// The top-left pixel of the tile the creature faces.
        /// </summary>
        public Vector2 FacingPosition
        {
            get { return Glide.PositionVector + Glide.DirectionVector(Facing) * 16; }
        }

        public Factions Faction
        {
            get { return _stats.Faction; }
        }

        public CreatureTypes CreatureType
        {
            get { return _stats.CreatureType; }
        }

        public int GoldForKill
        {
            get { return _stats.GoldForKill; }
        }

        public CreatureStates State { get; private set; }

        public Path PathChosen { get; set; }

        public PathMap PathsToMe { get; set; }

        public ITargetFoeProvider TargetFoeProvider
        {
            get { return GameWorld as ITargetFoeProvider; }
        }

        public ICollisionProvider CollisionProvider
        {
            get { return GameWorld as ICollisionProvider; }
        }

        /// <summary>
        /// The tile the creature is walking to, or standing on.
        /// </summary>
        public Rectangle TargetArea
        {
            get { return new Rectangle((int)Glide.TargetPosition.X, (int)Glide.TargetPosition.Y, 16, 16); }
        }

        protected abstract void MakeNextMove();

        public override void Update()
        {
            if (State == CreatureStates.Decomposed)
                return;
            if (State == CreatureStates.Dying)
            {
                if (--_deathTimer <= 0)
                {
                    State = CreatureStates.Decomposed;
                    Destroy();
                }
                base.Update();
                return;
            }

            if (_stunTimer > 0)
                _stunTimer--;
            if (_attackPoseTimer > 0)
                _attackPoseTimer--;
            if (_hurtTimer > 0)
                _hurtTimer--;
            if (_bleedTimer > 0)
                _bleedTimer--;
            _bleeding = _bleedTimer > 0;

            base.Update();

            if (Glide.ReachedTarget && _stunTimer <= 0 && GameWorld != null)
                MakeNextMove();
            if (State == CreatureStates.Alive)
                ChooseSprite();
        }

        void ChooseSprite()
        {
            Sprite[] sprites = _attackPoseTimer > 0 ? _attackingSprites
                : Glide.ReachedTarget ? _facingSprites : _walkingSprites;
            if (sprites == null)
                sprites = _facingSprites;
            if (sprites != null)
                Sprite = sprites[Facing >= Directions.Up && Facing <= Directions.Right ? (int)Facing : (int)Directions.Down];
        }

        protected override Color GetDrawColor()
        {
            if (_hurtTimer > 0 && _hurtTimer / 2 % 2 == 0)
                return Color.Red;
            return base.GetDrawColor();
        }

        /// <summary>
        /// Keeps the creature from making moves for the given number of updates.
        /// </summary>
        protected void Stun(int frames)
        {
            _stunTimer = frames;
        }

        protected bool CanMove(Directions direction)
        {
            if (CollisionProvider == null)
                return false;
            Rectangle area = CollisionArea;
            Vector2 step = Glide.DirectionVector(direction) * 16;
            area.Offset((int)step.X, (int)step.Y);
            return CollisionProvider.CanMoveIgnoreCreatures(area, clipType) && !CollisionProvider.IsOccupied(area, this);
        }

        /// <summary>
        /// Starts a one-tile walk in the direction if it is open, facing that way.
        /// </summary>
        protected bool TryMove(Directions direction)
        {
            if (direction == Directions.None || !CanMove(direction))
                return false;
            Facing = direction;
            Glide.MoveSpeed = _stats.MoveSpeed;
            Glide.MoveTargetPosition(direction, 16);
            return true;
        }

        /// <summary>
        /// Launches the weapon's attack at the target creature, or at the faced tile, with the
        /// attack sound; the creature then waits out its attack delay.
        /// </summary>
        protected Attack StartAttack()
        {
            Vector2 target = _targetCreature != null ? _targetCreature.Glide.PositionVector : FacingPosition;
            Attack attack = CreateAttack(Glide.PositionVector, target);
            if (attack == null)
                return null;
            GameWorld.AddActor(attack);
            PlaySoundEffectInWorld(_stats.AttackSoundEffect);
            _attackPoseTimer = AttackPoseFrames;
            Stun(AttackDelayInFrames);
            return attack;
        }

        protected virtual Attack CreateAttack(Vector2 attackerPosition, Vector2 spawnPoint)
        {
            return _equippedWeapon == null ? null : _equippedWeapon.CreateAttack(this, spawnPoint);
        }

        /// <summary>
        /// A summon's delay follows its attacks per minute, a monster's its stats; in hard mode
        /// the monsters marked for it attack in two thirds of the time.
        /// </summary>
        int AttackDelayInFrames
        {
            get
            {
                Summon summon = this as Summon;
                int delay = summon != null ? 3600 / Math.Max(1, summon.AttacksPerMinute) : _stats.AttackDelay;
                if (ActionMode.IsHardMode && _stats.HardModeIncreasedAttackSpeed)
                    delay = delay * 2 / 3;
                return delay;
            }
        }

        /// <summary>
        /// Takes an attack's damage less the armor, and less the facing armor's share when the
        /// attacker stands in front; fire-immune creatures ignore blasts and arrow-immune ones
        /// projectiles. At no health the creature is killed.
        /// </summary>
        internal void TakeDamage(Attack attack)
        {
            if (!Alive || _stats.Invulnerable)
                return;
            if (_stats.FireImmunity && attack is BombExplosion)
                return;
            if (_stats.ArrowImmunity && attack is ProjectileAttack)
                return;

            float damage = attack.Damage - _stats.Armor;
            if (_stats.FacingArmor > 0 && attack.Attacker != null && DirectionOf(attack.Attacker) == Facing)
                damage *= 1f - _stats.FacingArmor;
            _health -= Math.Max(0, (int)damage);
            _hurtTimer = HurtFlashFrames;
            if (_stats.Bleeds)
                _bleedTimer = BleedFrames;
            PlaySoundEffectInWorld(_stats.DamageSoundEffect);
            if (_health <= 0)
                Kill(attack);
        }

        /// <summary>
        /// The side of this creature on which the other stands.
        /// </summary>
        Directions DirectionOf(Actor other)
        {
            Vector2 offset = other.Glide.PositionVector - Glide.PositionVector;
            if (Math.Abs(offset.X) >= Math.Abs(offset.Y))
                return offset.X > 0 ? Directions.Right : Directions.Left;
            return offset.Y > 0 ? Directions.Down : Directions.Up;
        }

        /// <summary>
        /// Plays the death sound and animation; a null deathblow means no attack killed it.
        /// </summary>
        protected virtual void Kill(Attack deathblow)
        {
            if (State != CreatureStates.Alive)
                return;
            _health = 0;
            PlaySoundEffectInWorld(_stats.DeathSoundEffect);
            State = CreatureStates.Dying;
            Glide.WarpTo(Glide.PositionVector);
            if (_deathSprite != null)
                Sprite = _deathSprite;
            _deathTimer = Math.Max(1, Sprite == null ? 1 : Sprite.AnimationLengthInFrames);
        }

        public void RestoreHealth()
        {
            _health = _stats.MaxHealth;
        }
    }
}
