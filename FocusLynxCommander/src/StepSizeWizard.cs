/*
 * Works out a focuser's step size by measurement. Move Out drives the focuser the chosen number of
 * steps outward from where it is, the user enters the travel measured in millimetres, and
 * MicronsPerStep turns the two into microns per step. Save Step Size sends that figure to the
 * device through the driver's SetStepSize action and closes the dialog. Both buttons go through
 * Run, which shows the innermost exception in a message box instead of letting it escape.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using ASCOM.DriverAccess;

namespace FocusLynx_Commander
{
    /// <summary>
    /// Finds the step size: the focuser moves a known number of steps, the user enters the travel
    /// measured, and the microns per step are written to the focuser through the driver.
    /// </summary>
    public class StepSizeWizard : Form
    {
        private readonly Focuser myFocuser;
        /// <summary>
        /// A minimum of 1 keeps the divisor in MicronsPerStep from being zero.
        /// </summary>
        private readonly NumericUpDown stepsBox = new NumericUpDown { Width = 140, Minimum = 1, Maximum = 999999, Value = 1000 };
        private readonly NumericUpDown travelBox = new NumericUpDown { Width = 140, DecimalPlaces = 3, Maximum = 10000 };
        private readonly Label resultLabel = new Label { AutoSize = true };

        public StepSizeWizard(Focuser focuser)
        {
            myFocuser = focuser;
            Text = "Step Size Wizard - " + focuser.Action("GetDeviceNickname", "");
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var moveButton = new Button { Text = "Move Out", AutoSize = true };
            moveButton.Click += (s, e) => Run(MoveOut);
            var saveButton = new Button { Text = "Save Step Size", AutoSize = true };
            // Close runs only if SaveStepSize returns, so a rejected or failed save leaves the
            // dialog open after the message.
            saveButton.Click += (s, e) => Run(() => { SaveStepSize(); Close(); });
            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = "1. Steps to move", AutoSize = true });
            layout.Controls.Add(stepsBox);
            layout.Controls.Add(new Label { Text = "Current step size: " + focuser.StepSize.ToString("0.####") + " microns", AutoSize = true });
            layout.Controls.Add(moveButton);
            layout.Controls.Add(new Label { Text = "2. Travel measured (mm)", AutoSize = true });
            layout.Controls.Add(travelBox);
            layout.Controls.Add(resultLabel);
            layout.Controls.Add(saveButton);
            Controls.Add(layout);
            travelBox.ValueChanged += (s, e) => resultLabel.Text = MicronsPerStep.ToString("0.####") + " microns per step";
        }

        internal double MicronsPerStep
        {
            // Millimetres become microns by the factor 1000: 2.159 mm over 1000 steps gives 2159 /
            // 1000 = 2.159 microns per step.
            get { return (double)travelBox.Value * 1000 / (double)stepsBox.Value; }
        }

        internal void MoveOut()
        {
            myFocuser.Move(myFocuser.Position + (int)stepsBox.Value);
        }

        internal void SaveStepSize()
        {
            if (travelBox.Value <= 0)
                throw new InvalidOperationException("Enter the travel measured after the move.");
            // The invariant culture always uses a point as the decimal separator, so 2.159 is sent
            // as "2.159" even on a machine set to write "2,159".
            myFocuser.Action("SetStepSize", MicronsPerStep.ToString(CultureInfo.InvariantCulture));
        }

        private void Run(Action step)
        {
            try { step(); }
            catch (Exception ex)
            {
                while (ex.InnerException != null) ex = ex.InnerException;
                MessageBox.Show(ex.Message, "Step Size Wizard");
            }
        }
    }
}
