/*
 * Describes a map spawner: which creature it makes, how many in total and at what interval.
 * Setting MonsterType also picks the spawner's TileIndex from the creature family. WriteXml adds
 * the spawner attributes to the element the base class opened, then closes it.
 */
using System;
using System.Xml;

namespace Renrorio.MapData
{
	public class SpawnerDefinition : ThingDefinition
	{
		private CreatureTypes _monsterType;

		public CreatureTypes MonsterType
		{
			get { return _monsterType; }
			set
			{
				_monsterType = value;
				// Variants share their family's tile. For example, BossBat and MotherBat both give
				// TileIndex(6, 5), Merchant has its own, and any type not listed falls to
				// TileIndex(0, 5).
				switch (MonsterType)
				{
					case CreatureTypes.Rat:
					case CreatureTypes.BossRat:
					case CreatureTypes.ScaryRat:
					case CreatureTypes.ScorpionRat:
						TileIndex = new TileIndex(3, 5); break;
					case CreatureTypes.Bat:
					case CreatureTypes.BossBat:
					case CreatureTypes.ScaryBat:
					case CreatureTypes.MotherBat:
						TileIndex = new TileIndex(6, 5); break;
					case CreatureTypes.Zombie:
					case CreatureTypes.BossZombie:
					case CreatureTypes.ScaryZombie:
					case CreatureTypes.SeekerZombie:
						TileIndex = new TileIndex(9, 5); break;
					case CreatureTypes.Reaper:
					case CreatureTypes.BossReaper:
					case CreatureTypes.ScaryReaper:
					case CreatureTypes.MimicReaper:
						TileIndex = new TileIndex(12, 5); break;
					case CreatureTypes.Merchant:
						TileIndex = new TileIndex(2, 5); break;
					default:
						TileIndex = new TileIndex(0, 5); break;
				}
			}
		}

		public int TotalMonsters;
		public int SpawnInterval;

		public override void WriteXml(XmlWriter writer)
		{
			base.WriteXml(writer);
			writer.WriteAttributeString("MonsterType", _monsterType.ToString());
			writer.WriteAttributeString("TotalMonsters", TotalMonsters.ToString());
			writer.WriteAttributeString("SpawnInterval", SpawnInterval.ToString());
			// base.WriteXml opens the element without closing it, so the attributes must be
			// written before this call ends the element.
			writer.WriteEndElement();
		}

		public SpawnerDefinition(CreatureTypes monsterType, int totalMonsters, int spawnInterval, TileIndex tileIndex)
		{
			// Assigning through the property rather than the field also sets TileIndex from the
			// creature type.
			MonsterType = monsterType;
			TotalMonsters = totalMonsters;
			SpawnInterval = spawnInterval;
		}

		/// <summary>
		/// By default it spawns one Zombie with an interval of 60, at grid position (0, 0).
		/// </summary>
		public SpawnerDefinition()
		{
			MonsterType = CreatureTypes.Zombie;
			TotalMonsters = 1;
			SpawnInterval = 60;
			GridPosition = new MapGridPosition(0, 0);
		}

		public object Clone()
		{
			// The copy's TileIndex is derived again from MonsterType through the property setter.
			return new SpawnerDefinition(MonsterType, TotalMonsters, SpawnInterval, TileIndex);
		}

		public override String ToString()
		{
			return "MonsterType: " + MonsterType +
				", Total: " + TotalMonsters +
				", Interval: " + SpawnInterval;
		}
	}
}
