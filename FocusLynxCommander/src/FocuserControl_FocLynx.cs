/*
 * A user control that drives one focuser through an ASCOM Focuser driver object. It connects and
 * disconnects, shows position and temperature in the units chosen in the application settings, and
 * sends relative, absolute, offset, preset, sync or home moves. UpdateStatusFocuser compares Link
 * with FocuserLastConnectedState so the connect light and the enabling of most controls change
 * once per link transition. Offsets and presets are stored in the settings as "name|value"
 * strings; the Load methods rebuild them into radio buttons, and they are reloaded whenever the
 * add or remove forms report a change. The Display flags, followed by a call to SetFormHeight,
 * collapse or restore rows of the main layout table.
 */
using ASCOM;
using ASCOM.DriverAccess;
using Optec;
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace FocusLynx_Commander
{
    public partial class FocuserControl : UserControl
    {
        #region Data Members
        /// <summary>
        /// Each flag chooses whether SetFormHeight keeps or collapses its rows of mainLayoutTable:
        /// position/temperature row 1, relative adjust row 2, temperature compensation row 3,
        /// sync/home row 4, absolute adjust rows 5-6, offsets rows 7-8 and presets rows 9-10.
        /// Changing a flag has no visible effect until SetFormHeight runs again.
        /// </summary>
        internal bool DisplayPositionAndTemperature { get; set; } = true;
        internal bool DisplayRelativeFocusAdjust { get; set; } = true;
        internal bool DisplayTemperatureCompensation { get; set; } = true;
        internal bool DisplaySyncHomeBtn { get; set; } = true;
        internal bool DisplayAbsoluteFocusAdjust { get; set; } = true;
        internal bool DisplayRelativeFocusOffsets { get; set; } = true;
        internal bool DisplayAbsoluteFocusPresets { get; set; } = true;
        /// <summary>
        /// Selects which settings lists back the offset and preset panels: 1 uses the F1 lists and
        /// any other value uses the F2 lists. It is readonly, so only a constructor sets it; the
        /// parameterless constructor keeps 1.
        /// </summary>
        private readonly int InstanceNumber = 1;
        /// <summary>
        /// The link state the controls were last updated for. UpdateStatusFocuser compares it with
        /// myFocuser.Link and rebuilds the enabled states, the connect light and the readouts only
        /// when the two differ.
        /// </summary>
        private bool FocuserLastConnectedState = false;
        /// <summary>
        /// Row percentages of mainLayoutTable as built by the designer, captured once in
        /// Initialize. SetFormHeight restores shown rows from here rather than from the current
        /// styles, so repeated hide and show calls do not compound its rescaling.
        /// </summary>
        private float[] RowOriginalHeights;
        /// <summary>
        /// The driver object every handler talks to. It stays null after the parameterless
        /// constructor, so the handlers that use it only work on an instance built with a focuser.
        /// </summary>
        internal Focuser myFocuser { get; private set; }
        #endregion
        #region Instance Handling
        //Default creator for Visual Studio
        public FocuserControl()
        {
            // Builds the controls and loads the logo but sets no focuser, for use by the designer.
            Initialize();
        }
        public FocuserControl(Focuser focuser, int instanceNumber)
        {
            // The controls must exist before the steps below, because SetFormHeight and the Load
            // methods work on the layout table and its panels.
            Initialize();

            myFocuser = focuser;
            InstanceNumber = instanceNumber;
            try
            {
                SetFormHeight();
                // Storing the opposite of the current link guarantees that the first
                // UpdateStatusFocuser call sees a change and sets every control. If the focuser is
                // linked now this stores false, so the connected branch enables everything; if
                // not, it stores true, so the disconnected branch disables everything and blanks
                // the readouts.
                FocuserLastConnectedState = !myFocuser.Link;

            }
            catch (Exception exc)
            {
               // Any failure here, including reading Link from the driver, is treated as fatal: it
               // is logged, shown in a dialog, and the application is asked to exit.
               EventLogger.LogMessage("An error occurred while creating instances of Focuser Hub ASCOM Driver. "+exc.Message, TraceLevel.Error);
                CustomErrorBox ceb = new CustomErrorBox("An error occurred while creating the initial instances of the FocusLynx ASCOM Driver. The program cannot continue. Please contact technical support.", exc.Message); ;
                ceb.ShowDialog();
                Application.Exit();
            }

            // Filled only after InstanceNumber is set, because InstanceNumber picks which settings
            // lists are read.
            LoadFocusOffsets_F1();
            LoadFocusPresets_F1();
        }
        private void Initialize()
        {
            InitializeComponent();
            // A saved size is reused only when both dimensions are nonzero. Otherwise the current
            // designer size is written to the settings so that the next start has one.
            if (Properties.Settings.Default.FormHeight != 0 && Properties.Settings.Default.FormWidth != 0)
            {
                Size = new System.Drawing.Size(Properties.Settings.Default.FormWidth, Properties.Settings.Default.FormHeight);
            }
            else
            {
                Properties.Settings.Default.FormHeight = Height;
                Properties.Settings.Default.FormWidth = Width;
                Properties.Settings.Default.Save();
            }

            // IndexOf finds each style's own position, so RowOriginalHeights[i] matches
            // RowStyles[i] for all eleven rows.
            RowOriginalHeights = new float[mainLayoutTable.RowStyles.Count];
            foreach (RowStyle rs in mainLayoutTable.RowStyles)
            {
                RowOriginalHeights[mainLayoutTable.RowStyles.IndexOf(rs)] = rs.Height;
            }

            // Sets the increment field to 100, the same value the designer uses.
            FocuserStepSize.Position = 100;

            try
            {
                // Looked up in the program folder, whatever the working directory.
                string logo = System.IO.Path.Combine(Application.StartupPath, "StarlightLogo.png");
                // An image file beside the executable takes priority; without it the built-in logo
                // resource is shown. DoEvents lets the picture paint before construction
                // continues.
                if (System.IO.File.Exists(logo))
                {
                    pictureBoxLogo.ImageLocation = logo;
                    pictureBoxLogo.Dock = DockStyle.Fill;
                    pictureBoxLogo.Refresh();
                    Application.DoEvents();
                }
                else
                {
                    pictureBoxLogo.Image = Properties.Resources.Optec_Logo_medium_png;
                    pictureBoxLogo.Dock = DockStyle.Fill;
                    pictureBoxLogo.Refresh();
                    Application.DoEvents();

                }
                pictureBoxLogo.Visible = true;
            }
            catch (Exception exc)
            {
                // If loading the file throws, the control falls back to the built-in logo and logs
                // the error rather than failing construction.
                pictureBoxLogo.Image = Properties.Resources.Optec_Logo_medium_png;
                pictureBoxLogo.Dock = DockStyle.Fill;
                EventLogger.LogMessage(exc);
            }
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// Raised from the foc1Connected setter once a link is up. It carries the device type and
        /// firmware version read from the driver.
        /// </summary>
        internal event FocuserConnected FocuserConnectedEvent;
        internal void RaiseFocuserConnectedEvent(FocuserFirmwareVersion ffv)
        {
            FocuserConnectedEvent?.Invoke(this, ffv);
        }

        public void CloseControl()
        {
            // Errors while dropping the connection are swallowed so that the settings are still
            // saved.
            try { myFocuser.Connected = false; } catch { }   //This will close the focuser
            Properties.Settings.Default.Save();
        }
        #endregion
        #region Offset/Presets

        /// <summary>
        /// Chooses the settings list by InstanceNumber; both variants fill the same
        /// F1FocusOffsetPanel.
        /// </summary>
        private void LoadFocusOffsets_F1()
        {
            if (InstanceNumber == 1)
                LoadFocusOffsets_I1();
            else
                LoadFocusOffsets_I2();
        }
        /// <summary>
        /// Rebuilds the offset radio buttons from F1FocusOffsets. Each entry has the form
        /// 'name|value': 'Near|150' becomes a button labelled 'Near : 150' whose Tag is '150'.
        /// Buttons sit at x 10 and at y equal to 20 times their index among the kept entries, so
        /// the third kept entry is at y 40. Existing buttons are cleared first, so calling this
        /// again after an edit leaves no duplicates.
        /// </summary>
        private void LoadFocusOffsets_I1()
        {
            try
            {
                int count = 0;
                int yPosition = 20;
                int O_Y_Position = 00;
                int X_Position = 10;
                F1FocusOffsetPanel.Controls.Clear();

                Application.DoEvents();
                for (int I = Properties.Settings.Default.F1FocusOffsets.Count, x = 0; x < I; x++)
                {
                    //Check to see if there is only one '|' character in the collection string. If there are more, the string is corrupt and will cause an error.
                    //Just remove the offending string in this case.
                    string FocuserOffset = Properties.Settings.Default.F1FocusOffsets[x];
                    // An entry with no '|' or with two or more, such as 'Near' or 'a|b|c', is
                    // deleted from the settings and saved at once, and no button is made for it.
                    if (FocuserOffset.Count(p => p.ToString() == "|") != 1)
                    {
                        Properties.Settings.Default.F1FocusOffsets.RemoveAt(x);
                        Properties.Settings.Default.Save();
                        x--;
                        I--;
                        continue;
                    }

                    RadioButton RB = new RadioButton();
                    RB.Text = FocuserOffset.Split('|')[0] + " : " + FocuserOffset.Split('|')[1];
                    RB.Location = new System.Drawing.Point(X_Position, O_Y_Position + yPosition * count);
                    RB.Tag = FocuserOffset.Split('|')[1];
                    // All offset buttons share one panel, so checking one unchecks the others. The
                    // handler relies on those uncheck events to learn the previous offset.
                    RB.CheckedChanged += new EventHandler(focusOffset1_CheckChanged);
                    F1FocusOffsetPanel.Controls.Add(RB);
                    count++;
                }
            }
            catch (Exception exc)
            {
                LogAndDisplayException("Focuser 1 Offset Load Error", exc);
            }
        }
        /// <summary>
        /// Same as LoadFocusOffsets_I1, but it reads and cleans F2FocusOffsets while still filling
        /// F1FocusOffsetPanel.
        /// </summary>
        private void LoadFocusOffsets_I2()
        {
            try
            {
                int count = 0;
                int yPosition = 20;
                int O_Y_Position = 00;
                int X_Position = 10;
                F1FocusOffsetPanel.Controls.Clear();

                Application.DoEvents();
                for (int I = Properties.Settings.Default.F2FocusOffsets.Count, x = 0; x < I; x++)
                {
                    //Check to see if there is only one '|' character in the collection string. If there are more, the string is corrupt and will cause an error.
                    //Just remove the offending string in this case.
                    string FocuserOffset = Properties.Settings.Default.F2FocusOffsets[x];
                    if (FocuserOffset.Count(p => p.ToString() == "|") != 1)
                    {
                        Properties.Settings.Default.F2FocusOffsets.RemoveAt(x);
                        Properties.Settings.Default.Save();
                        x--;
                        I--;
                        continue;
                    }

                    RadioButton RB = new RadioButton();
                    RB.Text = FocuserOffset.Split('|')[0] + " : " + FocuserOffset.Split('|')[1];
                    RB.Location = new System.Drawing.Point(X_Position, O_Y_Position + yPosition * count);
                    RB.Tag = FocuserOffset.Split('|')[1];
                    RB.CheckedChanged += new EventHandler(focusOffset1_CheckChanged);
                    F1FocusOffsetPanel.Controls.Add(RB);
                    count++;
                }
            }
            catch (Exception exc)
            {
                LogAndDisplayException("Focuser 1 Offset Load Error", exc);
            }
        }

        /// <summary>
        /// Chooses the presets list by InstanceNumber; both variants fill F1AbsolutePresetPanel.
        /// </summary>
        private void LoadFocusPresets_F1()
        {
            if(InstanceNumber == 1)
                LoadFocusPresets_I1();
            else
                LoadFocusPresets_I2();
        }
        /// <summary>
        /// Rebuilds the preset radio buttons from F1FocusPresets, using the same 'name|value'
        /// format and layout as the offsets. Here the Tag holds the absolute step to move to.
        /// </summary>
        private void LoadFocusPresets_I1()
        {
            try
            {
                int count = 0;
                int yPosition = 20;
                int O_Y_Position = 00;
                int X_Position = 10;
                F1AbsolutePresetPanel.Controls.Clear();

                Application.DoEvents();
                // The loop bound re-reads Count on each pass, so after a removal only x needs to
                // step back to revisit the entry that moved into its slot.
                for (int x = 0; x < Properties.Settings.Default.F1FocusPresets.Count; x++)
                {
                    //Check to see if there is only one '|' character in the collection string. If there are more, the string is corrupt and will cause an error.
                    //Just remove the offending string in this case.
                    string FocuserPreset = Properties.Settings.Default.F1FocusPresets[x];
                    if (FocuserPreset.Count(p => p.ToString() == "|") != 1)
                    {
                        Properties.Settings.Default.F1FocusPresets.RemoveAt(x);
                        Properties.Settings.Default.Save();
                        x--;
                        continue;
                    }

                    RadioButton RB = new RadioButton();
                    RB.Text = FocuserPreset.Split('|')[0] + " : " + FocuserPreset.Split('|')[1];
                    RB.Location = new System.Drawing.Point(X_Position, O_Y_Position + yPosition * count);
                    RB.Tag = FocuserPreset.Split('|')[1];
                    // Presets use their own handler, which moves to the stored position rather
                    // than by a difference.
                    RB.CheckedChanged += new EventHandler(focusPreset1_CheckChanged);
                    F1AbsolutePresetPanel.Controls.Add(RB);
                    count++;
                }
            }
            catch (Exception exc)
            {
                LogAndDisplayException("Focuser 1 Preset Load Error", exc);
            }
        }
        /// <summary>
        /// Same as LoadFocusPresets_I1, but it reads and cleans F2FocusPresets.
        /// </summary>
        private void LoadFocusPresets_I2()
        {
            try
            {
                int count = 0;
                int yPosition = 20;
                int O_Y_Position = 00;
                int X_Position = 10;
                F1AbsolutePresetPanel.Controls.Clear();

                Application.DoEvents();
                for (int x = 0; x < Properties.Settings.Default.F2FocusPresets.Count; x++)
                {
                    //Check to see if there is only one '|' character in the collection string. If there are more, the string is corrupt and will cause an error.
                    //Just remove the offending string in this case.
                    string FocuserPreset = Properties.Settings.Default.F2FocusPresets[x];
                    if (FocuserPreset.Count(p => p.ToString() == "|") != 1)
                    {
                        Properties.Settings.Default.F2FocusPresets.RemoveAt(x);
                        Properties.Settings.Default.Save();
                        x--;
                        continue;
                    }

                    RadioButton RB = new RadioButton();
                    RB.Text = FocuserPreset.Split('|')[0] + " : " + FocuserPreset.Split('|')[1];
                    RB.Location = new System.Drawing.Point(X_Position, O_Y_Position + yPosition * count);
                    RB.Tag = FocuserPreset.Split('|')[1];
                    RB.CheckedChanged += new EventHandler(focusPreset1_CheckChanged);
                    F1AbsolutePresetPanel.Controls.Add(RB);
                    count++;
                }
            }
            catch (Exception exc)
            {
                LogAndDisplayException("Focuser 1 Preset Load Error", exc);
            }
        }
  
        /// <summary>
        /// The Tag value of the offset button most recently unchecked. It stays 0 until one has
        /// been unchecked, so the first offset chosen is applied in full.
        /// </summary>
        private int lastFocusOffsetF1 = 0;
        /// <summary>
        /// Moves the focuser by the change between the newly checked offset and the previous one,
        /// so the offsets act as positions relative to a common base. Suppose offsets are 50 and
        /// 120 and the focuser is at 1000. Switching from 50 to 120 gives a difference of 70 and a
        /// target of 1070, provided the old button's uncheck ran first and stored 50.
        /// </summary>
        private void focusOffset1_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton RB = sender as RadioButton;
                if (RB.Checked == false) //Record the offset so that we can calculate the difference between them.
                    lastFocusOffsetF1 = int.Parse(RB.Tag.ToString());
                else
                {
                    int x = int.Parse(RB.Tag.ToString());
                    int difference = (-lastFocusOffsetF1) + x;


                    x = myFocuser.Position + difference;    //get the relative change

                    // The computed target, not the difference, is checked against 0..MaxStep. A
                    // target outside that range shows a message and sends no move.
                    if (x < 0 || x > myFocuser.MaxStep)
                    {
                        MessageBox.Show("Target is outside the range of the focuser", "Position Request Out Of Bounds");
                        return;
                    }
                    else
                        myFocuser.Move(x);
                }
            }
            catch (Exception exc)
            {
                // Errors whose message contains 'Device type error' get a specific explanation;
                // all other errors go to the log and the error box.
                if (exc.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Move By Offset Failure", exc);
            }

        }//end checkchanged
        /// <summary>
        /// Moves to the absolute step in the checked preset's Tag after checking it lies within
        /// 0..MaxStep. The uncheck event also reaches this handler, but it only parses the Tag.
        /// </summary>
        private void focusPreset1_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton RB = sender as RadioButton;
                int presetPosition = int.Parse(RB.Tag.ToString());
                if (RB.Checked == true)
                {
                    if (presetPosition < 0 || presetPosition > myFocuser.MaxStep)
                    {
                        MessageBox.Show("The requested position is outside the range of this focuser.", "Cannot Complete Move");
                        return;
                    }
                    myFocuser.Move(presetPosition);


                    // Messages are pumped for 1.5 seconds so the display can update. The button is
                    // then unchecked so the same preset can be clicked again; that uncheck
                    // re-enters this handler with Checked false and does nothing more.
                    DateTime startTime = DateTime.Now;
                    while (DateTime.Now.Subtract(startTime).TotalSeconds < 1.5)
                    {
                        Application.DoEvents();
                        Thread.Sleep(1);
                    }
                    RB.Checked = false;
                }
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Move To Preset Failure", exc);
            }
        }
        #endregion
        #region Display/GUI

        /// <summary>
        /// Refreshes the display from the driver. While linked, it updates the readouts, nickname
        /// and Halt state on every call. The enabling of controls, the Sync/Home choice and the
        /// connect light change only when Link differs from FocuserLastConnectedState. Errors are
        /// logged rather than shown, so a failed refresh raises no dialogs.
        /// </summary>
        public void UpdateStatusFocuser()
        {
            try
            {
                if (myFocuser != null)
                {
                    if (myFocuser.Link)
                    {
                        UpdateFocuserPositionAndTemp();
                        f1NicknameLBL.Text = myFocuser.Action("GetDeviceNickname", "");

                        // Halt is clickable only while the driver reports that the focuser is
                        // moving.
                        if (myFocuser.IsMoving)
                        {
                            buttonHalt.Enabled = true;
                        }
                        else
                        {
                            buttonHalt.Enabled = false;
                        }

                        //Update the temp comp radio buttons to show the correct state
                        try
                        {
                            // Both radio buttons have AutoCheck off, so this code, not a click,
                            // decides which one appears checked. On is shown only when
                            // compensation is both available and enabled; a read error leaves the
                            // buttons as they were.
                            if (myFocuser.TempCompAvailable == true && myFocuser.TempComp == true)
                            {
                                F1TempModeON_RB.Checked = true;
                                F1TempModeOFF_RB.Checked = false;
                            }
                            else
                            {
                                F1TempModeOFF_RB.Checked = true;
                                F1TempModeON_RB.Checked = false;
                            }
                        }
                        catch { }



                        // Sets the unit text under the sync field on every pass. For devices that
                        // use Home, the label is hidden during the connect transition below.
                        SyncUnitsF1_LBL.Text = (Properties.Settings.Default.PosDisplayUnits);
                        if (FocuserLastConnectedState == false)
                        {
                            // A device type whose first character is 'O' gets a Home button, with
                            // the sync field and its label hidden. Any other type gets a Sync
                            // button with the field shown.
                            if (myFocuser.Action("GetDeviceType", "")[0] == 'O')
                            {
                                SyncHomeF1_BTN.Text = "Home";
                                FocuserSync.Enabled = false;
                                SyncUnitsF1_LBL.Text = string.Empty;
                                FocuserSync.Visible = false;
                                SyncUnitsF1_LBL.Visible = false;
                            }
                            else
                            {
                                SyncHomeF1_BTN.Text = "Sync";
                                FocuserSync.Enabled = true;
                                FocuserSync.Visible = true;
                                SyncUnitsF1_LBL.Visible = true;
                            }

                            FocuserLastConnectedState = true;

                            //Update Focuser Components
                            pictureBoxConnect.Image = Properties.Resources.RedLight;
                            // These run once per connect transition and enable the controls that
                            // the designer or the last disconnect left disabled.
                            labelFocuserPosDRO.Enabled = true;
                            labelFocuserTempDRO.Enabled = true;
                            buttonFocuserMoveIn.Enabled = true;
                            buttonMoveFocuserOut.Enabled = true;
                            FocuserStepSize.Enabled = true;
                            F1TempModeON_RB.Enabled = true;
                            F1TempModeOFF_RB.Enabled = true;
                            F1AbsoluteMovePanel.Enabled = true;
                            F1FocusOffsetPanel.Enabled = true;
                            F1AbsolutePresetPanel.Enabled = true;
                            SyncHomeF1_BTN.Enabled = true;
                            FocuserSync.Enabled = true;
                        }
                    }
                    else
                    {
                        // Runs once each time the link drops. It disables the controls, shows the
                        // grey light, and replaces the readouts with dashes so no stale position
                        // remains.
                        if (FocuserLastConnectedState == true)  //if its now false but it was last true, update the controls
                        {
                            buttonHalt.Enabled = false;
                            f1NicknameLBL.Text = "";
                            buttonHalt.Enabled = false;

                            FocuserLastConnectedState = false;

                            //Update Focuser Components
                            pictureBoxConnect.Image = Properties.Resources.GreyLight;
                            labelFocuserPosDRO.Enabled = false;
                            labelFocuserTempDRO.Enabled = false;
                            buttonFocuserMoveIn.Enabled = false;
                            buttonMoveFocuserOut.Enabled = false;
                            FocuserStepSize.Enabled = false;
                            F1TempModeON_RB.Enabled = false;
                            F1TempModeOFF_RB.Enabled = false;
                            F1AbsoluteMovePanel.Enabled = false;
                            F1FocusOffsetPanel.Enabled = false;
                            F1AbsolutePresetPanel.Enabled = false;
                            SyncHomeF1_BTN.Enabled = false;
                            FocuserSync.Enabled = false;
                            SyncUnitsF1_LBL.Text = string.Empty;

                            labelFocuserPosDRO.Text = "-----";
                            labelFocuserTempDRO.Text = "-----";
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                EventLogger.LogMessage("Error received while updating device status. " + exc.ToString() + " " + exc.Message, TraceLevel.Error);
            }
        }
        /// <summary>
        /// Writes the position readout in priority order. Devices whose type starts with 'O' show
        /// 'Homing' or 'NotHomed'; otherwise 'NoDevice' appears when DeviceTypeSet is false;
        /// otherwise the position is shown in the chosen units. An unrecognized PosDisplayUnits
        /// value leaves the readout unchanged. Temperature is handled in its own try, so a
        /// temperature failure cannot block the position.
        /// </summary>
        private void UpdateFocuserPositionAndTemp()
        {
            try
            {

            //Display the position
            if (Convert.ToBoolean(myFocuser.Action("GetIsHoming", "")) && myFocuser.Action("GetDeviceType", "")[0] == 'O')
            {
                labelFocuserPosDRO.Text = "Homing";
            }
            else if (!Convert.ToBoolean(myFocuser.Action("GetIsHomed", "")) && myFocuser.Action("GetDeviceType", "")[0] == 'O')
            {
                labelFocuserPosDRO.Text = "NotHomed";
            }
            else if(!DeviceTypeSet())
            {
                labelFocuserPosDRO.Text = "NoDevice";
            }
            else if (Properties.Settings.Default.PosDisplayUnits == "Steps")
            {
                labelPosition.Text = "Position(Steps)";
                labelStepSize.Text = "Increment(st)";
                // Steps are zero-padded to six digits, so 1234 shows as 001234.
                labelFocuserPosDRO.Text = myFocuser.Position.ToString("000000");
            }
            else if (Properties.Settings.Default.PosDisplayUnits == "Microns")
            {
                labelPosition.Text = "Position(Microns)";
                labelStepSize.Text = "Increment(um)";
                // Microns are the position times StepSize: 1000 steps at 2.5 gives 2500, shown as
                // 0002500.
                double x = myFocuser.Position * myFocuser.StepSize;
                labelFocuserPosDRO.Text = x.ToString("0000000");
            }
            else if (Properties.Settings.Default.PosDisplayUnits == "mm")
            {
                labelPosition.Text = "Position(mm)";
                labelStepSize.Text = "Increment(mm)";
                // Millimetres divide that product by 1000: 1000 steps at 2.5 gives 2.5, shown as
                // 00002.5.
                double x = (myFocuser.Position * myFocuser.StepSize) / 1000;
                labelFocuserPosDRO.Text = x.ToString("00000.0");
            }

            try
            {
                if (myFocuser.TempCompAvailable)
                {
                    // Any value other than F or K falls through default to the Celsius case.
                    switch (Properties.Settings.Default.TempDisplayUnits)
                    {
                        case "C":
                        default:
                            labelTemperature.Text = "Temperature(°C)";
                            labelFocuserTempDRO.Text = (myFocuser.Temperature).ToString("000.0");
                            break;
                        case "F":
                            labelTemperature.Text = "Temperature(°F)";
                            // For example, 20 °C gives 20*9/5+32 = 68, shown as 068.0.
                            double tempF = (myFocuser.Temperature * 9.0 / 5.0) + 32.0;
                            labelFocuserTempDRO.Text = tempF.ToString("000.0");
                            break;
                        case "K":
                            labelTemperature.Text = "Temperature(K)";
                            // Kelvin uses an offset of 273.15. 20 °C shows as 293.2.
                            double tempK = (myFocuser.Temperature) + 273.15;
                            labelFocuserTempDRO.Text = tempK.ToString("000.0");
                            break;
                    }
                }
                else
                {
                    // Without compensation available, the readout shows KeyPad or dashes depending
                    // on the driver's answer.
                    if (Convert.ToBoolean(myFocuser.Action("IsKeyPadConnected", "")))
                        labelFocuserTempDRO.Text = "KeyPad";
                    else
                        labelFocuserTempDRO.Text = "-----";
                }
            }
            catch
            {
                labelFocuserTempDRO.Text = "-----";
            }
                Application.DoEvents();
            }
            catch (Exception exc)
            {
                EventLogger.LogMessage(exc); ;
            }
        }

        /// <summary>
        /// Collapses hidden sections to 0 percent and restores shown ones from RowOriginalHeights.
        /// It then rescales the nonzero rows so they again add up to 100. The designer rows sum to
        /// about 100; hiding the presets (rows 9 and 10, at 4.03 and 11.53) leaves about 84.44, so
        /// row 1 grows from 23.79 to about 28.18. Row 0 is always kept.
        /// </summary>
        internal void SetFormHeight()
        {
            Hide(); //Hide the form while it changes so it will be bit smoother animation

            mainLayoutTable.RowStyles[0].Height = RowOriginalHeights[0];

            if (DisplayPositionAndTemperature)
                mainLayoutTable.RowStyles[1].Height = RowOriginalHeights[1];
            else
                mainLayoutTable.RowStyles[1].Height = 0;

            if (DisplayRelativeFocusAdjust)
                mainLayoutTable.RowStyles[2].Height = RowOriginalHeights[2];
            else
                mainLayoutTable.RowStyles[2].Height = 0;

            if (DisplayTemperatureCompensation)
                mainLayoutTable.RowStyles[3].Height = RowOriginalHeights[3];
            else
                mainLayoutTable.RowStyles[3].Height = 0;

            if (DisplaySyncHomeBtn)
                mainLayoutTable.RowStyles[4].Height = RowOriginalHeights[4];
            else
                mainLayoutTable.RowStyles[4].Height = 0;

            if (DisplayAbsoluteFocusAdjust)
            {
                mainLayoutTable.RowStyles[5].Height = RowOriginalHeights[5];
                mainLayoutTable.RowStyles[6].Height = RowOriginalHeights[6];
            }
            else
            {
                mainLayoutTable.RowStyles[5].Height = 0;
                mainLayoutTable.RowStyles[6].Height = 0;
            }

            if (DisplayRelativeFocusOffsets)
            {
                mainLayoutTable.RowStyles[7].Height = RowOriginalHeights[7];
                mainLayoutTable.RowStyles[8].Height = RowOriginalHeights[8];
                F1FocusOffsetPanel.Visible = true;
            }
            else
            {
                mainLayoutTable.RowStyles[7].Height = 0;
                mainLayoutTable.RowStyles[8].Height = 0;
                F1FocusOffsetPanel.Visible = false;
            }

            if (DisplayAbsoluteFocusPresets)
            {
                mainLayoutTable.RowStyles[9].Height = RowOriginalHeights[9];
                mainLayoutTable.RowStyles[10].Height = RowOriginalHeights[10];
                F1AbsolutePresetPanel.Visible = true;
            }
            else
            {
                mainLayoutTable.RowStyles[9].Height = 0;
                mainLayoutTable.RowStyles[10].Height = 0;
                F1AbsolutePresetPanel.Visible = false;
            }



            float totalHeight = 0;
            foreach (RowStyle rs in mainLayoutTable.RowStyles) //Get the new total height of the table
                totalHeight += rs.Height;

            // When every row is zero there is nothing to scale by, and returning here avoids
            // dividing by zero.
            if (totalHeight == 0)
                return;

            //Divide every row by the total to normalize the percentage
            foreach (RowStyle rs in mainLayoutTable.RowStyles)
            {
                // Zero rows are skipped so that hidden sections stay collapsed.
                if (rs.Height != 0)
                    rs.Height = 100 * (rs.Height / totalHeight);
            }

            Properties.Settings.Default.Save();
            Show();
        }

        /// <summary>
        /// Clicking the connect light toggles the link through foc1Connected. After a link comes
        /// up, the sync and go-to fields both start at half of MaxStep; 65535 gives 32767 by
        /// integer division. Unit updates sit in a separate try whose errors are ignored, so a
        /// failure there is not reported as a connection error.
        /// </summary>
        private void PowerLight1_Click(object sender, EventArgs e)
        {
            try
            {
                // Restored in finally, even when connecting throws.
                Cursor = Cursors.WaitCursor;
                foc1Connected = !foc1Connected;

                if (myFocuser.Link)
                {
                    FocuserSync.Position = Convert.ToInt32(myFocuser.MaxStep / 2);
                    FocuserGoTo.Position = Convert.ToInt32(myFocuser.MaxStep / 2);
                }
            }
            catch (Exception exc)
            {
                LogAndDisplayException("Connection Error", exc);
            }
            finally
            {
                Cursor = Cursors.Default;
            }

            try
            {
                if (myFocuser.Link)
                {
                    FocuserSync.UpdateUnits(myFocuser.StepSize);
                    FocuserGoTo.UpdateUnits(myFocuser.StepSize);
                    FocuserStepSize.UpdateUnits(myFocuser.StepSize);
                }
            }
            catch { }
        }

        /// <summary>
        /// Reading returns the driver's Link. Writing sets Link and turns failures into messages or
        /// exceptions for the caller.
        /// </summary>
        private bool foc1Connected
        {
            get
            {
                return myFocuser.Link;
            }
            set
            {
                try
                {
                    myFocuser.Link = value;
                }
                catch (Exception exc)
                {
                    // The branches pick the message to show by the inner exception's type name or
                    // text; an exception with no inner one is read itself.
                    Exception inner = exc.InnerException ?? exc;
                    // Access-denied errors, 'Unable to connect' errors and ApplicationException
                    // errors are shown in a dialog and swallowed. Any other failure becomes a
                    // TimeoutException for the caller to report when connecting, and is only
                    // logged when disconnecting.
                    if (inner.ToString().Contains("UnauthorizedAccessException") || inner.Message.Contains("Unable to connect")) //no device found
                        MessageBox.Show(inner.Message, "Connection Attempt Failed");
                    else if (inner.ToString().Contains("ApplicationException")) //invalid port
                        MessageBox.Show(inner.Message, "Connection Attempt Failed");
                    else
                    {
                        if (value == true)
                            throw new TimeoutException("Communication with the device has been broken. The device has exceeded the maximum number of allowed consecutive timeouts. Please check your cables to ensure a good clean connection. If the problem persists, please contact technical support.");
                        else
                            EventLogger.LogMessage(exc);
                    }
                }
                finally
                {
                    // After every set, a live link raises FocuserConnectedEvent. The firmware
                    // string gets '.0' appended before parsing, so '2.1' becomes version 2.1.0.
                    // Failures here are logged and do not change the outcome of the set.
                    try { if (myFocuser.Link) RaiseFocuserConnectedEvent(new FocuserFirmwareVersion(myFocuser.Action("GetDeviceType", string.Empty), new Version(myFocuser.Action("GetFirmwareVersion", "") + ".0"))); } catch (Exception exc) { EventLogger.LogMessage(exc); }
                }
            }
        }

        /// <summary>
        /// The readouts keep red text on black either way; only the logo switches between the red
        /// and the normal resource.
        /// </summary>
        internal void SetNightMode(bool on)
        {
            labelFocuserPosDRO.BackColor = System.Drawing.Color.Black;
            labelFocuserPosDRO.ForeColor = System.Drawing.Color.Red;

            labelFocuserTempDRO.BackColor = System.Drawing.Color.Black;
            labelFocuserTempDRO.ForeColor = System.Drawing.Color.Red;
            if (on)
            {
                pictureBoxLogo.Image = Properties.Resources.Optec_Logo_medium_png___Red;
                pictureBoxLogo.Dock = DockStyle.Fill;
                pictureBoxLogo.Refresh();
            }
            else
            {
                pictureBoxLogo.Image = Properties.Resources.Optec_Logo_medium_png;
                pictureBoxLogo.Dock = DockStyle.Fill;
                pictureBoxLogo.Refresh();
            }
        }

        /// <summary>
        /// Moves in by the increment, clamped at step 0: at 50 with an increment of 100 the target
        /// is 0, not -50.
        /// </summary>
        private void F1In_BTN_Click(object sender, EventArgs e)
        {
            try
            {
                int target = myFocuser.Position - FocuserStepSize.Position;

                if (target < 0)
                    target = 0;

                myFocuser.Move(target);
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Relative Move In Failure", exc);
            }
        }
    
        /// <summary>
        /// Moves out by the increment, clamped at MaxStep: at 64950 with an increment of 100 and
        /// MaxStep 65000 the target is 65000.
        /// </summary>
        private void F1OUT_Btn_Click(object sender, EventArgs e)
        {
            try
            {
                int target = myFocuser.Position + FocuserStepSize.Position;

                if (target  > myFocuser.MaxStep)
                    target = myFocuser.MaxStep;

                myFocuser.Move(target);
            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Relative Move Out Failure", exc);
            }
        }
        #endregion
        #region Actions

        /// <summary>
        /// Hides and disables the control while the driver shows its own setup dialog, passing the
        /// current position units. When it returns and a link exists, the Sync/Home choice and the
        /// nickname are read again from the driver.
        /// </summary>
        internal void FocuserSetupDialogDisplay()
        {
            try
            {
                Enabled = false;   //disable form while setup form is open
                Hide();
                myFocuser.Action("SetupDialogNonStandard", Properties.Settings.Default.PosDisplayUnits);
                Refresh();

                if (foc1Connected == true)
                {
                    if (myFocuser.Action("GetDeviceType", "")[0] == 'O')
                    {
                        SyncHomeF1_BTN.Text = "Home";
                        FocuserSync.Enabled = false;
                        SyncUnitsF1_LBL.Text = string.Empty;
                        FocuserSync.Visible = false;
                        SyncUnitsF1_LBL.Visible = false;
                    }
                    else
                    {
                        SyncHomeF1_BTN.Text = "Sync";
                        FocuserSync.Enabled = true;
                        FocuserSync.Visible = true;
                        SyncUnitsF1_LBL.Visible = true;
                    }
                }

                if (foc1Connected == true)  //update displayed nickname
                    f1NicknameLBL.Text = myFocuser.Action("GetDeviceNickname", "");

            }
            catch (Exception exc)
            {
                LogAndDisplayException("Setup Dialog Failure", exc);
            }
            finally
            {
                // Restored after a failed dialog too.
                Enabled = true;
                Show();
            }
        }

        /// <summary>
        /// Moves to the step in the go-to field. A value above MaxStep is refused, and the limit is
        /// reported in the display units: MaxStep 125000 with StepSize 2 shows 250000.00 Microns or
        /// 250.00 mm. A target equal to the current position sends nothing.
        /// </summary>
        private void F1GoToBTN_Click(object sender, EventArgs e)
        {
            try
            {
                int destinationStep = FocuserGoTo.Position;
                string origUnits = Properties.Settings.Default.PosDisplayUnits;
                if (destinationStep > myFocuser.MaxStep)
                {
                    double maxPos = myFocuser.MaxStep;
                    if (origUnits == "Microns")
                        maxPos = (int)Math.Round(maxPos * myFocuser.StepSize);
                    else if (origUnits == "mm")
                        maxPos = (maxPos * myFocuser.StepSize) / 1000;

                    MessageBox.Show("The requested position must be less than or equal to " + maxPos.ToString("0.00") + " " + Properties.Settings.Default.PosDisplayUnits, "Error");
                    return;
                }

                if (destinationStep == myFocuser.Position) 
                    return;


                myFocuser.Move(destinationStep);

            }
            catch (Exception exc)
            {
                if (exc.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Absolute Move Failure", exc);
            }
        }

        private void F1Center_Btn_Click(object sender, EventArgs e)
        {
            try
            {
                // Centering is left to the driver through the CenterDevice action.
                myFocuser.Action("CenterDevice", "");
                return;
            }
            catch(Exception exc)
            {
                if (exc.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Focuser Centering Error", exc);
            }
        }

        private void f1Halt_Click(object sender, EventArgs e)
        {
            try
            {
                // Errors here only show their message; they are not logged.
                myFocuser.Halt();
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }
        #endregion

        /// <summary>
        /// Sets compensation from whichever radio button was clicked, identified by its Name, so
        /// renaming either control would make its clicks do nothing. AutoCheck is off on both, so
        /// the click changes no check mark; the buttons catch up on the next UpdateStatusFocuser.
        /// Afterwards the driver is told to refresh its configuration.
        /// </summary>
        private void TempComp_Click(object sender, MouseEventArgs e)
        {
            RadioButton RB = sender as RadioButton;
            if (RB == null)
                return;

            try
            {
                // Refuses with a message, before the cursor changes, when temperature compensation
                // is not available.
                if (!myFocuser.TempCompAvailable)
                {
                    MessageBox.Show("Temperature compensation not available at this time. Check your temperature probe and connection.");
                    return;
                }

                Cursor = Cursors.WaitCursor;

                switch (RB.Name)
                {
                    case "F1TempModeON_RB":
                        myFocuser.TempComp = true;
                        break;
                    case "F1TempModeOFF_RB":
                        myFocuser.TempComp = false;
                        break;
                }

                string x = "RefreshConfigNow";
                myFocuser.Action(x, "");
            }
            catch (Exception exc)
            {
                LogAndDisplayException("Temperature Compensation Error", exc);
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox1 atb = new AboutBox1();
            atb.Show(); //Do not make this a ShowDialog, it will throw a handling exception
        }

        /// <summary>
        /// Works like the connect light, but always requests a link instead of toggling. Errors,
        /// including the TimeoutException from foc1Connected, are shown through
        /// LogAndDisplayException.
        /// </summary>
        internal void ConnectFocuser()
        {
            try
            {
                foc1Connected = true;

                if (myFocuser.Link)
                {
                    FocuserSync.Position = Convert.ToInt32(myFocuser.MaxStep / 2);
                    FocuserGoTo.Position = Convert.ToInt32(myFocuser.MaxStep / 2);
                }
            }
            catch (Exception exc)
            {
                LogAndDisplayException("Connection Error", exc);
            }
            try
            {
                if (myFocuser.Link)
                {
                    FocuserSync.UpdateUnits(myFocuser.StepSize);
                    FocuserGoTo.UpdateUnits(myFocuser.StepSize);
                    FocuserStepSize.UpdateUnits(myFocuser.StepSize);
                }
            }
            catch { }
        }

        internal void DisconnectFocuser()
        {
            try
            {
                // Drops the link; any error that escapes the setter is shown as a disconnection
                // error.
                foc1Connected = false;
            }
            catch (Exception exc)
            {
                LogAndDisplayException("Disconnection Error", exc);
            }
        }

        /// <summary>
        /// A menu item whose Name contains 'Add' opens the add form, and every other item opens the
        /// remove form; the designer names F1AddOffsets and F1RemoveOffsets fit this rule. The add
        /// form receives MaxStep as its limit, so reading it needs a working driver.
        /// </summary>
        private void F1OffsetsContext_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Name.Contains("Add"))
            {
                try
                {
                    AddOffsetsPresetsForm frm = new AddOffsetsPresetsForm(isOffset: true, isInstanceOne: InstanceNumber == 1, maxSetting: myFocuser.MaxStep);
                    // Whichever form opens, its ChangeOccurred event triggers
                    // frm_OffsetsPresetsChanged, which reloads both panels from the settings.
                    frm.ChangeOccurred += frm_OffsetsPresetsChanged;
                    frm.ShowDialog();
                }
                catch (Exception exc)
                {
                    LogAndDisplayException("Add Offsets/Presets Form Failure", exc);
                }
            }
            else
            {
                try
                {
                    RemoveOffsetsPresetsForm frm = new RemoveOffsetsPresetsForm(isOffset: true, isInstanceOne: InstanceNumber == 1);
                    frm.ChangeOccurred += frm_OffsetsPresetsChanged;
                    frm.ShowDialog();
                }
                catch (Exception exc)
                {
                    LogAndDisplayException("Remove Offsets/Presets Form Failure", exc);
                }
            }
        }
        /// <summary>
        /// Same routing as the offsets menu, but with isOffset false so the forms edit presets.
        /// </summary>
        private void F1PresetsContext_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            if (e.ClickedItem.Name.Contains("Add"))
            {
                try
                {
                    AddOffsetsPresetsForm frm = new AddOffsetsPresetsForm(isOffset: false, isInstanceOne: InstanceNumber == 1, maxSetting: myFocuser.MaxStep);
                    frm.ChangeOccurred += frm_OffsetsPresetsChanged;
                    frm.ShowDialog();
                }
                catch (Exception exc)
                {
                    LogAndDisplayException("Add Offsets/Presets Form Failure", exc);
                }
            }
            else
            {
                try
                {
                    RemoveOffsetsPresetsForm frm = new RemoveOffsetsPresetsForm(isOffset: false, isInstanceOne: InstanceNumber == 1);
                    frm.ChangeOccurred += frm_OffsetsPresetsChanged;
                    frm.ShowDialog();
                }
                catch (Exception exc)
                {
                    LogAndDisplayException("Remove Offsets/Presets Form Failure", exc);
                }
            }
        }
        /// <summary>
        /// Reloads both lists regardless of which one changed.
        /// </summary>
        private void frm_OffsetsPresetsChanged(object sender, EventArgs e)
        {
                LoadFocusOffsets_F1();
                LoadFocusPresets_F1();
            
        }

        /// <summary>
        /// Shows the innermost exception's message after the given prefix and keeps the full chain
        /// in the details. For example, a wrapper around an exception with the message 'Port
        /// closed' shows 'Connection Error: Port closed'. The outer exception, not just the inner
        /// one, is what gets logged.
        /// </summary>
        public void LogAndDisplayException(string extraMessage, Exception exc)
        {
            string displayMessage = extraMessage + ": ";
            Exception rootException = exc;
            while (rootException.InnerException != null)
                rootException = rootException.InnerException;

            displayMessage += rootException.Message;

            EventLogger.LogMessage(exc);
            CustomErrorBox ceb = new CustomErrorBox(displayMessage, exc.ToString());
            ceb.ShowDialog();
        }

        private void PosDRO_Click(object sender, EventArgs e)
        {
            // Focus moves to the readout first, so none of the three unit fields is the
            // ActiveControl. That keeps their ValueChanged handlers from calling UpdateSteps if
            // UpdateUnits changes their values.
            ActiveControl = labelFocuserPosDRO;
            // Cycles the position units Steps, Microns, mm, then back to Steps; any unknown value
            // becomes Steps. The choice is saved, and the readout follows on the next status
            // update.
            if (Properties.Settings.Default.PosDisplayUnits == "Steps")
            {
                Properties.Settings.Default.PosDisplayUnits = "Microns";
            }
            else if (Properties.Settings.Default.PosDisplayUnits == "Microns")
            {
                Properties.Settings.Default.PosDisplayUnits = "mm";
            }
            else
            {
                Properties.Settings.Default.PosDisplayUnits = "Steps";
            }
            if (myFocuser.Connected)
            {
                FocuserSync.UpdateUnits(myFocuser.StepSize);
                FocuserGoTo.UpdateUnits(myFocuser.StepSize);
                FocuserStepSize.UpdateUnits(myFocuser.StepSize);
            }
            Properties.Settings.Default.Save();
        }

        private void F1TempDRO_Click(object sender, EventArgs e)
        {
            // Cycles C, F, K, then back to C; any other value becomes C.
            // UpdateFocuserPositionAndTemp reads this setting, so the new units appear on the next
            // status update.
            if (Properties.Settings.Default.TempDisplayUnits == "C")
            {
                Properties.Settings.Default.TempDisplayUnits = "F";
            }
            else if (Properties.Settings.Default.TempDisplayUnits == "F")
            {
                Properties.Settings.Default.TempDisplayUnits = "K";
            }
            else
            {
                Properties.Settings.Default.TempDisplayUnits = "C";
            }

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            try
            {
                // Failures to open the page are ignored.
                System.Diagnostics.Process.Start("www.ascom-standards.org");
            }
            catch { }
        }

        private void SyncHomeF1_BTN_Click(object sender, EventArgs e)
        {
            // Passes the sync field's position as text, which homeOrSyncDevice parses back.
            homeOrSyncDevice(FocuserSync.Position.ToString(), myFocuser);
        }

        /// <summary>
        /// The parameter hides the field of the same name. Nothing is sent unless a device type is
        /// set. A type starting with 'O' is homed; any other type is synced to the given step after
        /// a check against 0..MaxStep.
        /// </summary>
        private void homeOrSyncDevice(string syncPos, Focuser myFocuser)
        {
            try
            {
                Cursor = Cursors.WaitCursor;
                if (!DeviceTypeSet())
                {
                    MessageBox.Show("You must set a device type before syncing. Open the setup for this focuser to set the device type");
                    return;
                }


                if (myFocuser.Action("GetDeviceType", "")[0] != 'O')
                {
                    double pos = 0;
                    if (!double.TryParse(syncPos, out pos) || pos < 0)
                    {
                        MessageBox.Show("The sync position entered is not a valid position. The value must be a positive integer.", "Error");
                        return;
                    }

                    if (pos > myFocuser.MaxStep)
                    {
                        MessageBox.Show("The sync position entered is not valid. The position(" + (pos) + ") is greater than the focuser's max position (" + myFocuser.MaxStep + ")");
                        return;
                    }
                    // The step is sent zero-padded to six digits; 1234.7 would be truncated to
                    // 1234 and sent as 001234.
                    myFocuser.Action("SyncPosition", ((int)pos).ToString("000000"));
                }
                else
                {
                    myFocuser.Action("HomeDevice", "");
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message, "Device Home/Sync Error");
                return;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void FocuserSync_ValueChanged(object sender, EventArgs e)
        {
            // The value is converted to steps only while this field has focus, meaning the user is
            // editing it; changes made by code while another control is focused are not converted.
            if (FocuserSync == ActiveControl)
            {
                FocuserSync.UpdateSteps(myFocuser.StepSize);
            }
        }

        private void F1AbsPosTB_ValueChanged(object sender, EventArgs e)
        {
            // The same focus rule applies to the go-to field.
            if (FocuserGoTo == ActiveControl)
            {
                FocuserGoTo.UpdateSteps(myFocuser.StepSize);
            }
        }

        private void F1StepSize_NUD_ValueChanged(object sender, EventArgs e)
        {
            // The same focus rule applies to the increment field. Settings are saved on every
            // change, whether or not the field has focus.
            if (FocuserStepSize == ActiveControl)
            {
                FocuserStepSize.UpdateSteps(myFocuser.StepSize);
            }
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Reports whether the driver has a device type other than 'ZZ'. It answers true while
        /// disconnected or when the query throws, so 'NoDevice' and the sync refusal appear only
        /// for a connected device that reports 'ZZ'. A null focuser skips the first test and
        /// reaches the try, where the failure also yields true.
        /// </summary>
        private bool DeviceTypeSet()
        {
            if (myFocuser != null && !myFocuser.Connected)
                return true;
            try
            {
                return (myFocuser.Action("GetDeviceType", string.Empty) != "ZZ");
            }
            catch
            {
                return true;
            }
        }
    }
}
