/*
 * Map gates that block according to their collision type and keep linked spawners disabled until
 * opened. Linking a spawner disables it at once, and Activate re-enables every linked spawner and
 * then destroys the gate. Because the constructor is private, gates are built only through
 * CreateFromDefinition, which derives the blocking type from the definition's tile index.
 */
using System;
using Renrorio.MapData;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Renrorio.Actors.Creatures.Heroes;
using Renrorio.Actors.Creatures;
using System.Collections.Generic;
using Renrorio.Graphics;

namespace Renrorio.Actors
{
	public class Gate : Actor
	{
		public readonly GateGroups GateGroup;
		public readonly CollisionTypes CollisionType;
		public readonly GateBlockingTypes BlockingType;
		private List<Spawner> _linkedSpawners = new List<Spawner>();

		private Gate(MapGridPosition gridPosition, GateGroups group, Sprite tile, CollisionTypes collision, GateBlockingTypes blockingType)
		{
			this.CollisionType = collision;
			this.GateGroup = group;
			this.Glide.MapPosition = gridPosition;
			this.Sprite = tile;
			this.BlockingType = blockingType;
		}

		public void LinkToSpawner(Spawner spawner)
		{
			_linkedSpawners.Add(spawner);
			// The spawner stays disabled until this gate is activated.
			spawner.Disable();
		}

		public void Activate()
		{
			foreach (Spawner s in this._linkedSpawners)
			{
				s.Enable();
			}
			// Destroyed only after enabling spawners, so opening the gate is what releases them.
			this.Destroy();
		}

		public override DrawOrders DrawOrder
		{
			get
			{
				switch (this.CollisionType)
				{
					case CollisionTypes.Mobile:
						return DrawOrders.RugGates;
					case CollisionTypes.Wall:
						return DrawOrders.WallGates;
					case CollisionTypes.Trench:
						return DrawOrders.TrenchGates;
					case CollisionTypes.None:
						return DrawOrders.IntangibleGates;
				}
				// Reached only for a collision type outside the four handled cases.
				throw new InvalidOperationException();
			}
		}

		public static Gate CreateFromDefinition(GateDefinition def)
		{
			// Rug is the default. Only the two listed tile indices switch to Wall or Trench,
			// independently of the definition's CollisionType.
			var blockType = GateBlockingTypes.Rug;
			if (def.TileIndex == new TileIndex(0, 15))
			{
				blockType = GateBlockingTypes.Wall;
			}
			else if (def.TileIndex == new TileIndex(0, 14))
			{
				blockType = GateBlockingTypes.Trench;
			}

			return new Gate(def.GridPosition, def.GateGroup, TileFactory.CreateGateGroupTile(def), def.CollisionType, blockType);
		}
	}
}
