/*
 * Several short-lived attack actors, plus a small collision zone, built on the Attack base. Each
 * attack constructor picks a sprite and a lifeTimer, and most also aim a glide movement. The
 * overridden Update methods call base.Update first and then decide whether to destroy the attack.
 * When the gold bag is destroyed, it scatters four explosions around its position and a little
 * ahead along its velocity, before its own base.Destroy runs. The scroll attack stays invisible
 * for the number of frames given through Wait, and only then starts updating.
 */
using System;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.Actors.Creatures;
using Renrorio.Graphics;
using Microsoft.Xna.Framework;
using Renrorio.MapData;
using Microsoft.Xna.Framework.Audio;

namespace Renrorio.Actors.Attacks
{
	internal class FlyingSickle : Attack
	{
		public FlyingSickle(Creature attacker, int damage, Vector2 spawnPoint, float speed, Vector2 targetPoint, Sprite tile, bool puff)
			: base(attacker, damage, spawnPoint, tile)
		{
			this.Sprite = TileFactory.CreateMiscTile(new TileIndex(0, 0), 4, 0.25f);
			this.clipType = ClipTypes.Flying;

			this.Glide.SetVectors(spawnPoint, targetPoint, speed);
			// Lifetime is the attack range divided by speed, truncated, so the sickle expires near
			// its range: a 96-pixel range at speed 4 gives 24.
			this.lifeTimer = (int)(attacker._attackRangeInPixels / speed);
		}
	}

	internal class ExplodingGoldBag : Attack
	{
		public ExplodingGoldBag(Creature attacker, Vector2 mapPosition, Sprite tile)
			: base(attacker, 40, mapPosition, tile)
		{
			this.Sprite = this.ActiveTile;
			this.Glide.MoveSpeed = 1.0f;
			// The target is 64 pixels in the facing direction at speed 1.0, which is about the
			// same distance as the 60-frame lifetime allows.
			this.Glide.MoveTargetPosition(attacker.Facing, 64);
			this.lifeTimer = 60;
		}

		public override DrawOrders DrawOrder
		{
			get { return DrawOrders.AboveSky; }
		}

		public override void Destroy()
		{
			this.PlaySoundEffectInWorld(SoundEffects.GoldImpact);
			for (int i = 0; i < 4; i++)
			{
				ZombieExplosion e = this.createBombExplosion(TileFactory.CreateMiscTile(new TileIndex(2, 14), 2, 0.25f));
				Vector2 randomOffset = new Vector2(SoulcasterGame.RandomNumber(-32, 32), SoulcasterGame.RandomNumber(-32, 32));
				// Each target is the bag's position, plus a random offset of up to 32 on each
				// axis, plus 16 times its velocity: a velocity of (1,0) pushes the target 16
				// pixels further right.
				e.Glide.TargetPosition = this.Glide.PositionVector + randomOffset + this.Glide.Velocity * 16;
				e.Glide.SetVectors(e.Glide.PositionVector, e.Glide.TargetPosition, 1.0f);
				GameWorld.AddActor(e);
			}

			// Runs after the loop because the explosions read this bag's position and velocity.
			base.Destroy();
		}

		private ZombieExplosion createBombExplosion(Sprite tile)
		{
			MapGridPosition mapPosition = this.Glide.MapPosition;

			// The grid cell is converted to pixels at 16 per cell, so cell (3,5) spawns at
			// (48,80).
			return new ZombieExplosion(this, this.Attacker, this.Damage, false, new int[] { 1, 60, 40 }, new Vector2(mapPosition.X * 16, mapPosition.Y * 16), tile);
		}

		public override void Update()
		{
			base.Update();

			// The bag ends at the first hit, on reaching its target, or when it expires.
			if (this.hitCreatures.Count > 0 || this.Glide.ReachedTarget || this.IsExpired)
			{
				this.Destroy();
			}
		}
	}

	internal class PoisonStinger : Attack
	{
		public PoisonStinger(Creature attacker, Vector2 mapPosition, Sprite tile)
			: base(attacker, 17, mapPosition, tile)
		{
			this.Sprite = this.ActiveTile;
			this.Glide.MoveSpeed = 4.0f;
			this.Glide.MoveTargetPosition(attacker.Facing, 32);
			this.lifeTimer = 30;
		}

		public override void Update()
		{
			base.Update();

			// The stinger ends on its first hit or on reaching its point 32 pixels ahead.
			if (this.hitCreatures.Count > 0)
			{
				this.Destroy();
			}

			if (this.Glide.ReachedTarget)
			{
				this.Destroy();
			}
		}
	}

	class TestAttackZone : Actor
	{
		/// <summary>
		/// Uses an 8x8 box inset 4 pixels from the position: x=100 gives a box spanning 104 to 112.
		/// </summary>
		protected override void UpdateCollisionRectangle(int x, int y)
		{
			this._collisionRectangleCached.X = x + 4;
			this._collisionRectangleCached.Y = y + 4;
			this._collisionRectangleCached.Width = 8;
			this._collisionRectangleCached.Height = 8;
		}
	}

	internal class ScrollAttack : Attack
	{
		int delay;

		public ScrollAttack(Creature attacker, int damage, Vector2 mapPosition, Sprite tile)
			: base(attacker, damage, mapPosition, tile)
		{
			this.Sprite = this.ActiveTile;
			// The attack lives for two full plays of its animation.
			this.lifeTimer = tile.AnimationLengthInFrames * 2;
		}

		public void Wait(int frames)
		{
			delay = frames;
		}

		public override void Update()
		{
			// While the delay lasts, the sprite is hidden and base.Update is not called. With
			// Wait(3) it stays hidden for three updates and shows on the fourth, when delay drops
			// to -1. Resetting delay to 0 stops further decrements, and with no Wait it shows on
			// the first update.
			if (--delay < 0)
			{
				this.Sprite = ActiveTile;
				delay = 0;
			}
			else
			{
				this.Sprite = null;
				return;
			}

			base.Update();
		}
	}
}
