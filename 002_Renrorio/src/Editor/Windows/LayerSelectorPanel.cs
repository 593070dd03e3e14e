/*
 * Builds the edit-mode list and one check box for each part of the floor that can be shown. The
 * Show properties read those boxes by their captions. Changing the edit mode raises
 * EditModeChanged so listeners can fetch a new editor.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Renrorio.Editor
{
    /// <summary>
    /// Which parts of the floor the editor shows, and which part it edits.
    /// </summary>
    class LayerSelectorPanel : FlowLayoutPanel
    {
        /// <summary>
        /// The boxes are keyed by their captions, and the Show properties look them up by the same
        /// strings, so renaming one means changing both.
        /// </summary>
        readonly Dictionary<string, CheckBox> _switches = new Dictionary<string, CheckBox>();
        readonly ComboBox _editMode = new ComboBox();

        public LayerSelectorPanel()
        {
            FlowDirection = FlowDirection.TopDown;
            AutoSize = true;
            _editMode.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (LayerEditModes mode in Enum.GetValues(typeof(LayerEditModes)))
                _editMode.Items.Add(mode);
            // Starting on the first mode means CurrentEditMode always has an item to cast.
            _editMode.SelectedIndex = 0;
            _editMode.SelectedIndexChanged += (sender, e) => OnEditModeChanged();
            Controls.Add(new Label { Text = "Edit:", AutoSize = true });
            Controls.Add(_editMode);
            foreach (string name in new[] { "Floor", "Sky", "Decorations", "Triggers", "Spawners", "Pickup items", "Gates", "Grid", "Exit, shop and start", "Collision" })
            {
                // Every part starts shown except the grid and collision overlays.
                CheckBox box = new CheckBox { Text = name, Checked = name != "Grid" && name != "Collision", AutoSize = true };
                _switches[name] = box;
                Controls.Add(box);
            }
        }

        public event EventHandler EditModeChanged;

        void OnEditModeChanged()
        {
            if (EditModeChanged != null)
                EditModeChanged(this, EventArgs.Empty);
        }

        public bool ShowFloorBackground { get { return _switches["Floor"].Checked; } }
        public bool ShowSkyLayer { get { return _switches["Sky"].Checked; } }
        public bool ShowDecorations { get { return _switches["Decorations"].Checked; } }
        public bool ShowTriggers { get { return _switches["Triggers"].Checked; } }
        public bool ShowSpawners { get { return _switches["Spawners"].Checked; } }
        public bool ShowPickupItems { get { return _switches["Pickup items"].Checked; } }
        public bool ShowGates { get { return _switches["Gates"].Checked; } }
        public bool ShowGrid { get { return _switches["Grid"].Checked; } }
        public bool ShowSpecialZoneIcons { get { return _switches["Exit, shop and start"].Checked; } }
        public bool ShowCollision { get { return _switches["Collision"].Checked; } }

        public LayerEditModes CurrentEditMode
        {
            get { return (LayerEditModes)_editMode.SelectedItem; }
        }
    }
}
