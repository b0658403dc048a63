/*
 * Shows the stored focus offsets or focus presets, picked by isOffset and isInstanceOne, as a
 * checklist. Remove deletes the checked entries from the collection that
 * AddOffsetsPresetsForm.Entries gives, saves the application settings, raises ChangeOccurred and
 * closes with OK. Cancel or Esc closes with nothing changed.
 */
using System;
using System.Windows.Forms;

namespace FocusLynx_Commander
{
    /// <summary>Removes the chosen focus offsets or presets from the settings.</summary>
    public class RemoveOffsetsPresetsForm : Form
    {
        private readonly bool isOffset;
        private readonly bool isInstanceOne;
        /// <summary>
        /// CheckOnClick lets one click toggle an entry, instead of a first click to select it and a
        /// second to check it.
        /// </summary>
        private readonly CheckedListBox entryList = new CheckedListBox { Width = 240, Height = 160, CheckOnClick = true };

        public event EventHandler ChangeOccurred;

        public RemoveOffsetsPresetsForm(bool isOffset, bool isInstanceOne)
        {
            this.isOffset = isOffset;
            this.isInstanceOne = isInstanceOne;
            Text = isOffset ? "Remove Focus Offsets" : "Remove Focus Presets";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            // The list is filled once here, so entries added elsewhere while the dialog is open do
            // not show.
            foreach (var entry in AddOffsetsPresetsForm.Entries(isOffset, isInstanceOne))
                entryList.Items.Add(entry);

            var removeButton = new Button { Text = "Remove" };
            removeButton.Click += RemoveButton_Click;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            CancelButton = cancelButton;
            var layout = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, AutoSize = true, Padding = new Padding(8) };
            layout.Controls.Add(entryList);
            layout.Controls.Add(removeButton);
            layout.Controls.Add(cancelButton);
            Controls.Add(layout);
        }

        private void RemoveButton_Click(object sender, EventArgs e)
        {
            var entries = AddOffsetsPresetsForm.Entries(isOffset, isInstanceOne);
            foreach (string entry in entryList.CheckedItems)
                entries.Remove(entry);
            // Saving comes before ChangeOccurred, so a handler that reacts to the change finds the
            // removal already stored.
            Properties.Settings.Default.Save();
            ChangeOccurred?.Invoke(this, EventArgs.Empty);
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
