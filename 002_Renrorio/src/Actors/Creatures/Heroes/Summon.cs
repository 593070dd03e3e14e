/*
 * Shared base for summoned creatures. The constructor reads health, weapon, range and attack speed
 * from the stats lists, indexed by the levels stored in the upgrade state. Update refreshes the
 * paths toward this creature at random intervals. Kill spawns a soul sprite tied to the main
 * character before destroying the creature.
 */
using Microsoft.Xna.Framework;
using Renrorio.Actors.Attacks;
using Renrorio.Graphics;
using Renrorio.MapData;

namespace Renrorio.Actors.Creatures.Heroes
{
	public abstract class Summon : Creature
	{
		protected float _attackDelay;
		private int _repathTimer;

		protected Summon(CreatureStats stats, UpgradeState upgrades)
			: base(stats)
		{
			this._health = stats.UpgradeMaxHealthList[upgrades._maxHealthLevel].NewHealth;
			this._equippedWeapon = stats.WeaponList[upgrades._weaponLevel];
			// Range levels are stored in tiles and converted to pixels at 16 each, so a range of 4
			// becomes 64.
			this._attackRangeInPixels = stats.UpgradeRangeList[upgrades._rangeUpgradeLevel].NewRange * 16;
			this.AttacksPerMinute = stats.UpgradeAttackSpeedList[upgrades._attackSpeedLevel].NewSpeed;
		}

		public int AttacksPerMinute
		{
			// The delay is 3600 divided by attacks per minute and stored truncated: 7 gives 514,
			// which reads back as 7.
			get { return (int)(3600 / _attackDelay); }
			set { this._attackDelay = (int)(3600f / value); }
		}

		public override void Update()
		{
			// The timer starts at 0, so the first update paths immediately. Random 60–120
			// intervals keep summons from all repathing on the same frame.
			if (--this._repathTimer <= 0)
			{
				this._repathTimer = SoulcasterGame.RandomNumber(60, 120);
				this.PathsToMe = this.CollisionProvider.GetPathsToMe(this);
			}

			base.Update();
		}

		public override DrawOrders DrawOrder
		{
			get { return DrawOrders.Summons; }
		}

		protected override void Kill(Attack deathblow)
		{
			// Guards against running the death effects twice.
			if (this.IsExpired)
			{
				return;
			}

			// A null deathblow marks a dispel by the player: the soul lasts 30 instead of 200, and
			// no death sound plays.
			bool playerKilled = deathblow == null;
			var soulLife = playerKilled ? 30 : 200;
			this._health = 0;
			if (!playerKilled)
			{
				this.PlaySoundEffectInWorld(this._stats.DeathSoundEffect);
				if (deathblow.Attacker.CreatureType == CreatureTypes.EnemyDeathReaper)
				{
					this.PlaySoundEffectInWorld(SoundEffects.EnemyAppearDeathReaper);
				}

			}
			var soul = new SoulSprite(this.Glide.PositionVector, GameWorld.MainCharacter, soulLife, playerKilled);
			GameWorld.AddActor(soul);
			this.Destroy();
			base.Kill(deathblow);
		}

		public void Dispel()
		{
			this.Kill(null);
		}
	}
}
