/*
 * Lays out the editor window: the floor list, the layer selector, the gate-collision switch, the
 * painting panel and a Save button. Choosing a floor in the list is passed to the game through
 * FloorComboBoxIndexChanged. When the game loads a floor it calls SetFloor, which updates the list
 * without raising that event back. Save writes the floor last given to SetFloor.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Renrorio.MapData;

namespace Renrorio.Editor
{
    /// <summary>
    /// The level editor's window beside the game: the floor list, the layer switches, what to
    /// paint, and Save, which writes the floor's XML into the content project's level folder.
    /// </summary>
    class MainEditor : Form
    {
        public static string TilesetsDataPath;

        readonly ComboBox _floors = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 180 };
        readonly CheckBox _gateCollision = new CheckBox { Text = "Gate collision", AutoSize = true };
        Floor _floor;
        bool _settingFloor;

        public MainEditor()
        {
            Text = "Level editor";
            AutoSize = true;
            LayerSelector = new LayerSelectorPanel();
            LayerEditorPanel = new LayerEditorPanel(LayerSelector);

            // The list holds the story floors, then the challenge rooms, then one extra named
            // floor.
            foreach (string name in FloorList.Floors.Concat(FloorList.ChallengeRooms).Concat(new[] { "Debug1" }))
                _floors.Items.Add(name);
            _floors.SelectedIndexChanged += floors_SelectedIndexChanged;

            Button save = new Button { Text = "Save", AutoSize = true };
            save.Click += save_Click;

            FlowLayoutPanel layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Dock = DockStyle.Fill };
            layout.Controls.Add(_floors);
            layout.Controls.Add(LayerSelector);
            layout.Controls.Add(_gateCollision);
            layout.Controls.Add(LayerEditorPanel);
            layout.Controls.Add(save);
            Controls.Add(layout);
        }

        public int FloorScreenWidthInTiles { get; set; }

        public int FloorScreenHeightInTiles { get; set; }

        public event Action<string> FloorComboBoxIndexChanged;

        public LayerSelectorPanel LayerSelector { get; private set; }

        public LayerEditorPanel LayerEditorPanel { get; private set; }

        public bool ShowGateCollision
        {
            get { return _gateCollision.Checked; }
        }

        public MapGridPosition HighlightPosition
        {
            get { return LayerEditorPanel.LastPosition; }
        }

        public void SetFloor(Floor floor)
        {
            _floor = floor;
            // The flag blocks floors_SelectedIndexChanged while the list is set from code. Without
            // it, a floor loaded by the game would be reported back as a new choice and loaded
            // again.
            _settingFloor = true;
            _floors.SelectedItem = floor.Name;
            _settingFloor = false;
        }

        public void HideMe()
        {
            Hide();
        }

        void floors_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_settingFloor && FloorComboBoxIndexChanged != null)
                FloorComboBoxIndexChanged((string)_floors.SelectedItem);
        }

        void save_Click(object sender, EventArgs e)
        {
            // The floor is written under the levels folder of the content editor's save directory.
            _floor.Save(Path.Combine(SoulcasterGame.ContentEditorSaveDirectory, Floor.LevelsFolder));
        }

        /// <summary>
        /// Closing only hides the window, which the editor shows again with the next floor.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            e.Cancel = true;
            Hide();
        }
    }
}
