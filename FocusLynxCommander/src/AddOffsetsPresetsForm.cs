/*
 * Adds one named offset or preset for focuser 1 or 2 to the user settings. The constructor sets
 * the steps range from maxSetting, allowing negative values only for offsets. Add checks the name,
 * appends a "name|steps" entry to the list Entries selects, saves the settings and raises
 * ChangeOccurred before closing. Entries is also used by the remove form, so both forms edit the
 * same collection.
 */
using System;
using System.Collections.Specialized;
using System.Windows.Forms;

namespace FocusLynx_Commander
{
    /// <summary>
    /// Adds a named focus offset (steps to move by) or preset (position to move to) to the
    /// focuser's "name|steps" entries in the settings.
    /// </summary>
    public class AddOffsetsPresetsForm : Form
    {
        private readonly bool isOffset;
        private readonly bool isInstanceOne;
        private readonly TextBox nameBox = new TextBox { Width = 160 };
        private readonly NumericUpDown stepsBox = new NumericUpDown { Width = 160 };

        public event EventHandler ChangeOccurred;

        public AddOffsetsPresetsForm(bool isOffset, bool isInstanceOne, int maxSetting)
        {
            this.isOffset = isOffset;
            this.isInstanceOne = isInstanceOne;
            Text = isOffset ? "Add Focus Offset" : "Add Focus Preset";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // With maxSetting 5000, an offset may be -5000 to 5000 and a preset 0 to 5000.
            stepsBox.Minimum = isOffset ? -maxSetting : 0;
            stepsBox.Maximum = maxSetting;

            var addButton = new Button { Text = "Add" };
            addButton.Click += AddButton_Click;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            AcceptButton = addButton;
            CancelButton = cancelButton;
            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = "Name", AutoSize = true });
            layout.Controls.Add(nameBox);
            layout.Controls.Add(new Label { Text = isOffset ? "Offset (steps)" : "Position (steps)", AutoSize = true });
            layout.Controls.Add(stepsBox);
            layout.Controls.Add(addButton);
            layout.Controls.Add(cancelButton);
            Controls.Add(layout);
        }

        /// <summary>The settings list this form and RemoveOffsetsPresetsForm edit.</summary>
        internal static StringCollection Entries(bool isOffset, bool isInstanceOne)
        {
            var settings = Properties.Settings.Default;
            // Returns the collection held by the settings object, so adding to it changes the
            // setting itself and Save then writes it.
            if (isOffset)
                return isInstanceOne ? settings.F1FocusOffsets : settings.F2FocusOffsets;
            return isInstanceOne ? settings.F1FocusPresets : settings.F2FocusPresets;
        }

        private void AddButton_Click(object sender, EventArgs e)
        {
            // A blank name is refused, and so is '|', because it separates the name from the steps
            // in each entry.
            if (nameBox.Text.Trim() == "" || nameBox.Text.Contains("|"))
            {
                MessageBox.Show("Enter a name that does not contain the character '|'.", "Invalid Name");
                return;
            }
            // The name is trimmed and the value cut to an int: " Red " with 120 is stored as
            // "Red|120". A name already in the list is added again as a second entry.
            Entries(isOffset, isInstanceOne).Add(nameBox.Text.Trim() + "|" + ((int)stepsBox.Value).ToString());
            Properties.Settings.Default.Save();
            // Raised after the save, so handlers read the stored list.
            ChangeOccurred?.Invoke(this, EventArgs.Empty);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
