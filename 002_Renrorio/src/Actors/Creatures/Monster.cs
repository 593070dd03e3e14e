/*
 * Runs one monster's turn: each call to MakeNextMove attacks, stuns or moves it, and Kill ends it
 * with a sound and sometimes a pickup. A turn first spends any pending urge, then checks for a foe
 * to strike. With no foe it scans the four directions into _availableDirectionsToMove, which
 * MoveToTargetCreatureGauntletStyle and TryMoveRandomAvailableDirection later read, so those
 * helpers see only the latest scan. Long routes come from FindPathToNearestFoe, which picks the
 * shortest path that GetPathsAvailable gathers into a reused list. pathingStatus is reset each
 * turn and read by GetDrawColor.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Renrorio.Actors.Attacks;
using Renrorio.Items;
using Renrorio.MapData;
using Renrorio.GameModes;

namespace Renrorio.Actors.Creatures
{
	internal class Monster : Creature
	{
		/// <summary>
		/// Rises by one for each boxed-in turn in a row and stops at 3, so stuns grow 30, 60, then
		/// 90.
		/// </summary>
		private int stunCounter;

		/// <summary>
		/// Turns left before the next direct-target search. It is set to 4 when a search finds
		/// nothing, so the fourth later turn with two or more open directions searches again. A
		/// found target leaves it at or below zero, so searching goes on every turn.
		/// </summary>
		private int _directlyWalkableTimer;

		/// <summary>
		/// Debug label only. It starts each turn as NobodyFound and ends as whichever branch last
		/// set it.
		/// </summary>
		protected PathingStatuses pathingStatus = PathingStatuses.NobodyFound;

		/// <summary>
		/// One-shot request. The next MakeNextMove tries it once and then clears it, whether or not
		/// the move worked.
		/// </summary>
		public Directions UrgeToMoveInThisDirection = Directions.None;

		/// <summary>
		/// Indexed by a Directions value cast to int, 0 to 3.
		/// </summary>
		private bool[] _availableDirectionsToMove = new bool[4];

		/// <summary>
		/// Set to 2 on each repath, so an unfinished path is kept for one more call and recomputed
		/// on the call after that.
		/// </summary>
		protected int repathExpirationTimer;

		public bool RangedAttack
		{
			get
			{
				return this._stats.RangedAttack;
			}
		}

		/// <summary>
		/// Stats come from SpiritWorld for the type. In hard mode health is scaled by 1.5 and
		/// truncated, so 7 becomes 10.
		/// </summary>
		public Monster(CreatureTypes creatureType) : base(SpiritWorld.GetStatsFor(creatureType))
		{
			if (ActionMode.IsHardMode)
				this.Health = (int) (this.Health * 1.5);
			this._collisionColor = Color.Pink;
		}

		/// <summary>
		/// False when there is no target or when the target is dead.
		/// </summary>
		private bool HasTargetCreature
		{
			get
			{
				if (this._targetCreature != null)
					return this._targetCreature.Alive;
				return false;
			}
		}

		/// <summary>
		/// When the debug flag is set, the pathing status picks the color, and NobodyFound draws as
		/// half-transparent white.
		/// </summary>
		protected override Color GetDrawColor()
		{
			if (DebugSettings.ShowPathingColors)
			{
				switch (this.pathingStatus)
				{
					case PathingStatuses.DirectlyWalkable:
						return Color.Green;
					case PathingStatuses.CannotMove:
						return Color.Violet;
					case PathingStatuses.LongPathing:
						return Color.Red;
					case PathingStatuses.Uncrowding:
						return Color.Yellow;
					case PathingStatuses.AdjacentToTarget:
						return Color.Blue;
					case PathingStatuses.Crowded:
						return Color.Black;
					case PathingStatuses.NobodyFound:
						return new Color(1f, 1f, 1f, 0.5f);
					default:
						return Color.White;
				}
			}
			return base.GetDrawColor();
		}

		protected override void MakeNextMove()
		{
			if (this.UrgeToMoveInThisDirection != Directions.None)
			{
				this.TryMove(this.UrgeToMoveInThisDirection);
				this.UrgeToMoveInThisDirection = Directions.None;
			}
			this.pathingStatus = PathingStatuses.NobodyFound;
			bool moved = false;
			// These monsters get a fixed 40-pixel reach. With any foe inside it they attack in
			// place and end the turn without moving, and a projectile attack turns them to face
			// its fire direction.
			if (this._stats.OnlyMovesWhenPlayerMoves)
			{
				this._attackRangeInPixels = 40f;
				this._targetCreature = TargetFoeProvider.GetNearestFoe(this, this._attackRangeInPixels, true, false);
				if (this._targetCreature != null)
				{
					ProjectileAttack projectileAttack = this.StartAttack() as ProjectileAttack;
					if (projectileAttack != null)
						this.Facing = projectileAttack.FireDirection;
					return;
				}
			}
			Directions foeDirection;
			Creature foe;
			// Player-only monsters treat the main character as the only possible adjacent foe.
			if (this._stats.OnlyTargetsPlayer)
			{
				foeDirection = Actor.GetDirectionIfAdjacent(GameWorld.MainCharacter, this);
				foe = foeDirection == Directions.None ? null : GameWorld.MainCharacter;
			}
			else
				foe = TargetFoeProvider.GetAdjacentFoe(this, out foeDirection);
			if (foe != null)
			{
				this._targetCreature = foe;
				if (this._stats.RangedAttack && this.CreatureType != CreatureTypes.Wraith)
				{
					// The arguments here are in the reverse order from the lookup that gave
					// foeDirection. If the square this yields is open, the ranged monster moves
					// there and skips its attack this turn.
					Directions directionIfAdjacent = Actor.GetDirectionIfAdjacent(this, this._targetCreature);
					if (directionIfAdjacent != Directions.None && this.CanMove(directionIfAdjacent))
					{
						this.TryMove(directionIfAdjacent);
						return;
					}
				}
				this.Facing = foeDirection;
				// A bleeding monster still turns toward the foe but starts no attack.
				if (!this._bleeding)
					this.StartAttack();
			}
			else
			{
				// Player-gated monsters with no foe in reach stay still whenever the main
				// character's Glide reports ReachedTarget.
				if (this._stats.OnlyMovesWhenPlayerMoves && GameWorld.MainCharacter.Glide.ReachedTarget)
					return;
				int openDirections = 0;
				Directions lastOpenDirection = Directions.None;
				// Records which of the four directions are open. lastOpenDirection ends as the last
				// open one, which is the only one when openDirections is 1.
				for (int index = 0; index < 4; ++index)
				{
					if (this.CanMove((Directions) index))
					{
						this._availableDirectionsToMove[index] = true;
						++openDirections;
						lastOpenDirection = (Directions) index;
					}
					else
						this._availableDirectionsToMove[index] = false;
				}
				// Any open direction ends a run of boxed-in moves.
				if (openDirections > 0)
					this.stunCounter = 0;
				if (openDirections == 0)
				{
					this.pathingStatus = PathingStatuses.Crowded;
					if (++this.stunCounter > 3)
						this.stunCounter = 3;
					this.Stun(this.stunCounter * 30);
				}
				else if (openDirections == 1)
				{
					// With one exit, a hero has a coin-toss chance to wait 10. A monster that
					// already has a path also has a coin-toss chance to wait 10 as Crowded.
					// Otherwise it takes the only open direction.
					if (this.Faction == Factions.Heroes && SoulcasterGame.RandomCoinToss())
						this.Stun(10);
					else if (this.PathChosen != null && SoulcasterGame.RandomCoinToss())
					{
						this.pathingStatus = PathingStatuses.Crowded;
						this.Stun(10);
					}
					else
						this.TryMove(lastOpenDirection);
				}
				else
				{
					// Wraiths search every turn. Others search only when the timer runs out,
					// dropping their old target first, and a found target replaces any chosen
					// path.
					if (--this._directlyWalkableTimer <= 0 || this.CreatureType == CreatureTypes.Wraith)
					{
						this._targetCreature = null;
						if (this._stats.OnlyTargetsPlayer)
						{
							if (TargetFoeProvider.LineOfSightToCreature(this, GameWorld.MainCharacter, this.clipType))
								foe = GameWorld.MainCharacter;
						}
						else
							foe = this.FindTargetCreatureDirectlyWalkable(260f);
						if (foe != null)
						{
							this._targetCreature = foe;
							this.pathingStatus = PathingStatuses.DirectlyWalkable;
							this.PathChosen = null;
						}
						else
							this._directlyWalkableTimer = 4;
					}
					// A direct target with no path is approached on the grid, and that move ends
					// the turn only if it succeeds.
					if (this.PathChosen == null && this._targetCreature != null && this.MoveToTargetCreatureGauntletStyle())
						return;
					if (this._stats.usesPathing)
					{
						this.FindPathToNearestFoe();
					}
					else
					{
						// Monsters that do not use pathing move one random way or are stunned for
						// 30 to 60, and the turn ends either way.
						if (!this.TryMoveRandomAvailableDirection())
						{
							this.Stun(SoulcasterGame.RandomNumber(30, 60));
							this.pathingStatus = PathingStatuses.CannotMove;
						}
						return;
					}
					if (this.PathChosen != null)
					{
						this.pathingStatus = PathingStatuses.LongPathing;
						Directions nextDirection = this.PathChosen.GetNextDirection();
						// None means the path is used up, so it is dropped and the fallback below
						// runs.
						if (nextDirection == Directions.None)
						{
							this.PathChosen = null;
						}
						else
						{
							moved = this.TryMove(nextDirection);
						}
					}
					else
						this.pathingStatus = PathingStatuses.Uncrowding;
					if (moved)
						return;
					// Fallback: the main character becomes the target, even for monsters that
					// target any foe. A grid step is tried first, then a coin-toss chance of a
					// random step, and failing both the monster is stunned for 30 to 60.
					this._targetCreature = GameWorld.MainCharacter;
					moved = this.MoveToTargetCreatureGauntletStyle();
					if (!moved && SoulcasterGame.RandomCoinToss())
					{
						moved = this.TryMoveRandomAvailableDirection();
					}
					if (moved)
						return;
					this.Stun(SoulcasterGame.RandomNumber(30, 60));
					this.pathingStatus = PathingStatuses.CannotMove;
				}
			}
		}

		/// <summary>
		/// Starts at a random offset and walks the directions in a cycle, then returns TryMove for
		/// the first one the last scan marked open, without trying the others if it fails. With
		/// offset 2 and only 0 and 3 open, it checks 2 and then tries 3.
		/// </summary>
		private bool TryMoveRandomAvailableDirection()
		{
			int offset = SoulcasterGame.RandomNumber(0, 3);
			for (int index = 0; index < 4; ++index)
			{
				if (this._availableDirectionsToMove[(index + offset) % 4])
					return this.TryMove((Directions) ((index + offset) % 4));
			}
			return false;
		}

		/// <summary>
		/// The drop is placed on the monster. It enters the world only if its area is walkable when
		/// creatures are ignored, and otherwise it is discarded.
		/// </summary>
		protected override void Kill(Attack deathblow)
		{
			this.PlaySoundEffectInWorld(this._stats.DeathSoundEffect);
			PickupItem pickupItem = this.RandomDropItem();
			if (pickupItem != null)
			{
				pickupItem.Glide.WarpTo(this.Glide.PositionVector);
				if (this.CollisionProvider.CanMoveIgnoreCreatures(pickupItem.CollisionArea, ClipTypes.Walking))
					GameWorld.AddActor(pickupItem);
			}
			base.Kill(deathblow);
		}

		/// <summary>
		/// No drops in challenge rooms. Otherwise a drop happens only when RandomNumber(0, 11)
		/// returns zero. A second roll of 0-100 then picks: below 10 a scroll, below 20 a potion,
		/// below 30 50 gold, below 50 100 gold, else 25 gold. In hard mode, rolls below 20 give 50
		/// gold.
		/// </summary>
		private PickupItem RandomDropItem()
		{
			if (SceneManager.ActionMode.ChallengeRoomMode)
				return null;
			if (SoulcasterGame.RandomNumber(0, 11) != 0)
				return null;
			int roll = SoulcasterGame.RandomNumber(0, 100);
			if (roll < 10 && !ActionMode.IsHardMode)
				return new PickupItem(new WizardScroll());
			if (roll < 20 && !ActionMode.IsHardMode)
				return new PickupItem(new HealthPotion());
			if (roll < 30)
				return new PickupItem(new BagOfGold(50));
			if (roll < 50)
				return new PickupItem(new BagOfGold(100));
			return new PickupItem(new BagOfGold(25));
		}

		/// <summary>
		/// Shared buffer that each GetPathsAvailable call clears and refills, and that
		/// FindPathToNearestFoe reads directly.
		/// </summary>
		private List<Path> _pathsAvailable = new List<Path>();
		/// <summary>
		/// Paths start from the sender's map cell. Player-only monsters add the main character's
		/// path, which may be null. Otherwise each foe with PathsToMe adds one, and a null result
		/// sets NobodyFound instead.
		/// </summary>
		private List<Path> GetPathsAvailable(Creature sender)
		{
			this._pathsAvailable.Clear();
			if (this._stats.OnlyTargetsPlayer)
			{
				if (GameWorld.MainCharacter.PathsToMe != null)
					this._pathsAvailable.Add(GameWorld.MainCharacter.PathsToMe.GetPath(sender.Glide.MapPosition, GameWorld.MainCharacter.Glide.MapPosition));
				return this._pathsAvailable;
			}
			foreach (Creature creature in TargetFoeProvider.GetAllFoesOf(this))
			{
				if (creature.PathsToMe != null)
				{
					Path path = creature.PathsToMe.GetPath(sender.Glide.MapPosition, creature.Glide.MapPosition);
					if (path == null)
						this.pathingStatus = PathingStatuses.NobodyFound;
					else
						this._pathsAvailable.Add(path);
				}
			}
			return this._pathsAvailable;
		}

		/// <summary>
		/// An unfinished path is kept until the timer expires. If no paths turn up, an unfinished
		/// path is kept, while a complete one is dropped along with the target. Otherwise the first
		/// strictly shortest one wins, so lengths 12, 7, 7 choose the first 7.
		/// </summary>
		protected void FindPathToNearestFoe()
		{
			if (this.PathChosen != null)
				this.pathingStatus = PathingStatuses.LongPathing;
			if (this.PathChosen != null && !this.PathChosen.Complete)
			{
				if (--this.repathExpirationTimer > 0)
					return;
			}
			this.repathExpirationTimer = 2;
			this.GetPathsAvailable(this);
			if (this._pathsAvailable.Count == 0)
			{
				if (this.PathChosen == null || !this.PathChosen.Complete)
					return;
				this.PathChosen = null;
				this._targetCreature = null;
			}
			else
			{
				int shortestLength = 100000;
				foreach (Path path in this._pathsAvailable)
				{
					if (path != null && path.Length < shortestLength)
					{
						shortestLength = path.Length;
						this.PathChosen = path;
					}
				}
			}
		}

		/// <summary>
		/// Returns null unless the gauntlet debug flag is on, so without it no direct target is
		/// ever found.
		/// </summary>
		protected Creature FindTargetCreatureDirectlyWalkable(float range)
		{
			if (DebugSettings.UseGauntletStyleMovement)
				return TargetFoeProvider.GetNearestFoeWalkable(this, range);
			else
				return null;
		}

		/// <summary>
		/// Moves one grid cell along the axis with the larger gap, or the other axis if the first
		/// was not marked open, and ties favor vertical. With the target 5 left and 2 up it tries
		/// Left, or Up if Left is blocked. On failure it faces the horizontal direction, or the
		/// vertical one when aligned horizontally.
		/// </summary>
		protected bool MoveToTargetCreatureGauntletStyle()
		{
			if (this._targetCreature == null)
				return false;
			MapGridPosition targetPosition = MapGridPosition.FromPixelPosition(this._targetCreature.Glide.X, this._targetCreature.Glide.Y);
			Directions horizontal = Directions.None;
			int distanceX = Math.Abs(targetPosition.X - this.Glide.MapPosition.X);
			int distanceY = Math.Abs(targetPosition.Y - this.Glide.MapPosition.Y);
			bool horizontalOpen = false;
			bool verticalOpen = false;
			if (targetPosition.X < this.Glide.MapPosition.X)
				horizontal = Directions.Left;
			else if (targetPosition.X > this.Glide.MapPosition.X)
				horizontal = Directions.Right;
			if (horizontal != Directions.None)
				horizontalOpen = this._availableDirectionsToMove[(int) horizontal];
			Directions vertical = Directions.None;
			if (targetPosition.Y < this.Glide.MapPosition.Y)
				vertical = Directions.Up;
			else if (targetPosition.Y > this.Glide.MapPosition.Y)
				vertical = Directions.Down;
			if (vertical != Directions.None)
				verticalOpen = this._availableDirectionsToMove[(int) vertical];
			bool moved = false;
			if (distanceX > distanceY)
			{
				if (horizontalOpen)
					moved = this.TryMove(horizontal);
				else
					moved = this.TryMove(vertical);
			}
			else if (verticalOpen)
				moved = this.TryMove(vertical);
			else
				moved = this.TryMove(horizontal);
			if (!moved)
			{
				this.Facing = horizontal == Directions.None ? vertical : horizontal;
				return false;
			}
			else
				return true;
		}
	}
}
