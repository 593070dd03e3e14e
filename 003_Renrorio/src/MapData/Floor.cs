/*
 * Keeps one floor in memory and converts it to and from XML. FromFile opens a level file and
 * passes the reader to FromXml, which builds the floor from the root element's attributes. It then
 * fills the layers, collision, things and scripts from child sections, taken in the same order
 * WriteXml writes them; Save wraps WriteXml in a file. Tiles are held as sheet indices in
 * width-by-height arrays, and SheetTile turns an index back into a sheet column and row. Tile
 * edits bump LayerChangeToken, while thing and base-layer edits raise events.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Xna.Framework;

namespace Renrorio.MapData
{
    /// <summary>
    /// One floor: its size in tiles, a ground and a sky layer of tiles from its tile sheet, the
    /// collision of every tile, a base background tile, where the player starts, the things on
    /// it and one script per gate group. Floors load from and save to XML; a layer is written as
    /// rows of sheet indices (y * 16 + x, "." for no tile) and the collision as rows of one
    /// character a tile.
    /// </summary>
    public class Floor
    {
        /// <summary>
        /// Folder of the level files under the content folder.
        /// </summary>
        public const string LevelsFolder = "Levels";
        /// <summary>
        /// Sheet indices are row-major over a sheet this many tiles wide: index = y * 16 + x, so
        /// column 3 of row 2 is 35.
        /// </summary>
        const int SheetWidthInTiles = 16;
        /// <summary>
        /// A character's position in this string is the CollisionTypes value it stands for, both
        /// when reading and when writing. WriteXml indexes the string by the value, so every
        /// collision value in use needs a character here, in enum order.
        /// </summary>
        const string CollisionCharacters = ".#=mSo~";

        /// <summary>
        /// Indexed [x, y]; -1 marks a cell with no tile.
        /// </summary>
        readonly int[,] _ground;
        readonly int[,] _sky;
        /// <summary>
        /// Starts at the zero CollisionTypes value for every tile, which is written as the first
        /// character of CollisionCharacters.
        /// </summary>
        readonly CollisionTypes[,] _collision;
        /// <summary>
        /// Kept in insertion order, which is the order WriteXml saves the things in.
        /// </summary>
        readonly List<ThingDefinition> _things = new List<ThingDefinition>();
        /// <summary>
        /// At most one script per gate group; a later SetScript for the same group replaces the
        /// earlier one.
        /// </summary>
        readonly Dictionary<GateGroups, ScriptDefinition> _scripts = new Dictionary<GateGroups, ScriptDefinition>();

        public Floor(string name, int gridWidth, int gridHeight)
        {
            Name = name;
            GridWidth = gridWidth;
            GridHeight = gridHeight;
            // NewLayer sizes its array from GridWidth and GridHeight, so those two must be set
            // before this line.
            _ground = NewLayer();
            _sky = NewLayer();
            _collision = new CollisionTypes[gridWidth, gridHeight];
            // Default sheet for floors made in code; FromXml overwrites it with the file's
            // TileSheet attribute.
            TileSheetName = "MajesticRuins";
            BaseLayerTile = TileIndex.Empty;
        }

        /// <summary>
        /// Makes a width-by-height layer with every cell -1, so an unpainted layer reads as empty
        /// and LayerText writes it as nothing.
        /// </summary>
        int[,] NewLayer()
        {
            int[,] layer = new int[GridWidth, GridHeight];
            for (int x = 0; x < GridWidth; x++)
                for (int y = 0; y < GridHeight; y++)
                    layer[x, y] = -1;
            return layer;
        }

        public string Name { get; private set; }
        public int GridWidth { get; private set; }
        public int GridHeight { get; private set; }

        /// <summary>
        /// The name TileFactory.CurrentTileSheetName knows the floor's sheet by.
        /// </summary>
        public string TileSheetName { get; set; }
        public Songs Song { get; set; }
        public MapGridPosition PlayerStartPosition { get; set; }

        /// <summary>
        /// The tile repeated under the ground layer; TileIndex.Empty for none.
        /// </summary>
        public TileIndex BaseLayerTile { get; private set; }
        public float BaseLayerAutoScrollSpeed { get; private set; }
        public bool BaseLayerScrollLock { get; private set; }

        public event EventHandler ThingsListChanged;
        public event EventHandler BaseLayerChanged;

        /// <summary>
        /// Sets all three base-layer values together and then raises BaseLayerChanged once, so a
        /// listener never sees a half-updated base layer.
        /// </summary>
        public void SetBaseLayer(TileIndex tile, float autoScrollSpeed, bool scrollLock)
        {
            BaseLayerTile = tile;
            BaseLayerAutoScrollSpeed = autoScrollSpeed;
            BaseLayerScrollLock = scrollLock;
            if (BaseLayerChanged != null)
                BaseLayerChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Changes whenever a tile of either layer changes.
        /// </summary>
        public int LayerChangeToken { get; private set; }

        /// <summary>
        /// Array accessors here do no bounds checks, so a position outside 0..GridWidth-1 by
        /// 0..GridHeight-1 throws; check it with this first.
        /// </summary>
        public bool Contains(MapGridPosition position)
        {
            return position.X >= 0 && position.Y >= 0 && position.X < GridWidth && position.Y < GridHeight;
        }

        /// <summary>
        /// The sheet index of a ground or sky tile, -1 for none.
        /// </summary>
        public int GetTile(bool sky, MapGridPosition position)
        {
            // The bool picks the array: true reads the sky layer, false the ground layer.
            return (sky ? _sky : _ground)[position.X, position.Y];
        }

        public void SetTile(bool sky, MapGridPosition position, int sheetIndex)
        {
            (sky ? _sky : _ground)[position.X, position.Y] = sheetIndex;
            // Bumped on every call, even when the same index is written again. Collision changes
            // do not bump it. A reader that stored an earlier value can compare to see whether any
            // tile changed.
            LayerChangeToken++;
        }

        public CollisionTypes GetCollision(MapGridPosition position)
        {
            return _collision[position.X, position.Y];
        }

        public void SetCollision(MapGridPosition position, CollisionTypes collision)
        {
            // Does not change LayerChangeToken and raises no event.
            _collision[position.X, position.Y] = collision;
        }

        public IEnumerable<ThingDefinition> GetThings()
        {
            // Returns the live list rather than a copy, so adding or removing a thing while a
            // caller is enumerating it throws.
            return _things;
        }

        public void AddThing(ThingDefinition thing)
        {
            _things.Add(thing);
            OnThingsListChanged();
        }

        public void RemoveThing(ThingDefinition thing)
        {
            // Raises ThingsListChanged even when the thing was not in the list and nothing was
            // removed.
            _things.Remove(thing);
            OnThingsListChanged();
        }

        void OnThingsListChanged()
        {
            if (ThingsListChanged != null)
                ThingsListChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The script of a gate group, or null when the floor has none.
        /// </summary>
        public ScriptDefinition GetScript(GateGroups group)
        {
            ScriptDefinition script;
            // TryGetValue avoids the KeyNotFoundException the indexer would throw for a group with
            // no script.
            return _scripts.TryGetValue(group, out script) ? script : null;
        }

        public void SetScript(ScriptDefinition script)
        {
            // Keyed by the script's own GateGroup, so the script must not be null.
            _scripts[script.GateGroup] = script;
        }

        /// <summary>
        /// Reads Content/Levels/[name].xml.
        /// </summary>
        public static Floor FromFile(string floorName)
        {
            // Both the stream and the reader are disposed when FromXml returns; FromXml reads the
            // whole floor before that happens.
            using (Stream stream = TitleContainer.OpenStream(Path.Combine("Content", LevelsFolder, floorName + ".xml")))
            using (XmlReader reader = XmlReader.Create(stream))
            {
                return FromXml(reader);
            }
        }

        public static Floor FromXml(XmlReader reader)
        {
            // Skips any XML declaration and leading whitespace so the attributes below are read
            // from the root element.
            reader.MoveToContent();
            // Name, Width and Height are required: int.Parse throws when either size attribute is
            // missing or not a number.
            Floor floor = new Floor(reader["Name"], int.Parse(reader["Width"]), int.Parse(reader["Height"]));
            floor.TileSheetName = reader["TileSheet"];
            // The song name is matched case-insensitively, so "forest" and "Forest" give the same
            // enum value.
            floor.Song = (Songs)Enum.Parse(typeof(Songs), reader["Song"], true);
            floor.PlayerStartPosition = MapGridPosition.FromString(reader["PlayerStart"]);
            // The three base-layer attributes are optional. A missing tile gives TileIndex.Empty,
            // a missing speed gives 0, and a missing lock gives false; this matches WriteXml,
            // which leaves the tile out when it is Empty.
            floor.SetBaseLayer(reader["BaseLayerTile"] != null ? TileIndex.FromString(reader["BaseLayerTile"]) : TileIndex.Empty,
                reader["BaseLayerAutoScrollSpeed"] != null ? float.Parse(reader["BaseLayerAutoScrollSpeed"], CultureInfo.InvariantCulture) : 0f,
                reader["BaseLayerScrollLock"] != null && bool.Parse(reader["BaseLayerScrollLock"]));

            // XmlReader only moves forward, so the sections are looked for in the order WriteXml
            // writes them. A missing section leaves that part as the constructor made it.
            if (reader.SeekToAndReadStartElement("Ground"))
                floor.ReadLayer(floor._ground, reader.ReadContentAsString());
            if (reader.SeekToAndReadStartElement("Sky"))
                floor.ReadLayer(floor._sky, reader.ReadContentAsString());
            if (reader.SeekToAndReadStartElement("Collision"))
                floor.ReadCollision(reader.ReadContentAsString());

            if (reader.SeekToAndReadStartElement("Things"))
            {
                // Reads one thing per child element until the reader reaches a non-element node,
                // which ends the list.
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    floor._things.Add(ThingDefinition.FromXml(reader));
                    reader.SeekToNext();
                }
            }

            if (reader.SeekToAndReadStartElement("Scripts"))
            {
                while (reader.MoveToContent() == XmlNodeType.Element)
                {
                    // Must be taken before FromXml moves the reader. A self-closed script element
                    // has no end tag, so it is stepped past with Read; any other is closed with
                    // ReadEndElement. The loop therefore relies on FromXml leaving the reader at,
                    // or at whitespace before, the script's end tag.
                    bool empty = reader.IsEmptyElement;
                    floor.SetScript(ScriptDefinition.FromXml(reader));
                    if (empty)
                    {
                        reader.Read();
                    }
                    else
                    {
                        reader.MoveToContent();
                        reader.ReadEndElement();
                    }
                }
            }
            return floor;
        }

        /// <summary>
        /// Splits the text into lines and trims each one, which also drops a trailing '\r'. Blank
        /// lines are skipped, and each remaining line is split on runs of whitespace. For example,
        /// " 3 . 17\r" yields ["3", ".", "17"].
        /// </summary>
        IEnumerable<string[]> Rows(string text)
        {
            foreach (string line in text.Split('\n'))
            {
                string row = line.Trim();
                if (row.Length > 0)
                    yield return row.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            }
        }

        /// <summary>
        /// Fills the layer row by row from the top. Cells beyond GridWidth and rows beyond
        /// GridHeight are ignored, and a short row leaves the rest of its cells at -1. A token that
        /// is neither "." nor an integer makes int.Parse throw.
        /// </summary>
        void ReadLayer(int[,] layer, string text)
        {
            int y = 0;
            foreach (string[] cells in Rows(text))
            {
                for (int x = 0; x < cells.Length && x < GridWidth && y < GridHeight; x++)
                    layer[x, y] = cells[x] == "." ? -1 : int.Parse(cells[x]);
                y++;
            }
        }

        /// <summary>
        /// Each trimmed, non-empty line is one row, with one character per tile and no separators.
        /// </summary>
        void ReadCollision(string text)
        {
            int y = 0;
            foreach (string line in text.Split('\n'))
            {
                string row = line.Trim();
                if (row.Length == 0)
                    continue;
                for (int x = 0; x < row.Length && x < GridWidth && y < GridHeight; x++)
                    _collision[x, y] = (CollisionTypes)Math.Max(0, CollisionCharacters.IndexOf(row[x]));
                y++;
            }
        }

        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Floor");
            writer.WriteAttributeString("Name", Name);
            writer.WriteAttributeString("Width", GridWidth.ToString());
            writer.WriteAttributeString("Height", GridHeight.ToString());
            writer.WriteAttributeString("TileSheet", TileSheetName);
            writer.WriteAttributeString("Song", Song.ToString());
            writer.WriteAttributeString("PlayerStart", PlayerStartPosition.ToString());
            // Left out when Empty, so reading the file back yields TileIndex.Empty again.
            if (BaseLayerTile != TileIndex.Empty)
                writer.WriteAttributeString("BaseLayerTile", BaseLayerTile.ToString());
            writer.WriteAttributeString("BaseLayerAutoScrollSpeed", BaseLayerAutoScrollSpeed.ToString(CultureInfo.InvariantCulture));
            // bool.ToString writes "True" or "False", which bool.Parse in FromXml accepts.
            writer.WriteAttributeString("BaseLayerScrollLock", BaseLayerScrollLock.ToString());

            writer.WriteElementString("Ground", LayerText(_ground));
            writer.WriteElementString("Sky", LayerText(_sky));
            // The leading newline puts the first row on its own line. ReadCollision trims lines
            // and skips blank ones, so this and the indentation XmlWriter adds are harmless.
            StringBuilder collision = new StringBuilder("\n");
            for (int y = 0; y < GridHeight; y++)
            {
                for (int x = 0; x < GridWidth; x++)
                    collision.Append(CollisionCharacters[(int)_collision[x, y]]);
                collision.Append('\n');
            }
            writer.WriteElementString("Collision", collision.ToString());

            // Things and Scripts are always written, even when empty; FromXml's loops then simply
            // find no child elements.
            writer.WriteStartElement("Things");
            foreach (ThingDefinition thing in _things)
                thing.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteStartElement("Scripts");
            foreach (ScriptDefinition script in _scripts.Values)
                script.WriteXml(writer);
            writer.WriteEndElement();

            writer.WriteEndElement();
        }

        /// <summary>
        /// Rows of sheet indices, or nothing for a layer with no tiles.
        /// </summary>
        string LayerText(int[,] layer)
        {
            // A layer counts as empty only when every cell is below 0; a width or height of 0 also
            // counts as empty.
            bool empty = true;
            foreach (int tile in layer)
                empty &= tile < 0;
            if (empty)
                return string.Empty;
            // Each row becomes the cells separated by single spaces, ending in a newline. A 3-wide
            // row holding -1, 35 and 0 is written as ". 35 0".
            StringBuilder text = new StringBuilder("\n");
            for (int y = 0; y < GridHeight; y++)
            {
                for (int x = 0; x < GridWidth; x++)
                {
                    if (x > 0)
                        text.Append(' ');
                    text.Append(layer[x, y] < 0 ? "." : layer[x, y].ToString());
                }
                text.Append('\n');
            }
            return text.ToString();
        }

        /// <summary>
        /// Saves the floor as [name].xml in the folder.
        /// </summary>
        public void Save(string folder)
        {
            // Creates the folder and any missing parents, and does nothing when it already exists.
            Directory.CreateDirectory(folder);
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            // The file name comes from Name. Writing to a path with XmlWriter.Create replaces any
            // file already there.
            using (XmlWriter writer = XmlWriter.Create(Path.Combine(folder, Name + ".xml"), settings))
            {
                WriteXml(writer);
            }
        }

        /// <summary>
        /// The sheet tile a layer index stands for.
        /// </summary>
        public static TileIndex SheetTile(int sheetIndex)
        {
            // Example: 35 gives column 35 % 16 = 3 and row 35 / 16 = 2. The no-tile value -1 would
            // give (-1, 0), so check for -1 before calling.
            return new TileIndex(sheetIndex % SheetWidthInTiles, sheetIndex / SheetWidthInTiles);
        }
    }
}
