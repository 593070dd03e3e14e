/*
 * Holds the controls that say what a click paints and turns them into a layer editor for the part
 * chosen in the selector panel. Each read of CurrentEditor builds a fresh editor from the controls
 * as they stand then. That editor is wrapped so every click also records its tile in LastPosition,
 * which the main editor shows as the highlight.
 */
using System;
using System.Windows.Forms;
using Renrorio.MapData;

namespace Renrorio.Editor
{
    /// <summary>
    /// The settings of what is painted: a sheet tile, a collision type, a gate group and the kind
    /// of thing; CurrentEditor is the editor for the selected part of the floor.
    /// </summary>
    class LayerEditorPanel : FlowLayoutPanel
    {
        /// <summary>
        /// CreateThing matches on these exact strings, so they must stay in step with its cases;
        /// anything it does not name becomes an exit.
        /// </summary>
        static readonly string[] ThingKinds = { "Trigger", "Spawner", "Gold", "Potion", "Scroll", "Soul orb", "Emblem", "Shop", "Exit" };

        readonly LayerSelectorPanel _selector;
        readonly NumericUpDown _sheetIndex = new NumericUpDown { Maximum = 255 };
        readonly ComboBox _collision = List(Enum.GetValues(typeof(CollisionTypes)));
        readonly ComboBox _group = List(Enum.GetValues(typeof(GateGroups)));
        readonly ComboBox _thing = List(ThingKinds);
        /// <summary>
        /// Only these creature types can be chosen for a spawner.
        /// </summary>
        readonly ComboBox _monster = List(new object[] { CreatureTypes.Rat, CreatureTypes.BossRat, CreatureTypes.ScaryRat, CreatureTypes.Bat,
            CreatureTypes.BossBat, CreatureTypes.ScaryBat, CreatureTypes.Zombie, CreatureTypes.BossZombie, CreatureTypes.ScaryZombie,
            CreatureTypes.Reaper, CreatureTypes.BossReaper, CreatureTypes.ScaryReaper });
        /// <summary>
        /// One number serves several things: the monster count for a spawner, the gold in a bag,
        /// and the value of an emblem.
        /// </summary>
        readonly NumericUpDown _value = new NumericUpDown { Maximum = 9999, Value = 3 };
        readonly TextBox _exitTo = new TextBox();

        public LayerEditorPanel(LayerSelectorPanel selector)
        {
            _selector = selector;
            FlowDirection = FlowDirection.TopDown;
            AutoSize = true;
            Add("Sheet tile", _sheetIndex);
            Add("Collision", _collision);
            Add("Gate group", _group);
            Add("Thing", _thing);
            Add("Monster", _monster);
            Add("Count, gold or hero (1-3)", _value);
            Add("Exit to floor", _exitTo);
            // Every list starts on its first item, but collision starts on Wall instead.
            _collision.SelectedItem = CollisionTypes.Wall;
        }

        static ComboBox List(System.Collections.IEnumerable items)
        {
            ComboBox box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
            foreach (object item in items)
                box.Items.Add(item);
            // Selecting the first item means SelectedItem is never null when the editors cast it.
            box.SelectedIndex = 0;
            return box;
        }

        void Add(string label, System.Windows.Forms.Control control)
        {
            Controls.Add(new Label { Text = label, AutoSize = true });
            Controls.Add(control);
        }

        /// <summary>
        /// The last tile painted or erased.
        /// </summary>
        public MapGridPosition LastPosition { get; private set; }

        public ILayerEditor CurrentEditor
        {
            // A new editor is built on every read, so a change to the controls only applies to
            // editors got after it.
            get { return new RecordingEditor(this, CreateEditor()); }
        }

        ILayerEditor CreateEditor()
        {
            // The sheet tile and gate group are read here, once, and the lambdas below capture
            // them. The gate's collision type, though, is read each time the lambda runs.
            TileIndex tile = Floor.SheetTile((int)_sheetIndex.Value);
            GateGroups group = (GateGroups)_group.SelectedItem;
            switch (_selector.CurrentEditMode)
            {
                case LayerEditModes.Ground:
                    return new TileLayerEditor(false) { SheetIndex = (int)_sheetIndex.Value };
                case LayerEditModes.Sky:
                    return new TileLayerEditor(true) { SheetIndex = (int)_sheetIndex.Value };
                case LayerEditModes.Collision:
                    return new CollisionEditor { Collision = (CollisionTypes)_collision.SelectedItem };
                case LayerEditModes.Decorations:
                    return new ThingEditor(() => new DecorationDefinition { TileIndex = tile, Frames = 1 });
                case LayerEditModes.Gates:
                case LayerEditModes.DisplayedGates:
                    return new ThingEditor(() => new GateDefinition(group, tile) { CollisionType = (CollisionTypes)_collision.SelectedItem });
                case LayerEditModes.PlayerStart:
                    return new PlayerStartEditor();
                default:
                    // Every edit mode not listed above paints the kind of thing chosen in the
                    // Thing list.
                    return new ThingEditor(CreateThing);
            }
        }

        ThingDefinition CreateThing()
        {
            int value = (int)_value.Value;
            switch ((string)_thing.SelectedItem)
            {
                case "Trigger": return new TriggerDefinition((GateGroups)_group.SelectedItem, new TileIndex(15, 15));
                // A spawner made here always has an interval of 120 updates.
                case "Spawner": return new SpawnerDefinition((CreatureTypes)_monster.SelectedItem, value, 120, TileIndex.Empty);
                case "Gold": return new PickupItemDefinition(VisibleItemTypes.BagOfGold, value);
                case "Potion": return new PickupItemDefinition(VisibleItemTypes.Potion, 0);
                case "Scroll": return new PickupItemDefinition(VisibleItemTypes.WizardCool, 0);
                case "Soul orb": return new PickupItemDefinition(VisibleItemTypes.SoulOrb, 0);
                case "Emblem": return new PickupItemDefinition(VisibleItemTypes.SingularityStash, value);
                case "Shop": return new ShopDefinition { TileIndex = new TileIndex(2, 5) };
                default: return new ExitDefinition { TileIndex = new TileIndex(13, 14), ExitToFloorName = _exitTo.Text };
            }
        }

        /// <summary>
        /// Passes the clicks on and keeps the tile.
        /// </summary>
        class RecordingEditor : ILayerEditor
        {
            readonly LayerEditorPanel _panel;
            readonly ILayerEditor _editor;

            public RecordingEditor(LayerEditorPanel panel, ILayerEditor editor)
            {
                _panel = panel;
                _editor = editor;
            }

            public void LeftClick(Floor floor, MapGridPosition position)
            {
                // The tile is recorded before the click is passed on, so it is kept even if the
                // inner editor does nothing with it.
                _panel.LastPosition = position;
                _editor.LeftClick(floor, position);
            }

            public void RightClick(Floor floor, MapGridPosition position)
            {
                _panel.LastPosition = position;
                _editor.RightClick(floor, position);
            }
        }
    }
}
