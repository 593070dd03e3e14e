/*
 * Plays whole floors through a running game and checks floor loading and saving. Covers the first
 * floor of a new game, tile-by-tile walking against walls and the scrolling view, and the chain of
 * exits to the statistics screen. Also checks XML round trips and that every level file loads and
 * can be walked to its goals. Summoner reads the main character's grid position after each step.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using Microsoft.Xna.Framework.Input;
using Renrorio.Actors;
using Renrorio.Actors.Creatures;
using Renrorio.GameModes;
using Renrorio.Graphics;
using Renrorio.MapData;
using Xunit;

namespace Renrorio.Tests
{
    public class FloorTests
    {
        static ActionMode Play
        {
            get { return ActionMode.Instance; }
        }

        static MapGridPosition Summoner
        {
            get { return Play.MainCharacter.Glide.MapPosition; }
        }

        [Fact]
        public void New_game_from_the_title_starts_the_first_floor_with_the_summoner_at_its_start()
        {
            GameHost.StartNewGame();
            Assert.Equal("TutorialArcher4", Play.CurrentFloor.Name);
            Assert.Equal(Play.CurrentFloor.PlayerStartPosition, Summoner);
            Assert.Equal(1, Play.StageNumberOneBased);
        }

        [Fact]
        public void Move_keys_walk_a_tile_at_a_time_walls_stop_and_the_view_follows()
        {
            GameHost.StartNewGame();
            GameHost.Invoke(() =>
            {
                Play.SetNextFloor(Floor.FromFile("TrainingGrounds"));
                Play.SetNextFloorNow();
            });
            MapGridPosition start = Summoner;
            GameHost.Hold(Keys.Right);
            // Holding the key for two frames must still move exactly one whole tile once the 20
            // settling frames have passed.
            GameHost.Frames(2);
            GameHost.Hold();
            GameHost.Frames(20);
            Assert.Equal(new MapGridPosition(start.X + 1, start.Y), Summoner);

            GameHost.Hold(Keys.Up);
            GameHost.Frames(120);
            GameHost.Hold();
            GameHost.Frames(20);
            // 120 frames of Up must end at row 1; the test expects a wall above it.
            Assert.Equal(new MapGridPosition(start.X + 1, 1), Summoner);

            int scrollBefore = Play.ScrollPosition.Y;
            GameHost.Hold(Keys.Down);
            GameHost.Frames(16 * 12);
            GameHost.Hold();
            GameHost.Frames(20);
            // Walking down for 16 * 12 = 192 frames must move the view down, so its Y scroll
            // grows.
            Assert.True(Play.ScrollPosition.Y > scrollBefore);
        }

        [Fact]
        public void Each_exit_leads_to_the_next_floor_and_the_last_to_the_statistics()
        {
            GameHost.StartNewGame();
            // Starts at 1 because the new game is already on Floors[0]. Each pass drops the
            // summoner onto the first exit and expects the next floor in the list two frames
            // later.
            for (int i = 1; i < FloorList.Floors.Length; i++)
            {
                GameHost.Invoke(() =>
                {
                    Exit exit = Play.Actors.OfType<Exit>().First();
                    Play.MainCharacter.Glide.MapPosition = exit.Glide.MapPosition;
                });
                GameHost.Frames(2);
                Assert.Equal(FloorList.Floors[i], Play.CurrentFloor.Name);
            }
            // The exit on the last floor must lead to the PlayStatisticsMode scene rather than
            // another floor.
            GameHost.Invoke(() => Play.MainCharacter.Glide.MapPosition = Play.Actors.OfType<Exit>().First().Glide.MapPosition);
            GameHost.Frames(2);
            Assert.IsAssignableFrom<PlayStatisticsMode>(SceneManager.CurrentScene);
        }

        [Fact]
        public void A_floor_written_and_read_back_is_the_same_floor()
        {
            Floor floor = Floor.FromFile("TrainingGrounds");
            string written = Write(floor);
            Floor read = Floor.FromXml(XmlReader.Create(new StringReader(written)));
            // Writing the read-back floor must give text identical to the first write, so WriteXml
            // and FromXml lose nothing between them.
            Assert.Equal(written, Write(read));
            Assert.Equal(floor.GetThings().Count(), read.GetThings().Count());
            Assert.Equal(CollisionTypes.Wall, read.GetCollision(new MapGridPosition(0, 0)));
            Assert.Contains("scroll of ruin", read.GetScript(GateGroups.Orange).StorySequence.Text);

            // A thing with no tile and a story with an empty text element come back as they were,
            // and the scripts after that story are still read.
            floor.AddThing(new DecorationDefinition { TileIndex = TileIndex.Empty });
            // Turns every story text into a self-closed element. This exercises FromXml's handling
            // of empty script elements and the scripts that follow them.
            written = Regex.Replace(Write(floor), "<StoryText>[^<]*</StoryText>", "<StoryText />");
            read = Floor.FromXml(XmlReader.Create(new StringReader(written)));
            Assert.Equal(TileIndex.Empty, read.GetThings().Last().TileIndex);
            Assert.Equal(Portraits.Bomber, read.GetScript(GateGroups.Orange).StorySequence.Portrait);

            // Skipping on from the whitespace after the last element ends with the input.
            XmlReader trailing = XmlReader.Create(new StringReader("<Floor/>\n"));
            // Two Reads leave the reader on the whitespace after the self-closed root. SeekToNext
            // runs on a Task with a five-second limit so that a hang fails the test instead of
            // stopping the run.
            trailing.Read();
            trailing.Read();
            Assert.True(Task.Run(() => trailing.SeekToNext()).Wait(5000));
        }

        /// <summary>
        /// Writes with indentation, as Save does, so the text matches what a saved file would hold.
        /// </summary>
        static string Write(Floor floor)
        {
            StringWriter text = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(text, new XmlWriterSettings { Indent = true }))
                floor.WriteXml(writer);
            return text.ToString();
        }

        [Fact]
        public void Every_level_file_loads_and_its_things_become_actors()
        {
            GameHost.Invoke(() =>
            {
                foreach (string name in FloorList.Floors.Concat(FloorList.ChallengeRooms).Concat(new[] { "Debug1" }))
                {
                    Floor floor = Floor.FromFile(name);
                    Assert.Equal(name, floor.Name);
                    // Each thing definition must become exactly one actor.
                    Assert.Equal(floor.GetThings().Count(), WorldViewer.AllActorsInFloor(floor).Count);
                }
            });
        }

        [Fact]
        public void Every_floor_can_be_walked_from_its_start_to_its_exit_pickups_and_shop_stepping_on_the_triggers_it_reaches()
        {
            GameHost.StartNewGame();
            GameHost.Invoke(() =>
            {
                List<string> blocked = new List<string>();
                foreach (string name in FloorList.Floors.Concat(FloorList.ChallengeRooms))
                {
                    Play.SetNextFloor(Floor.FromFile(name));
                    Play.SetNextFloorNow();
                    PathMap paths = Play.GetPathsToMe(Play.MainCharacter);
                    Trigger trigger;
                    // Repeatedly steps on any unexpired trigger the summoner can reach, rebuilding
                    // the path map after each, since a trigger may open new ways. The loop ends
                    // only once no reachable trigger is unexpired, so it relies on Activate
                    // expiring the trigger.
                    while ((trigger = Play.Actors.OfType<Trigger>().FirstOrDefault(t => !t.IsExpired && paths.GetPath(t.Glide.MapPosition, Summoner) != null)) != null)
                    {
                        trigger.Activate(Play.MainCharacter);
                        paths = Play.GetPathsToMe(Play.MainCharacter);
                    }
                    // Each floor must have exactly one exit. Unreachable exits, pickups and shops
                    // are collected rather than asserted at once, so one failure lists every
                    // blocked goal.
                    Assert.Single(Play.Actors.OfType<Exit>());
                    foreach (Actor goal in Play.Actors.Where(a => a is Exit || a is PickupItem || a is Shop))
                        if (paths.GetPath(goal.Glide.MapPosition, Summoner) == null)
                            blocked.Add(name + " " + goal.GetType().Name + " " + goal.Glide.MapPosition);
                }
                Assert.True(blocked.Count == 0, string.Join("; ", blocked));
            });
        }

        [Theory]
        [InlineData(CollisionTypes.None, true)]
        [InlineData(CollisionTypes.Wall, false)]
        [InlineData(CollisionTypes.Trench, false)]
        [InlineData(CollisionTypes.Mobile, false)]
        [InlineData(CollisionTypes.Solid, false)]
        [InlineData(CollisionTypes.Pit, false)]
        [InlineData(CollisionTypes.Water, false)]
        public void Walking_stops_at_every_blocking_tile(CollisionTypes collision, bool passes)
        {
            GameHost.StartNewGame();
            GameHost.Invoke(() =>
            {
                // A new Floor has no tile anywhere, so every ground tile is set to sheet index 0.
                // The summoner starts at (1, 1), next to the tested collision at (2, 1).
                Floor floor = new Floor("Test", 5, 3);
                for (int x = 0; x < 5; x++)
                    for (int y = 0; y < 3; y++)
                        floor.SetTile(false, new MapGridPosition(x, y), 0);
                floor.PlayerStartPosition = new MapGridPosition(1, 1);
                floor.SetCollision(new MapGridPosition(2, 1), collision);
                Play.SetNextFloor(floor);
                Play.SetNextFloorNow();
            });
            GameHost.Hold(Keys.Right);
            GameHost.Frames(2);
            GameHost.Hold();
            GameHost.Frames(20);
            // One step right reaches X 2 only when the tile at (2, 1) does not block.
            Assert.Equal(passes ? 2 : 1, Summoner.X);
        }
    }
}
