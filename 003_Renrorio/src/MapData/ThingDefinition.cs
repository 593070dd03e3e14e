/*
 * Base type for things placed on a map cell, each holding a grid position and a tile. In XML the
 * element name is the object's full type name. FromXml switches on that name to build the matching
 * subclass from its own attributes, then fills in the two common ones. WriteXml opens the element
 * and writes the common attributes without closing it, and each override appends its attributes
 * and ends the element.
 */
using System;
using System.Xml;

namespace Renrorio.MapData
{
	public abstract class ThingDefinition
	{
		public MapGridPosition GridPosition;
		public TileIndex TileIndex;

		public static ThingDefinition FromXml(XmlReader reader)
		{
			reader.MoveToContent();

			ThingDefinition thing = null;
			// The name must match what WriteXml wrote with GetType().ToString(), so renaming or
			// moving a class changes the names that existing files must use.
			string thingType = reader.LocalName;

			switch (thingType)
			{
				case "Renrorio.MapData.PickupItemDefinition":
					// ItemType and Value are required here; int.Parse throws if Value is missing.
					thing = new PickupItemDefinition((VisibleItemTypes)Enum.Parse(typeof(VisibleItemTypes), reader["ItemType"], true), int.Parse(reader["Value"]));
					break;

				case "Renrorio.MapData.DecorationDefinition":
					thing = new DecorationDefinition();
					((DecorationDefinition)thing).AnimationSpeed = (AnimationSpeeds)Enum.Parse(typeof(AnimationSpeeds), reader["AnimationSpeed"], true);
					((DecorationDefinition)thing).Frames = int.Parse(reader["Frames"]);
					break;

				case "Renrorio.MapData.TriggerDefinition":
					thing = new TriggerDefinition((GateGroups)Enum.Parse(typeof(GateGroups), reader["GateGroup"], true));
					break;

				case "Renrorio.MapData.GateDefinition":
					thing = new GateDefinition((GateGroups)Enum.Parse(typeof(GateGroups), reader["GateGroup"], true));
					// CollisionType is optional, and an element without it keeps the Wall default.
					if (reader["CollisionType"] != null)
						((GateDefinition)thing).CollisionType = (CollisionTypes)Enum.Parse(typeof(CollisionTypes), reader["CollisionType"], true);
					break;

				case "Renrorio.MapData.SpawnerDefinition":
					// The spawner's default values are replaced by the stored attributes. The
					// TileIndex chosen by the MonsterType setter is then overwritten by the stored
					// TileIndex below.
					thing = new SpawnerDefinition();
					((SpawnerDefinition)thing).MonsterType = (CreatureTypes)Enum.Parse(typeof(CreatureTypes), reader["MonsterType"], true);
					((SpawnerDefinition)thing).TotalMonsters = int.Parse(reader["TotalMonsters"]);
					((SpawnerDefinition)thing).SpawnInterval = int.Parse(reader["SpawnInterval"]);
					break;

				case "Renrorio.MapData.ShopDefinition":
					// A shop has no attributes beyond the common ones.
					thing = new ShopDefinition();
					break;

				case "Renrorio.MapData.ExitDefinition":
					thing = new ExitDefinition();
					((ExitDefinition)thing).ExitToFloorName = reader["ExitToFloorName"];
					break;

				default:
					// An unrecognised element stops loading with an exception instead of being
					// skipped.
					throw new Exception("Unknown thing type: " + (thingType ?? "<null>"));
			}

			if (thing == null)
				return null;

			// Only attributes are read, and the reader stays on the element, so moving past it is
			// left to the caller.
			thing.GridPosition = MapGridPosition.FromString(reader["GridPosition"]);
			thing.TileIndex = TileIndex.FromString(reader["TileIndex"]);

			return thing;
		}

		public virtual void WriteXml(XmlWriter writer)
		{
			// The namespace-qualified type name, such as "Renrorio.MapData.GateDefinition",
			// becomes the element name that FromXml matches.
			writer.WriteStartElement(GetType().ToString());
			writer.WriteAttributeString("GridPosition", GridPosition.ToString());
			writer.WriteAttributeString("TileIndex", TileIndex.ToString());
		}
	}

	public class TriggerDefinition : ThingDefinition
	{
		public readonly GateGroups GateGroup;

		/// <summary>
		/// The tile stays at its default until FromXml or a caller sets it.
		/// </summary>
		public TriggerDefinition(GateGroups gateGroup)
		{
			GateGroup = gateGroup;
		}

		public TriggerDefinition(GateGroups gateGroup, TileIndex tileIndex)
		{
			GateGroup = gateGroup;
			TileIndex = tileIndex;
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteAttributeString("GateGroup", GateGroup.ToString());
			writer.WriteEndElement();
		}
	}

	public class GateDefinition : ThingDefinition
	{
		public readonly GateGroups GateGroup;
		/// <summary>
		/// Starts as Wall and is always written, so a save and load keeps whatever value it holds.
		/// </summary>
		public CollisionTypes CollisionType = CollisionTypes.Wall;

		public GateDefinition(GateGroups gateGroup)
		{
			GateGroup = gateGroup;
		}

		public GateDefinition(GateGroups gateGroup, TileIndex tileIndex)
		{
			GateGroup = gateGroup;
			TileIndex = tileIndex;
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteAttributeString("GateGroup", GateGroup.ToString());
			writer.WriteAttributeString("CollisionType", CollisionType.ToString());
			writer.WriteEndElement();
		}

		public override String ToString()
		{
			return "Gate: " + GateGroup + ", " + CollisionType + ", " + GridPosition;
		}
	}

	public class PickupItemDefinition : ThingDefinition
	{
		public readonly VisibleItemTypes Type;
		public readonly int Value;

		/// <summary>
		/// This constructor places the item directly; the other one leaves GridPosition for FromXml
		/// to set.
		/// </summary>
		public PickupItemDefinition(VisibleItemTypes type, MapGridPosition position, int val)
		{
			Type = type;
			GridPosition = position;
			Value = val;
		}

		public PickupItemDefinition(VisibleItemTypes type, int value)
		{
			Type = type;
			Value = value;
		}

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteAttributeString("ItemType", Type.ToString());
			writer.WriteAttributeString("Value", Value.ToString());
			writer.WriteEndElement();
		}
	}
}
