/*
 * Runs the main window that drives two focusers through ASCOM drivers, keeping window size, layout
 * and menu choices in user settings. The constructor restores settings and caches the layout.
 * Form1_Load then applies the saved view choices, attaches the view-menu handlers, creates both
 * driver objects and builds the offset and preset buttons. Form1_Shown starts the status timer and
 * runs the software and firmware version checks, and Form1_FormClosing disconnects and saves.
 * Offsets and presets are stored per focuser as "name|steps" strings and become radio buttons.
 * Their CheckChanged handlers move myFoc1 or myFoc2 by a relative amount or to an absolute
 * position.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using ASCOM.DriverAccess;
using ASCOM;
using ds30_Loader;
using Optec;
using System.IO;
using System.Reflection;

namespace FocusLynx_Commander
{
    public partial class MainForm : Form
    {
        // reference to an instance of the ASCOM focuser object
        private Focuser myFoc1 = null;
        /// <summary>
        /// Second driver object. When SwitchF1F2 is set, Form1_Load gives myFoc1 the FocusLynx2
        /// driver and this field the FocusLynx driver, so F1 and F2 in this class name display
        /// columns, not fixed drivers.
        /// </summary>
        private Focuser myFoc2 = null;

        /// <summary>
        /// Form1_Load sets these to the negation of each driver's Link value as read there, so each
        /// stored state starts out unequal to the link state at load.
        /// </summary>
        private bool F1LastConnectedState = false;
        private bool F2LastConnectedState = false;

        // Custom new version checker to avoid duplication of code (which we
        // can never get quite right on n copies). Same thing is used in
        // the Optec toolkit.
        Optec.NewVersionChecker newVersionChecker = new NewVersionChecker();
        /// <summary>
        /// Second checker instance. Only CheckForNewFirmwareVersion uses it, for the firmware
        /// lookup; newVersionChecker carries the software check and its event subscription.
        /// </summary>
        Optec.NewVersionChecker NVC = new NewVersionChecker();

        // Original heights of the rows so we can move them about
        // when the user hides or shows components.
        private readonly float Row0OriginalHeight;
        private readonly float Row1OriginalHeight;
        private readonly float Row2OriginalHeight;
        private readonly float Row3OriginalHeight;
        private readonly float Row4OriginalHeight;
        private readonly float Row5OriginalHeight;
        private readonly float Row6OriginalHeight;
        private readonly float Row7OriginalHeight;
        private readonly float Row8OriginalHeight;
        private readonly float Row9OriginalHeight;
        private readonly float Row10OriginalHeight;

        // Homing controls
        NumericUpDownWithUnits Foc1Sync;
        NumericUpDownWithUnits Foc2Sync;
        NumericUpDownWithUnits Foc1Goto;
        NumericUpDownWithUnits Foc2Goto;

        /// <summary>
        /// Wrappers around the two step-size spin boxes. The constructor builds them and sets both
        /// positions to 100.
        /// </summary>
        NumericUpDownWithUnits F1StepSize;
        NumericUpDownWithUnits F2StepSize;

        // Check for new driver version on form load
        bool NotifyNewVersion = false;
        /// <summary>
        /// Set by CheckForNewFirmwareVersion. It is null until that lookup completes or if the
        /// lookup throws, and it becomes 9.9.9 when the lookup returns false.
        /// </summary>
        Version latestFirmwareVersion;

        // Focus offset navigation
        int lastFocusOffsetF1 = 0;
        /// <summary>
        /// Each holds the step value of the offset button that last lost its check in that
        /// focuser's panel. It starts at 0, so the first offset picked moves by its full value.
        /// </summary>
        int lastFocusOffsetF2 = 0;

        /// <summary>
        /// Control fields follow. Names starting with F1 or F2 belong to the first or second
        /// focuser column. Foc1_CHK and Foc2_CHK are view-menu checks tied to the Focuser2Disabled
        /// setting.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer statusUpdateTimer;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button F1In_BTN;
        private System.Windows.Forms.Label StepSize_LBL;
        private System.Windows.Forms.NumericUpDown F1StepSize_NUD;
        private System.Windows.Forms.Button F1OUT_Btn;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.RadioButton F1TempModeOFF_RB;
        private System.Windows.Forms.RadioButton F1TempModeON_RB;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label Temp1_LBL;
        private System.Windows.Forms.Label Pos_LBL;
        private System.Windows.Forms.PictureBox PowerLight1;
        private System.Windows.Forms.Panel F1AbsolutePresetPanel;
        private System.Windows.Forms.Panel F1FocusOffsetPanel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button F1Center_Btn;
        private System.Windows.Forms.Button F1GoToBTN;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.Button F2In_BTN;
        private System.Windows.Forms.Label StepSizeLbl2;
        private System.Windows.Forms.NumericUpDown F2StepSize_NUD;
        private System.Windows.Forms.Button F2OUT_Btn;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton F2TempModeOFF_RB;
        private System.Windows.Forms.RadioButton F2TempModeON_RB;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.Label Temp2_LBL;
        private System.Windows.Forms.Label Pos2_LBL;
        private System.Windows.Forms.Label F2TempDRO;
        private System.Windows.Forms.Label F2PosDRO;
        private System.Windows.Forms.Panel F2AbsolutePresetPanel;
        private System.Windows.Forms.Panel F2FocusOffsetPanel;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button F2CenterBtn;
        private System.Windows.Forms.Button F2GoToBtn;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem focuser1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem positionAndTemperatureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relativeFocusAdjustToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem temperatureCompensationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem absoluteFocusAdjustToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relativeFocusOffsetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem absoluteFocusPresetsToolStripMenuItem;
        private System.Windows.Forms.Label f1NicknameLBL;
        private System.Windows.Forms.ToolStripMenuItem showAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem alwaysOnTopToolStripMenuItem;
        private System.Windows.Forms.Button f1Halt;
        private System.Windows.Forms.Button f2Halt;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem documentationToolStripMenuItem;
        private System.Windows.Forms.Label f2NicknameLBL;
        private System.Windows.Forms.PictureBox PowerLight2;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem2;
        private System.Windows.Forms.ContextMenuStrip F1OffsetsContext;
        private System.Windows.Forms.ContextMenuStrip F2OffsetsContext;
        private System.Windows.Forms.ContextMenuStrip F1PresetsContext;
        private System.Windows.Forms.ContextMenuStrip F2PresetsContext;
        private System.Windows.Forms.ToolStripMenuItem F1AddOffsets;
        private System.Windows.Forms.ToolStripMenuItem F1RemoveOffsets;
        private System.Windows.Forms.ToolStripMenuItem F2AddOffsets;
        private System.Windows.Forms.ToolStripMenuItem D2RemoveOffsets;
        private System.Windows.Forms.ToolStripMenuItem F1AddPresets;
        private System.Windows.Forms.ToolStripMenuItem F1RemovePresets;
        private System.Windows.Forms.ToolStripMenuItem F2AddPresets;
        private System.Windows.Forms.ToolStripMenuItem F2RemovePresets;
        private System.Windows.Forms.ToolStripMenuItem openTempCompWizardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFirmwareBootloaderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem focuser2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem focuser1ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem focuser2ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem Foc1_CHK;
        private System.Windows.Forms.ToolStripMenuItem Foc2_CHK;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel F1AbsoluteMovePanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel8;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel9;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel10;
        private System.Windows.Forms.TableLayoutPanel F2AbsoluteMovePanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label F1PosDRO;
        private System.Windows.Forms.Label F1TempDRO;
        private System.Windows.Forms.Panel SyncHomeF1Panel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button SyncHomeF1_BTN;
        private System.Windows.Forms.Panel SyncHomeF2Panel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel11;
        private System.Windows.Forms.Button SyncHomeF2_BTN;
        private System.Windows.Forms.ToolStripMenuItem syncHomeButtonToolStripMenuItem;
        private System.Windows.Forms.Label SyncUnitsF1_LBL;
        private System.Windows.Forms.Label SyncUnitsF2_LBL;
        private System.Windows.Forms.ToolStripMenuItem stepSizeWizardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem focuser1ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem focuser2ToolStripMenuItem2;
        private System.Windows.Forms.NumericUpDown SyncPosF1_TB;
        private System.Windows.Forms.NumericUpDown F1AbsPosTB;
        private System.Windows.Forms.NumericUpDown SyncPosF2_TB;
        private System.Windows.Forms.NumericUpDown F2AbsPosTB;
        private System.Windows.Forms.ToolStripStatusLabel UpdateAvailableStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.NotifyIcon FocusLynxAlerts;

        #region Form handlers

        /// <summary>
        /// Restores settings and window size, snapshots the layout row heights and builds the
        /// spin-box wrappers. All of these steps need the controls that InitializeComponent
        /// creates, so it must run first.
        /// </summary>
        public MainForm()
        {
            InitializeComponent();

            // Force the user settings upgrade that Visual Studio neglects to build in
            if (Properties.Settings.Default.UpgradeRequired)
            {
                // Settings from an earlier install are copied forward once. Clearing
                // UpgradeRequired and saving stops this from repeating on the next start.
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.UpgradeRequired = false;
                Properties.Settings.Default.Save();
            }

            // Configure the form size per the last run
            if (Properties.Settings.Default.FormHeight != 0 && Properties.Settings.Default.FormWidth != 0)
                this.Size = new Size(Properties.Settings.Default.FormWidth, Properties.Settings.Default.FormHeight);
            else
            {
                // On a first run, or when a zero height or width is stored, the current size is
                // saved as the baseline instead of being applied.
                Properties.Settings.Default.FormHeight = this.Height;
                Properties.Settings.Default.FormWidth = this.Width;
                Properties.Settings.Default.Save();
            }

            // Cache the original heights of the rows
            Row0OriginalHeight = tableLayoutPanel1.RowStyles[0].Height;
            // Rows 0 to 10 of tableLayoutPanel1 are read only here, because readonly fields can be
            // assigned only in the constructor.
            Row1OriginalHeight = tableLayoutPanel1.RowStyles[1].Height;
            Row2OriginalHeight = tableLayoutPanel1.RowStyles[2].Height;
            Row3OriginalHeight = tableLayoutPanel1.RowStyles[3].Height;
            Row4OriginalHeight = tableLayoutPanel1.RowStyles[4].Height;
            Row5OriginalHeight = tableLayoutPanel1.RowStyles[5].Height;
            Row6OriginalHeight = tableLayoutPanel1.RowStyles[6].Height;
            Row7OriginalHeight = tableLayoutPanel1.RowStyles[7].Height;
            Row8OriginalHeight = tableLayoutPanel1.RowStyles[8].Height;
            Row9OriginalHeight = tableLayoutPanel1.RowStyles[9].Height;
            Row10OriginalHeight = tableLayoutPanel1.RowStyles[10].Height;

            // Initialize homing controls
            Foc1Sync = new NumericUpDownWithUnits(SyncPosF1_TB);
            Foc1Goto = new NumericUpDownWithUnits(F1AbsPosTB);
            Foc2Sync = new NumericUpDownWithUnits(SyncPosF2_TB);
            Foc2Goto = new NumericUpDownWithUnits(F2AbsPosTB);
            F1StepSize = new NumericUpDownWithUnits(F1StepSize_NUD);
            F2StepSize = new NumericUpDownWithUnits(F2StepSize_NUD);

            // Both step-size boxes start at 100 on every launch; this value is not read from
            // settings.
            F1StepSize.Position = 100;
            F2StepSize.Position = 100;

            // If a StarlightLogo.png file is found in application directory, then that logo is shown.
            // If not, then Optec_Logo_medium_png is shown.
            try
            {
                // Looked up in the program folder, whatever the process's current directory.
                string logo = Path.Combine(Application.StartupPath, "StarlightLogo.png");
                // A StarlightLogo.png in the program folder takes precedence over the built-in
                // resource image.
                if (File.Exists(logo))
                {
                    pictureBox2.ImageLocation = logo;
                    pictureBox2.Dock = DockStyle.Fill;
                    pictureBox2.Refresh();
                    // Processes pending window messages so the image load and refresh are handled
                    // before construction goes on.
                    Application.DoEvents();
                }
                else
                {
                    pictureBox2.Image = Properties.Resources.Optec_Logo_medium_png;
                    pictureBox2.Dock = DockStyle.Fill;
                    pictureBox2.Refresh();
                    Application.DoEvents();
                }

                // Show the logo
                pictureBox2.Visible = true;
            }
            catch (Exception ex)
            {
                // On any failure, such as an unreadable logo file, the built-in logo is used and
                // the exception is logged, not shown.
                pictureBox2.Image = Properties.Resources.Optec_Logo_medium_png;
                pictureBox2.Dock = DockStyle.Fill;
                EventLogger.LogMessage(ex);
            }
        }
        /// <summary>
        /// Applies the saved view choices, creates the two driver objects and builds the offset and
        /// preset buttons. It runs after the constructor and before Form1_Shown.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                // Read the UI Checkbox values and configure the UI.
                positionAndTemperatureToolStripMenuItem.Checked = Properties.Settings.Default.DisplayPositionAndTemperature;
                relativeFocusAdjustToolStripMenuItem.Checked = Properties.Settings.Default.DisplayRelativeFocusAdjust;
                temperatureCompensationToolStripMenuItem.Checked = Properties.Settings.Default.DisplayTempComp;
                absoluteFocusAdjustToolStripMenuItem.Checked = Properties.Settings.Default.DisplayAbsoluteFocusAdjust;
                relativeFocusOffsetsToolStripMenuItem.Checked = Properties.Settings.Default.DisplayRelativeFocusOffsets;
                absoluteFocusPresetsToolStripMenuItem.Checked = Properties.Settings.Default.DisplayAbsoluteFocusPresets;

                // When Focuser2Disabled is true, only one item is unchecked: Foc1_CHK if
                // SwitchF1F2 is set, otherwise Foc2_CHK. The other item is left as it is. When the
                // setting is false, both items are checked.
                if (Properties.Settings.Default.Focuser2Disabled)
                {
                    if (Properties.Settings.Default.SwitchF1F2) // Checked values are reversed
                        Foc1_CHK.Checked = !Properties.Settings.Default.Focuser2Disabled;
                    else
                        Foc2_CHK.Checked = !Properties.Settings.Default.Focuser2Disabled;
                } else
                {
                    // Both checked
                    Foc1_CHK.Checked = !Properties.Settings.Default.Focuser2Disabled;
                    Foc2_CHK.Checked = !Properties.Settings.Default.Focuser2Disabled;
                }

                // These handlers are attached only after all the checks above are restored, so the
                // restore never fires viewItemToolStripMenuItem_CheckStateChanged. That one
                // handler serves every view item.
                positionAndTemperatureToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
                relativeFocusAdjustToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
                temperatureCompensationToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
                absoluteFocusAdjustToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
                relativeFocusOffsetsToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
                absoluteFocusPresetsToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
                syncHomeButtonToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
                Foc1_CHK.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
                Foc2_CHK.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;

                // Always On Top
                alwaysOnTopToolStripMenuItem.CheckedChanged += alwaysOnTopToolStripMenuItem_CheckedChanged;
                // Unlike the view items, this handler is attached before the saved value is set.
                // It therefore runs at start whenever AlwaysOnTop differs from the item's current
                // state.
                alwaysOnTopToolStripMenuItem.Checked = Properties.Settings.Default.AlwaysOnTop;

                // Set the height of the form according to the settings
                setFormHeight();

                // Create two ASCOM instances
                EventLogger.LogMessage("Creating 2 ASCOM driver focuser objects", System.Diagnostics.TraceLevel.Info);

                // The ProgIDs are swapped when SwitchF1F2 is set, so the first column talks to the
                // FocusLynx2 driver. Every later use of myFoc1 and myFoc2 follows this mapping.
                if (!Properties.Settings.Default.SwitchF1F2)
                {
                    myFoc1 = new ASCOM.DriverAccess.Focuser("ASCOM.FocusLynx.Focuser");
                    myFoc2 = new ASCOM.DriverAccess.Focuser("ASCOM.FocusLynx2.Focuser");
                } else // SwitchF1F2 is true, so switch correpsonding driver to f1 and f2
                {
                    myFoc1 = new ASCOM.DriverAccess.Focuser("ASCOM.FocusLynx2.Focuser");
                    myFoc2 = new ASCOM.DriverAccess.Focuser("ASCOM.FocusLynx.Focuser");
                }

                // Each is stored as the opposite of the Link value read now, so the recorded state
                // starts out unequal to the current one.
                F1LastConnectedState = !myFoc1.Link;
                F2LastConnectedState = !myFoc2.Link;
            }
            catch (System.Exception ex)
            {
                // A failure here leaves one or both driver objects null. The user is told, and an
                // application exit is requested.
                EventLogger.LogMessage("An error occurred while creating instances of Focuser Hub ASCOM Driver. " + ex.Message, System.Diagnostics.TraceLevel.Error);
                CustomErrorBox err = new CustomErrorBox("An error occurred while creating the initial instances of the FocusLynx ASCOM Driver. The program cannot continue. Please contact technical support.", ex.Message);
                err.ShowDialog();
                Application.Exit();
            }

            // Load focus offsets and presets
            LoadFocusOffsets_F1();
            // Offsets and presets for both focusers are rebuilt from settings. Each load also
            // deletes malformed entries from settings.
            LoadFocusPresets_F1();
            LoadFocusOffsets_F2();
            LoadFocusPresets_F2();

            // Set the width according to the "Show..." parameters
            setFormWidth();
        }
        private void Form1_Shown(object sender, EventArgs e)
        {
            // Started before the version check, so a failed check still leaves the status updating.
            statusUpdateTimer.Enabled = true;
            // The handler is attached before the software check starts, so a detected new version
            // reaches newVersionChecker_NewVersionDetected.
            try
            {
                // Check for new software version - this is done outside the ASCOM driver.
                newVersionChecker.NewVersionDetected += new EventHandler(newVersionChecker_NewVersionDetected);
                newVersionChecker.CheckForNewVersion(Assembly.GetExecutingAssembly(), "FocusLynxSoftware", false, Properties.Resources.FocusLynx);
            }
            catch (Exception ex) // Bad things like not finding files or not having file access.
            {
                LogAndDisplayException("New Version Checker Failure", ex);
            }

            // Check for new firmware version
            CheckForNewFirmwareVersion();
        }
        /// <summary>
        /// Uses NVC to look up the latest firmware version under the FocusLynxFirmware2 key and
        /// stores the result in latestFirmwareVersion.
        /// </summary>
        private void CheckForNewFirmwareVersion()
        {
            try
            {
                // Needed only as an out argument; the returned data is not used here.
                string resultData = string.Empty;

                // If no data found, then set it to a high value so nothing appears.
                if (!NVC.GetLatestVersionInfo("FocusLynxFirmware2", out latestFirmwareVersion, out resultData))
                {
                    latestFirmwareVersion = new Version("9.9.9");
                }
            }
            catch (Exception ex) // Bad things like not finding files or not having file access.
            {
                // On an exception, latestFirmwareVersion keeps its earlier value, which is null if
                // no lookup has completed.
                LogAndDisplayException("New Version Checker Failure", ex);
            }
        }
        /// <summary>
        /// On close, detaches the version handler, disconnects both drivers, saves settings and
        /// stops the status timer.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A new delegate built from the same instance method compares equal to the one
                // added in Form1_Shown, so this line removes that subscription.
                newVersionChecker.NewVersionDetected -= new EventHandler(newVersionChecker_NewVersionDetected);

                // The empty catch lets closing go on when a driver object was never created or a
                // disconnect throws.
                myFoc1.Connected = false;
                myFoc2.Connected = false;
            }
            catch { }

            // Settings are saved even when the disconnects fail, so the window size and view
            // choices persist.
            Properties.Settings.Default.Save();

            statusUpdateTimer.Enabled = false;
        }
        #endregion

        #region Focus Offsets & Presets F1

        /// <summary>
        /// Takes the options stored in the current saved settings and shows them in the form.
        /// </summary>
        private void LoadFocusOffsets_F1()
        {
            // Each entry must be "name|steps" with exactly one '|'; any other entry is deleted
            // from settings and saved at once. For example, "A|150", "bad" and "B|-40" produce "A
            // : 150" at y 0 and "B : -40" at y 20, and "bad" is removed.
            try
            {
                int i = 0;
                int vSpace = 20;
                int hStart = 10;
                int vStart = 0;

                // Old buttons are cleared first, so a reload does not stack duplicates.
                F1FocusOffsetPanel.Controls.Clear();

                Application.DoEvents();
                // j caches the count, so after a removal both j and x step back. This keeps the
                // loop on the entry that slid into slot x and stops it at the new end.
                for (int j = Properties.Settings.Default.F1FocusOffsets.Count, x = 0; x < j; x++)
                {
                    string offset = Properties.Settings.Default.F1FocusOffsets[x];

                    if (offset.Count((char p) => p.ToString() == "|") != 1)
                    {
                        Properties.Settings.Default.F1FocusOffsets.RemoveAt(x);
                        Properties.Settings.Default.Save();
                        x--;
                        j--;
                    }
                    else
                    {
                        RadioButton rb = new RadioButton();
                        rb.Text = offset.Split(new char[] { '|' })[0] + " : " + offset.Split(new char[] { '|' })[1];
                        // i counts only the buttons added, so removed entries leave no gap.
                        // Buttons sit 20 pixels apart, starting at x 10, y 0.
                        rb.Location = new Point(hStart, vStart + vSpace * i);
                        // The Tag keeps the step text unparsed. A non-numeric value only surfaces
                        // when the button's handler runs int.Parse and lands in its catch.
                        rb.Tag = offset.Split(new char[] { '|' })[1]; // Steps
                        rb.CheckedChanged += focusOffset1_CheckChanged;
                        F1FocusOffsetPanel.Controls.Add(rb);
                        i++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception, for instance from Save, ends the load and leaves the buttons
                // built so far in the panel.
                LogAndDisplayException("Focuser 1 Offset Load Error", ex);
            }
        }

        /// <summary>
        /// Takes the options stored in the current saved settings and shows them in the form.
        /// </summary>
        private void LoadFocusPresets_F1()
        {
            try
            {
                int i = 0;
                int vSpace = 20;
                int hStart = 10;
                int vStart = 0;

                F1AbsolutePresetPanel.Controls.Clear();

                Application.DoEvents();
                // Count is read on each pass, so after a removal only j steps back to revisit the
                // same index.
                for (int j = 0; j < Properties.Settings.Default.F1FocusPresets.Count; j++)
                {
                    string preset = Properties.Settings.Default.F1FocusPresets[j];
                    if (preset.Count((char p) => p.ToString() == "|") != 1)
                    {
                        Properties.Settings.Default.F1FocusPresets.RemoveAt(j);
                        Properties.Settings.Default.Save();
                        j--;
                    }
                    else
                    {
                        RadioButton rb = new RadioButton();
                        // Text and Tag both come from the same split: the part before '|' is the
                        // label and the part after it is the absolute step target.
                        rb.Text = preset.Split(new char[] { '|' })[0] + " : " + preset.Split(new char[] { '|' })[1];
                        rb.Location = new Point(hStart, vStart + vSpace * i);
                        rb.Tag = preset.Split(new char[] { '|' })[1]; // Steps
                        rb.CheckedChanged += focusPreset1_CheckChanged;
                        F1AbsolutePresetPanel.Controls.Add(rb);
                        i++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogAndDisplayException("Focuser 1 Preset Load Error", ex);
            }
        }

        #endregion

        #region Focus Offsets & Presets F2

        /// <summary>
        /// Takes the options stored in the current saved settings and shows them in the form.
        /// </summary>
        private void LoadFocusOffsets_F2()
        {
            // Same layout and cleanup as LoadFocusOffsets_F1, reading F2FocusOffsets into
            // F2FocusOffsetPanel. Here the loop re-reads Count, so only j steps back after a
            // removal.
            try
            {
                int i = 0;
                int vSpace = 20;
                int hStart = 10;
                int vStart = 0;

                F2FocusOffsetPanel.Controls.Clear();

                Application.DoEvents();
                for (int j = 0; j < Properties.Settings.Default.F2FocusOffsets.Count; j++)
                {
                    string offset = Properties.Settings.Default.F2FocusOffsets[j];
                    if (offset.Count((char p) => p.ToString() == "|") != 1)
                    {
                        Properties.Settings.Default.F2FocusOffsets.RemoveAt(j);
                        Properties.Settings.Default.Save();
                        j--;
                    }
                    else
                    {
                        RadioButton rb = new RadioButton();
                        rb.Text = offset.Split(new char[] { '|' })[0] + " : " + offset.Split(new char[] { '|' })[1];
                        rb.Location = new Point(hStart, vStart + vSpace * i);
                        rb.Tag = offset.Split(new char[] { '|' })[1]; // Steps
                        rb.CheckedChanged += focusOffset2_CheckChanged;
                        F2FocusOffsetPanel.Controls.Add(rb);
                        i++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogAndDisplayException("Focuser 2 Offset Load Error", ex);
            }
        }

        /// <summary>
        /// Takes the options stored in the current saved settings and shows them in the form.
        /// </summary>
        private void LoadFocusPresets_F2()
        {
            // Same layout and cleanup as LoadFocusPresets_F1, reading F2FocusPresets into
            // F2AbsolutePresetPanel and wiring focusPreset2_CheckChanged.
            try
            {
                int i = 0;
                int vSpace = 20;
                int hStart = 10;
                int vStart = 0;

                F2AbsolutePresetPanel.Controls.Clear();

                Application.DoEvents();
                for (int j = 0; j < Properties.Settings.Default.F2FocusPresets.Count; j++)
                {
                    string preset = Properties.Settings.Default.F2FocusPresets[j];
                    if (preset.Count((char p) => p.ToString() == "|") != 1)
                    {
                        Properties.Settings.Default.F2FocusPresets.RemoveAt(j);
                        Properties.Settings.Default.Save();
                        j--;
                    }
                    else
                    {
                        RadioButton rb = new RadioButton();
                        rb.Text = preset.Split(new char[] { '|' })[0] + " : " + preset.Split(new char[] { '|' })[1];
                        rb.Location = new Point(hStart, vStart + vSpace * i);
                        rb.Tag = preset.Split(new char[] { '|' })[1]; // Steps
                        rb.CheckedChanged += focusPreset2_CheckChanged;
                        F2AbsolutePresetPanel.Controls.Add(rb);
                        i++;
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogAndDisplayException("Focuser 2 Preset Load Error", ex);
            }
        }
        #endregion

        // Useful functions

        /// <summary>
        /// Moves the focuser to the given offset from its current position
        /// </summary>
        private void focusOffset1_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                // LoadFocusOffsets_F1 wires each offset button in F1FocusOffsetPanel to this
                // handler, and sender is the button whose check changed.
                RadioButton rb = sender as RadioButton;

                // Checked is lost.
                if (!rb.Checked)
                {
                    // The button losing its check records its offset, and the next selection
                    // undoes that amount.
                    lastFocusOffsetF1 = int.Parse(rb.Tag.ToString());
                    return;
                }


                int pos = int.Parse(rb.Tag.ToString());

                // Undo the last one
                int translate = -lastFocusOffsetF1 + pos;

                // The move is the new offset minus the remembered one, added to the current
                // position. For example, position 5000, last offset 200 and new offset 350 give
                // translate 150 and target 5150. With nothing remembered yet, the full 350 is
                // added.
                pos = myFoc1.Position + translate;

                // Targets below 0 or above MaxStep are refused before any move is sent. The button
                // stays checked and the focuser does not move.
                if (pos < 0 || pos > myFoc1.MaxStep)
                {
                    MessageBox.Show("Target is outside the range of the focuser", "Position Request Out Of Bounds");
                    return;
                }

                myFoc1.Move(pos);
            }
            catch (Exception ex)
            {
                // Errors whose message contains "Device type error" get a specific explanation;
                // all others are logged and shown through LogAndDisplayException.
                if (ex.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Move By Offset Failure", ex);
            }
        }

        /// <summary>
        /// Moves the focuser to its absolute position using the current saved settings.
        /// </summary>
        private void focusPreset1_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                RadioButton rb = sender as RadioButton;

                // The Tag is parsed before the Checked test, so a bad step value throws even on an
                // uncheck event.
                int pos = int.Parse(rb.Tag.ToString());

                // Only the button gaining its check moves the focuser. The uncheck at the end of
                // this method re-enters here and returns.
                if (!rb.Checked) return;

                if (pos < 0 || pos > myFoc1.MaxStep)
                {
                    MessageBox.Show("The requested position is outside the range of this focuser.", "Cannot Complete Move");
                    return;
                }

                // Move takes the step target as an absolute position, whereas the offset handlers
                // add to Position first.
                myFoc1.Move(pos);
                DateTime now = DateTime.Now;
                // The loop pumps messages for 1.5 seconds so the window stays responsive. It does
                // not wait for the move to finish.
                while (DateTime.Now.Subtract(now).TotalSeconds <1.5)
                {
                    Application.DoEvents();
                }
                // Clearing the check lets the same preset be chosen again, because CheckedChanged
                // fires only when the value changes.
                rb.Checked = false;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Move To Preset Failure", ex);
            }
        }

        /// <summary>
        /// Moves the focuser to the given offset from its current position
        /// </summary>
        private void focusOffset2_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                // Mirrors focusOffset1_CheckChanged for the second column, using myFoc2 and
                // lastFocusOffsetF2.
                RadioButton rb = sender as RadioButton;

                // Checked is lost.
                if (!rb.Checked)
                {
                    lastFocusOffsetF2 = int.Parse(rb.Tag.ToString());
                    return;
                }

                int pos = int.Parse(rb.Tag.ToString());

                // Undo the last one
                int translate = -lastFocusOffsetF2 + pos;


                // For example, with lastFocusOffsetF2 at -100 and a new offset of 50, translate is
                // 150 and the target is Position plus 150.
                pos = myFoc2.Position + translate;
                
                
                // The same 0 to MaxStep limit applies, checked against the second driver's own
                // MaxStep.
                if (pos < 0 || pos > myFoc2.MaxStep)
                {
                    MessageBox.Show("Target is outside the range of the focuser", "Position Request Out Of Bounds");
                    return;
                }

                myFoc2.Move(pos);
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Move By Offset Failure", ex);
            }
        }

        /// <summary>
        /// Moves the focuser to its absolute position using the current saved settings.
        /// </summary>
        private void focusPreset2_CheckChanged(object sender, EventArgs e)
        {
            try
            {
                // Mirrors focusPreset1_CheckChanged for myFoc2, including the 1.5-second pause and
                // the uncheck at the end.
                RadioButton rb = sender as RadioButton;

                int pos = int.Parse(rb.Tag.ToString());

                if (!rb.Checked) return;

                if (pos < 0 || pos > myFoc2.MaxStep)
                {
                    MessageBox.Show("The requested position is outside the range of this focuser.", "Cannot Complete Move");
                    return;
                }

                // A preset that passed the range check is sent as an absolute target to the driver
                // mapped to the second column.
                myFoc2.Move(pos);
                DateTime now = DateTime.Now;
                while (DateTime.Now.Subtract(now).TotalSeconds < 1.5)
                {
                    Application.DoEvents();
                }
                rb.Checked = false;
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Move To Preset Failure", ex);
            }
        }
    }
}
