/*
 * Edits a loaded level with the editor tools, saves it to a temporary folder, reads it back and
 * checks that every edit survived. Each tool acts through LeftClick or RightClick on a floor and a
 * grid position.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Renrorio.Editor;
using Renrorio.MapData;
using Xunit;

namespace Renrorio.Tests
{
    public class EditorTests
    {
        [Fact]
        public void Painting_and_erasing_change_the_floor_which_is_saved_and_read_back_the_same()
        {
            Floor floor = Floor.FromFile("Debug1");
            int changes = 0;
            floor.ThingsListChanged += (s, e) => changes++;
            MapGridPosition here = new MapGridPosition(6, 8);

            new CollisionEditor { Collision = CollisionTypes.Water }.LeftClick(floor, here);
            new TileLayerEditor(true) { SheetIndex = 35 }.LeftClick(floor, here);
            // A right click with the ground-layer editor erases the ground tile at that position
            // back to -1.
            new TileLayerEditor(false).RightClick(floor, here);
            ThingEditor spawners = new ThingEditor(() => new SpawnerDefinition(CreatureTypes.Bat, 2, 90, TileIndex.Empty));
            spawners.LeftClick(floor, here);
            // The test expects four ThingsListChanged raises from three thing clicks. It also
            // expects a single spawner on this tile afterwards, so a second click on an occupied
            // tile replaces the thing and raises twice.
            spawners.LeftClick(floor, here);
            new ThingEditor(() => new ExitDefinition { ExitToFloorName = "Cellar" }).LeftClick(floor, new MapGridPosition(7, 8));
            new CollisionEditor().RightClick(floor, new MapGridPosition(0, 0));
            new PlayerStartEditor().LeftClick(floor, new MapGridPosition(2, 2));
            Assert.Equal(4, changes);

            // A new GUID in the folder name keeps runs from reading each other's files.
            string folder = Path.Combine(Path.GetTempPath(), "renrorio-editor-" + System.Guid.NewGuid().ToString("N"));
            floor.Save(folder);
            Floor read;
            using (XmlReader reader = XmlReader.Create(Path.Combine(folder, "Debug1.xml")))
                read = Floor.FromXml(reader);

            Assert.Equal(CollisionTypes.Water, read.GetCollision(here));
            Assert.Equal(CollisionTypes.None, read.GetCollision(new MapGridPosition(0, 0)));
            Assert.Equal(35, read.GetTile(true, here));
            Assert.Equal(-1, read.GetTile(false, here));
            Assert.Equal(new MapGridPosition(2, 2), read.PlayerStartPosition);
            SpawnerDefinition spawner = read.GetThings().OfType<SpawnerDefinition>().Single(t => t.GridPosition == here);
            Assert.Equal(CreatureTypes.Bat, spawner.MonsterType);
            Assert.Equal("Cellar", read.GetThings().OfType<ExitDefinition>().Single(t => t.GridPosition == new MapGridPosition(7, 8)).ExitToFloorName);
            Assert.Equal(floor.GetThings().Count(), read.GetThings().Count());

            // A right click must clear the tile even though this editor makes shops and the thing
            // there is a spawner.
            new ThingEditor(() => new ShopDefinition()).RightClick(read, here);
            Assert.Empty(read.GetThings().Where(t => t.GridPosition == here));
        }
    }
}
