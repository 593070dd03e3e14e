using System;
using System.Linq;
using Renrorio.MapData;

namespace Renrorio.Editor
{
    /// <summary>
    /// Paints a tile of the sheet into the ground or sky layer; erasing leaves no tile.
    /// </summary>
    class TileLayerEditor : ILayerEditor
    {
        readonly bool _sky;

        public TileLayerEditor(bool sky)
        {
            _sky = sky;
        }

        /// <summary>
        /// The sheet tile painted, as y * 16 + x.
        /// </summary>
        public int SheetIndex { get; set; }

        public void LeftClick(Floor floor, MapGridPosition position)
        {
            floor.SetTile(_sky, position, SheetIndex);
        }

        public void RightClick(Floor floor, MapGridPosition position)
        {
            floor.SetTile(_sky, position, -1);
        }
    }

    /// <summary>
    /// Paints a collision type; erasing leaves open floor.
    /// </summary>
    class CollisionEditor : ILayerEditor
    {
        public CollisionEditor()
        {
            Collision = CollisionTypes.Wall;
        }

        public CollisionTypes Collision { get; set; }

        public void LeftClick(Floor floor, MapGridPosition position)
        {
            floor.SetCollision(position, Collision);
        }

        public void RightClick(Floor floor, MapGridPosition position)
        {
            floor.SetCollision(position, CollisionTypes.None);
        }
    }

    /// <summary>
    /// Places a thing made by its factory, in place of any of the same kind on that tile;
    /// erasing removes every thing on the tile.
    /// </summary>
    class ThingEditor : ILayerEditor
    {
        readonly Func<ThingDefinition> _create;

        public ThingEditor(Func<ThingDefinition> create)
        {
            _create = create;
        }

        public void LeftClick(Floor floor, MapGridPosition position)
        {
            ThingDefinition thing = _create();
            thing.GridPosition = position;
            foreach (ThingDefinition old in floor.GetThings().Where(t => t.GridPosition == position && t.GetType() == thing.GetType()).ToList())
                floor.RemoveThing(old);
            floor.AddThing(thing);
        }

        public void RightClick(Floor floor, MapGridPosition position)
        {
            foreach (ThingDefinition old in floor.GetThings().Where(t => t.GridPosition == position).ToList())
                floor.RemoveThing(old);
        }
    }

    /// <summary>
    /// Moves where the player starts; there is nothing to erase.
    /// </summary>
    class PlayerStartEditor : ILayerEditor
    {
        public void LeftClick(Floor floor, MapGridPosition position)
        {
            floor.PlayerStartPosition = position;
        }

        public void RightClick(Floor floor, MapGridPosition position)
        {
        }
    }
}
