/*
 * Event-argument types for map editing: a selected tile with its grid position, collision choice
 * and mouse button; a collision change at a grid position; and a Floor.
 */
using System;

namespace Renrorio.MapData
{
	public class TileSelectedEventArgs : EventArgs
	{
		public readonly MapGridPosition FloorPosition;
		public readonly TileIndex TileIndex;
		public readonly CollisionTypes NewCollision;
		public readonly bool LeftClick;

		public TileSelectedEventArgs(TileIndex tileIndex, MapGridPosition viewPosition, CollisionTypes newCollision, bool leftClick)
		{ 
			// The viewPosition argument is stored as FloorPosition.
			FloorPosition = viewPosition;
			this.TileIndex = tileIndex;
			NewCollision = newCollision;
			LeftClick = leftClick;
		}

		/// <summary>
		/// This shorthand passes CollisionTypes.None and treats the click as a left click.
		/// </summary>
		public TileSelectedEventArgs(TileIndex tileIndex, MapGridPosition viewPosition) : this(tileIndex, viewPosition, CollisionTypes.None, true)
		{ }
	}

	public class CollisionEventArgs : EventArgs
	{
		public readonly MapGridPosition FloorPosition;
		public readonly CollisionTypes CollisionType;

		public CollisionEventArgs(MapGridPosition floorPosition, CollisionTypes collisionType)
		{
			FloorPosition = floorPosition;
			CollisionType = collisionType;
		}
	}

	public class FloorEventArgs : EventArgs
	{
		public readonly Floor Floor;

		public FloorEventArgs(Floor f)
		{
			Floor = f;
		}
	}
}
