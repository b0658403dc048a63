/*
 * Runs the main window, which shows two focuser panels side by side, each a FocuserControl bound
 * to its own ASCOM focuser driver created at load. The constructor repairs or upgrades the user
 * settings and restores the window size. Form1_Load then builds the panels, and SetDisplayedPanels
 * copies the saved view choices into the View menu before wiring that menu's handlers. Once the
 * form is shown, a timer polls both panels for status on the UI thread, and two background workers
 * look for newer software and firmware. View handlers write each change to Settings.Default, apply
 * it through UpdateDisplayedControls and save it; FormClosing stops the checkers and panels before
 * a final save.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FocusLynx_Commander.Properties;
using Optec;
using ASCOM.DriverAccess;
using System.Reflection;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Configuration;

namespace FocusLynx_Commander
{
    public partial class TestCommander : Form
    {
        #region Variables

        //delegate used for updating display
        private delegate void statusUpdator();

        //Version checker and the form variable for re-running check
        NewVersionChecker newVersionChecker = new NewVersionChecker();
        NewVersionChecker newVersionCheckerFirmware = new NewVersionChecker();
        /// <summary>
        /// Starts false and is set to true only by the Check For Updates click. From then on, every
        /// NewVersionDetected event shows its results form.
        /// </summary>
        private bool NotifyNewVersion; //Do we want to display the results? No if loading at boot, yes on demand
        /// <summary>
        /// Read by CheckForFirmwareMessages and written by the thread that
        /// CheckForNewFirmwareVersion starts, both at boot and on each Check For Updates click.
        /// Until that thread assigns it, comparisons use 0.0.0.0.
        /// </summary>
        Version latestFirmwareVersion = new Version("0.0.0.0"); //updated only at boot to use a timer

        #endregion

        #region startup handling

        /// <summary>
        /// Runs before Form1_Load, so the settings upgraded or reset here are the ones
        /// SetDisplayedPanels reads later.
        /// </summary>
        public TestCommander()
        {
            InitializeComponent();

            try
            {
                if (Settings.Default.UpgradeRequired)
                {
                    // Upgrade copies values from a previous settings version into the current one.
                    // The flag is then cleared and saved, so later starts skip this step.
                    Settings.Default.Upgrade();
                    Settings.Default.UpgradeRequired = false;
                    Settings.Default.Save();
                }
            }
            catch (ConfigurationErrorsException e)
            {
                // Get filename of the user.config file
                string filename = ((ConfigurationErrorsException)e.InnerException).Filename;

                // The inner exception's Filename is the corrupt user settings file. Yes deletes it
                // and reloads the settings without it. No kills the process at once, so
                // FormClosing and its settings save never run.
                if (MessageBox.Show("FocusLynx Commander has detected that your user settings file has become corrupted. This may be due to a crash or improper exiting of the program. FocusLynx Commander must reset your user settings in order to continue.\n\nClick Yes to reset your user settings and continue.\n\nClick No if you wish to attempt manual repair or to rescue information before proceeding.", "Corrupt user settings", MessageBoxButtons.YesNo, MessageBoxIcon.Stop) == DialogResult.Yes)
                {
                    File.Delete(filename);
                    FocusLynx_Commander.Properties.Settings.Default.Reload();
                }
                else
                {
                    // User clicked No, kill the process
                    Process.GetCurrentProcess().Kill();
                }
            }

            //Set the form height and width from the app settings
            if (Settings.Default.FormHeight != 0 && Settings.Default.FormWidth != 0)
            {
                // A zero height or width means no size has been stored yet. In that case the else
                // branch stores the form's current, designer-built size instead.
                this.Size = new Size(Settings.Default.FormWidth, Settings.Default.FormHeight);
            }
            else
            {
                // Writing the size now means the next start takes the first branch. From then on
                // Form1_ResizeEnd keeps these two values current.
                Settings.Default.FormHeight = this.Height;
                Settings.Default.FormWidth = this.Width;
                Settings.Default.Save();
            }
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            try
            {
                //create objects
                EventLogger.LogMessage("Creating 2 ASCOM driver focuser objects", TraceLevel.Info);
                // Each panel gets its own driver: focuser 1 uses the ASCOM.FocusLynx.Focuser
                // ProgID and focuser 2 uses ASCOM.FocusLynx2.Focuser. The number passed second
                // identifies the panel.
                focuserControl1 = new FocuserControl(new ASCOM.DriverAccess.Focuser("ASCOM.FocusLynx.Focuser"), 1);
                focuserControl2 = new FocuserControl(new ASCOM.DriverAccess.Focuser("ASCOM.FocusLynx2.Focuser"), 2);

                focuserControl1.Dock = DockStyle.Fill;
                focuserControl2.Dock = DockStyle.Fill;

                // These new instances replace the ones InitializeComponent put in the table.
                // Clearing first leaves only the driver-bound panels, in column 0 and column 1 of
                // row 0.
                tableLayoutPanel1.Controls.Clear();
                tableLayoutPanel1.Controls.Add(focuserControl2, 1, 0);
                tableLayoutPanel1.Controls.Add(focuserControl1, 0, 0);

                //set the display checkboxes from the settings
                SetDisplayedPanels();
                
                //register for raw firmware message display
                focuserControl1.FocuserConnectedEvent += RaiseFirmwareMessage;
                // Both panels report their firmware version through this event when they connect,
                // and CheckForFirmwareMessages decides whether to warn.
                focuserControl2.FocuserConnectedEvent += RaiseFirmwareMessage;
            }
            catch (Exception exc)
            {
                // Any exception in the steps above, including creating either driver, is logged
                // and shown, and the application then exits.
                EventLogger.LogMessage("An error occurred while creating instances of Focuser Hub ASCOM Driver. " + exc.Message, TraceLevel.Error);
                CustomErrorBox erBox = new CustomErrorBox("An error occurred while creating the initial instances of the FocusLynx ASCOM Driver. The program cannot continue. Please contact technical support.", exc.Message);
                erBox.ShowDialog();
                Application.Exit();
            }
        }
        #endregion

        #region Startup functions run only once

        /// <summary>
        /// Sets the menu checks from the settings first and attaches the CheckedChanged handlers
        /// after. Assigning the six panel checks therefore does not run
        /// viewItemToolStripMenuItem_CheckStateChanged or save anything.
        /// </summary>
        private void SetDisplayedPanels()
        {
            //sync menu checkboxes with application settings
            positionAndTemperatureToolStripMenuItem.Checked = Settings.Default.DisplayPositionAndTemperature;
            relativeFocusAdjustToolStripMenuItem.Checked = Settings.Default.DisplayRelativeFocusAdjust;
            temperatureCompensationToolStripMenuItem.Checked = Settings.Default.DisplayTempComp;
            absoluteFocusAdjustToolStripMenuItem.Checked = Settings.Default.DisplayAbsoluteFocusAdjust;
            relativeFocusOffsetsToolStripMenuItem.Checked = Settings.Default.DisplayRelativeFocusOffsets;
            absoluteFocusPresetsToolStripMenuItem.Checked = Settings.Default.DisplayAbsoluteFocusPresets;
            
            //If user has neither focuser displayed, show both focusers
            if (!Properties.Settings.Default.ShowFocuser1 && !Properties.Settings.Default.ShowFocuser2)
            {
                // The settings follow the checks, so the first toggle starts from both shown.
                Foc1_CHK.Checked = true;
                Foc2_CHK.Checked = true;
                Properties.Settings.Default.ShowFocuser1 = Properties.Settings.Default.ShowFocuser2 = true;
            }
            else
            {
                Foc1_CHK.Checked = Properties.Settings.Default.ShowFocuser1;
                Foc2_CHK.Checked = Properties.Settings.Default.ShowFocuser2;
            }

            //Toggle the panel based on the preferences
            positionAndTemperatureToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
            relativeFocusAdjustToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
            temperatureCompensationToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
            absoluteFocusAdjustToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
            relativeFocusOffsetsToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
            absoluteFocusPresetsToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;
            syncHomeButtonToolStripMenuItem.CheckedChanged += viewItemToolStripMenuItem_CheckStateChanged;            
            
            // These handlers hang on CheckedChanged, not Click. They therefore also run when code
            // sets Checked, as UpdateDisplayedControls and showAllToolStripMenuItem_Click do.
            Foc1_CHK.CheckedChanged += Foc1_CHK_Click;
            Foc2_CHK.CheckedChanged += Foc2_CHK_Click;

            //Toggle the always on top setting
            alwaysOnTopToolStripMenuItem.CheckedChanged += alwaysOnTopToolStripMenuItem_CheckedChanged;
            // The handler is attached before Checked is set. A stored true therefore raises
            // CheckedChanged, which saves the setting and sets TopMost. A stored false matches the
            // designer default and raises nothing.
            alwaysOnTopToolStripMenuItem.Checked = Properties.Settings.Default.AlwaysOnTop;

            if (Properties.Settings.Default.NightMode)
            {
                nightModeToolStripMenuItem.Checked = true;
                // The menu check is set here without a Click event, so
                // nightModeToolStripMenuItem_Click does not toggle the setting back.
                DrawNightMode();
            }

            // Must come after the Foc checks are set, because the column layout is chosen from
            // those checks.
            UpdateDisplayedControls();
        }

        //Sets the panels to display based on settings and control states
        private void UpdateDisplayedControls()
        {
            // Both panels are hidden and their display flags set inside this try. The empty catch
            // swallows any failure there, and the layout step below runs anyway.
            try
            {
                //use try incase form hasn't been loaded yet
                focuserControl1.Hide();
                focuserControl2.Hide();

                //sync menu checkboxes with application settings
                focuserControl1.DisplayPositionAndTemperature = focuserControl2.DisplayPositionAndTemperature = positionAndTemperatureToolStripMenuItem.Checked = Settings.Default.DisplayPositionAndTemperature;
                // Each chained assignment runs right to left: the setting goes to the menu check,
                // then to both panels. If that changes a check,
                // viewItemToolStripMenuItem_CheckStateChanged stores all checks and calls this
                // method again. By then the settings already match the checks, so the nested call
                // changes nothing more.
                focuserControl1.DisplayRelativeFocusAdjust = focuserControl2.DisplayRelativeFocusAdjust = relativeFocusAdjustToolStripMenuItem.Checked = Settings.Default.DisplayRelativeFocusAdjust;
                focuserControl1.DisplayTemperatureCompensation = focuserControl2.DisplayTemperatureCompensation = temperatureCompensationToolStripMenuItem.Checked = Settings.Default.DisplayTempComp;
                focuserControl1.DisplayAbsoluteFocusAdjust = focuserControl2.DisplayAbsoluteFocusAdjust = absoluteFocusAdjustToolStripMenuItem.Checked = Settings.Default.DisplayAbsoluteFocusAdjust;
                focuserControl1.DisplayRelativeFocusOffsets = focuserControl2.DisplayRelativeFocusOffsets = relativeFocusOffsetsToolStripMenuItem.Checked = Settings.Default.DisplayRelativeFocusOffsets;
                focuserControl1.DisplayAbsoluteFocusPresets = focuserControl2.DisplayAbsoluteFocusPresets = absoluteFocusPresetsToolStripMenuItem.Checked = Settings.Default.DisplayAbsoluteFocusPresets;
                focuserControl1.DisplaySyncHomeBtn = focuserControl2.DisplaySyncHomeBtn = syncHomeButtonToolStripMenuItem.Checked = Settings.Default.DisplaySyncHomeBtn;
                
                // Called after all seven flags are set, so each panel sizes itself for the
                // sections it now shows.
                focuserControl1.SetFormHeight();
                focuserControl2.SetFormHeight();
            }
            catch { }

            //Are we showing both sets of focuser controls?
            if (Foc1_CHK.Checked && Foc2_CHK.Checked)
            {
                focuserControl1.Show();
                focuserControl2.Show();
                // The columns are percent-sized by the designer. 50/50 splits the table evenly,
                // and 0/100 gives one panel the whole width.
                tableLayoutPanel1.ColumnStyles[0].Width = 50;
                tableLayoutPanel1.ColumnStyles[1].Width = 50;
            }
            else //show only one focuser
            {
                if (!Foc1_CHK.Checked && !Foc2_CHK.Checked) //both unchecked
                {
                    // This branch changes no column widths. Once Foc1_CHK_Click is attached, this
                    // assignment raises CheckedChanged and the layout is left to that handler.
                    Foc1_CHK.Checked = true;
                }
                else if (!Foc1_CHK.Checked) //focuser 1 unchecked
                {
                    // Example: focuser 1 unchecked and focuser 2 checked gives column 0 a width of
                    // 0 with its panel hidden, and column 1 a width of 100 with focuser 2 shown.
                    tableLayoutPanel1.ColumnStyles[0].Width = 0;
                    focuserControl1.Hide();
                    tableLayoutPanel1.ColumnStyles[1].Width = 100;
                    focuserControl2.Show();
                }
                else if (!Foc2_CHK.Checked) //focuser 2 unchecked
                {
                    tableLayoutPanel1.ColumnStyles[1].Width = 0;
                    focuserControl2.Hide();
                    tableLayoutPanel1.ColumnStyles[0].Width = 100;
                    focuserControl1.Show();
                }
            }
        }

        //runs after form display
        private void Form1_Shown(object sender, EventArgs e)
        {
            //start UI monitoring loop
            statusUpdateTimer.Enabled = true;

            //check for available software update, threaded to keep things moving
            newVersionChecker.NewVersionDetected += newVersionChecker_NewVersionDetected;
            // Subscribed before the worker starts, so a result from the boot check reaches the
            // handler. NotifyNewVersion is still false here, so that handler only sets the status
            // label and shows the balloon.
            backgroundWorkerNVD.RunWorkerAsync();
            
            //New Thread to run firmware update check
            backgroundWorkerNFV.RunWorkerAsync();
        }
        
        //Thread this
        private void CheckForNewFirmwareVersion()
        {
            try
            {
                string resultData = String.Empty;

                // The check runs on its own thread, so the calling worker's DoWork returns as soon
                // as the thread starts. CancelAsync on that worker does not reach this thread.
                Thread updateThread = new Thread(() =>
                {
                    // Marked as background so this thread does not keep the process alive after
                    // the form closes.
                    Thread.CurrentThread.IsBackground = true;

                    if (!newVersionCheckerFirmware.GetLatestVersionInfo("FocusLynxFirmware2", out latestFirmwareVersion, out resultData))
                    {
                        latestFirmwareVersion = new Version("0.0.0.0");
                    }
                    
                });

                // The catch below covers only creating and starting the thread, not exceptions
                // thrown inside the lambda.
                updateThread.Start();
            }
            catch (Exception exc)
            {
                // A failure here opens a modal error box on whichever thread called this method.
                LogAndDisplayException("New Version Checker Failure", exc);
            }
        }
        
        #endregion

        #region Exit Logic

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                //get rid of update checker threads
                newVersionChecker.NewVersionDetected -= newVersionChecker_NewVersionDetected;
                // The handler is detached first, so a version check that completes during shutdown
                // does not show a form or touch the status label.
                backgroundWorkerNVD.CancelAsync();
                backgroundWorkerNFV.CancelAsync();

                //get rid of FocuserControl status and dropdown threads
                focuserControl1.CloseControl();
                focuserControl2.CloseControl();
            }
            catch { }

            //save user settings
            Settings.Default.Save();

            //stop main thread
            statusUpdateTimer.Enabled = false;
        }
        
        #endregion

        #region UI display logic

        //update timer event (status updates)
        private void statusUpdateTimer_Tick(object sender, EventArgs e)
        {
            // Form Timer ticks run on the UI thread, so everything here, including the driver
            // calls, runs on that thread.
            try
            {
                //pause new thread creation and update screen
                statusUpdateTimer.Enabled = false;
                // The timer stays off while the panels update, so a slow driver call cannot stack
                // ticks. Invoke called from the UI thread runs the method synchronously.
                this.Invoke(new statusUpdator(focuserControl1.UpdateStatusFocuser));

                //if showing focuser 2 info update it also
                if (Properties.Settings.Default.ShowFocuser2)
                {
                    // Focuser 2 is polled only while its panel is shown, whereas focuser 1 is
                    // polled on every tick.
                    this.Invoke(new statusUpdator(focuserControl2.UpdateStatusFocuser));
                }

                // Restarted before the connection check. An exception thrown by either Connected
                // call is still handled below and restarts the timer again.
                statusUpdateTimer.Enabled = true;

                //Check for either focuser to be connected to the PC
                if (focuserControl1.myFocuser.Connected || focuserControl2.myFocuser.Connected)
                {
                    StatusLabel.Text = "Hub Connected!";
                }
                else
                {
                    StatusLabel.Text = "Hub Not Connected";
                }
            }
            catch (Exception exc)
            {
                // The message text is the only thing used to tell a dead driver server apart from
                // other status errors.
                if (exc.Message.Contains("The RPC server is unavailable")) //call raised when driver is disconnected
                {
                    //Exception server is dead
                    statusUpdateTimer.Enabled = false;
                    LogAndDisplayException("Local server has encountered a fatal error. Please restart FocusLynx Commander.", exc);
                    // In this case polling stays stopped and the form is disposed after the error
                    // box closes.
                    this.Dispose();
                }
                else
                {
                    // Any other error is shown and polling resumes, so a fault that repeats brings
                    // up a box on each tick.
                    LogAndDisplayException("Status Updater Error", exc);
                    statusUpdateTimer.Enabled = true;
                }
            }
        }

        //show focuser 1 driver setup
        private void setupFocuser1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The main form is hidden while the driver's setup dialog is open, and finally shows
            // it again even if the dialog fails to start.
            this.Hide();
            try { focuserControl1.FocuserSetupDialogDisplay(); }
            catch
            {
                MessageBox.Show("Error starting setup dialog.");
            }
            finally { this.Show(); }
        }

        //show focuser 2 driver setup
        private void setupFocuser2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same as focuser 1, but using focuser 2's driver.
            this.Hide();
            try { focuserControl2.FocuserSetupDialogDisplay(); }
            catch
            {
                MessageBox.Show("Error starting setup dialog.");
            }
            finally { this.Show(); }
        }

        //toggles settings and UI panels
        private void viewItemToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
            // Stores all seven checks, not just the sender's, so one handler serves every View
            // item. UpdateDisplayedControls then pushes them to the panels, and the save comes
            // last.
            Settings.Default.DisplayPositionAndTemperature = positionAndTemperatureToolStripMenuItem.Checked;
            Settings.Default.DisplayRelativeFocusAdjust = relativeFocusAdjustToolStripMenuItem.Checked;
            Settings.Default.DisplayTempComp = temperatureCompensationToolStripMenuItem.Checked;
            Settings.Default.DisplayAbsoluteFocusAdjust = absoluteFocusAdjustToolStripMenuItem.Checked;
            Settings.Default.DisplayRelativeFocusOffsets = relativeFocusOffsetsToolStripMenuItem.Checked;
            Settings.Default.DisplayAbsoluteFocusPresets = absoluteFocusPresetsToolStripMenuItem.Checked;
            Settings.Default.DisplaySyncHomeBtn = syncHomeButtonToolStripMenuItem.Checked;
            UpdateDisplayedControls();
            Settings.Default.Save();
        }

        //exit
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        
        //toggles the view menu items
        private void showAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each assignment that changes a check raises CheckedChanged and a full settings store
            // and redraw. Items that were already checked raise nothing.
            positionAndTemperatureToolStripMenuItem.Checked = true;
            relativeFocusAdjustToolStripMenuItem.Checked = true;
            temperatureCompensationToolStripMenuItem.Checked = true;
            absoluteFocusAdjustToolStripMenuItem.Checked = true;
            relativeFocusOffsetsToolStripMenuItem.Checked = true;
            absoluteFocusPresetsToolStripMenuItem.Checked = true;
            syncHomeButtonToolStripMenuItem.Checked = true;
            
            //Only do this once on click as there will be no change needed
            if (!Foc1_CHK.Checked) { Foc1_CHK.Checked = true; }
            if (!Foc2_CHK.Checked) { Foc2_CHK.Checked = true; }
        }

        //always on top
        void alwaysOnTopToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            // Runs both when the user clicks the item and when SetDisplayedPanels restores a
            // stored true.
            Settings.Default.AlwaysOnTop = alwaysOnTopToolStripMenuItem.Checked;
            Settings.Default.Save();
            this.TopMost = alwaysOnTopToolStripMenuItem.Checked;
        }

        //display about box
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new, modeless About box is created on every click, so several can be open at once.
            AboutBox1 m = new AboutBox1();
            m.Show();
        }

        private void connectF1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These four items only forward to the matching panel, which handles the connection
            // itself.
            focuserControl1.ConnectFocuser();
        }

        private void connectF2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            focuserControl2.ConnectFocuser();
        }

        private void disconnectF1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            focuserControl1.DisconnectFocuser();
        }

        private void disconnectF2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            focuserControl2.DisconnectFocuser();
        }
        
        //this should catch any part of the driver failure stream
        public void LogAndDisplayException(string extraMessage, Exception exc)
        {
            // Only the innermost exception's message goes into the short text. Example:
            // "Bootloader Failure" with an exception that wraps one saying "Port busy" gives
            // "Bootloader Failure: Port busy".
            String exceptionText = extraMessage + ": ";
            Exception innermost = exc;
            while (innermost.InnerException != null)
                innermost = innermost.InnerException;
            exceptionText = exceptionText + innermost.Message;

            // The log and the error box's detail text both get the full exception, including the
            // outer layers.
            EventLogger.LogMessage(exc); //for full detail write to log file

            //Show on display
            CustomErrorBox errorForm = new CustomErrorBox(exceptionText, exc.ToString());
            // Modal. When called from backgroundWorkerNVD_DoWork, the box is shown from the
            // worker's thread.
            errorForm.ShowDialog();
        }
        
        
        //open the firmware bootloader
        private void openFirmwareBootloaderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Status polling is paused so the timer does not call the driver while the upgrade
                // dialog is using it.
                statusUpdateTimer.Enabled = false;
                // Only focuser 1's driver is asked and handed to the upgrade dialog. The driver's
                // connection-type text must contain "Serial".
                if (!focuserControl1.myFocuser.Action("GetConnectionType", "").Contains("Serial"))
                    MessageBox.Show("The bootloader requires that the FocusLynx controller is setup to connect using the Serial (RS-232) interface. You must change the connection method to Serial and select the correct COM port before entering the Firmware Upgrade Assistant", "Wrong Connection Method", MessageBoxButtons.OK, MessageBoxIcon.Error);
                else
                    //open bootloader dialog passing it the driver object
                    using (Firmware_Upgrade_Assistant m = new Firmware_Upgrade_Assistant(focuserControl1.myFocuser))
                    {
                        //pass it the driver object and hide the FocusLynx Commander form
                        this.Hide();
                        // Modal, so the finally block below runs only after the dialog has closed
                        // and been disposed.
                        m.ShowDialog();
                    }

            }
            catch (Exception exc) { LogAndDisplayException("Bootloader Failure", exc); }
            finally { this.Show();
                // Runs on every path, including the wrong-connection message and any exception, so
                // the form always returns and polling always restarts.
                statusUpdateTimer.Enabled = true;
            }
        }

        //open the temperature compensation wizard for focuser 1
        private void focuser1ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // An owned form whose Name equals the nickname the driver reports counts as an
                // already open wizard. The checks run in order: open wizard, connection, then
                // temperature probe.
                foreach (Form f in this.OwnedForms)
                {
                    if (f.Name == focuserControl1.myFocuser.Action("GetDeviceNickname", ""))
                    {
                        MessageBox.Show("The Temp Comp Wizard for Focuser 1 is already open.", "Can't Open Again");
                        return;
                    }
                }
                if (!focuserControl1.myFocuser.Connected)
                {
                    MessageBox.Show("You must connect to Focuser 1 before you can start the Temp Comp Wizard.", "Not Connected");
                    return;
                }
                
                if (!focuserControl1.myFocuser.TempCompAvailable)
                {
                    MessageBox.Show("The Focuser 1 does not have a temperature probe attached. Please connect the probe and try again.", "No Probe");
                    return;
                }

                TempCompWizard myForm = new TempCompWizard(focuserControl1.myFocuser);
                // Passing this as owner puts the wizard into OwnedForms, which is what the
                // duplicate check above looks through.
                myForm.Show(this);
            }
            catch (Exception exc) { LogAndDisplayException("Temperature Compensation Wizard Failure", exc); }

        }

        //open the temperature compensation wizard for focuser 2
        private void focuser2ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            try
            {
                // Mirrors the focuser 1 handler, using focuser 2's driver and messages.
                foreach (Form f in this.OwnedForms)
                {
                    if (f.Name == focuserControl2.myFocuser.Action("GetDeviceNickname", ""))
                    {
                        MessageBox.Show("The Temp Comp Wizard for Focuser 2 is already open.","Can't Open Again");
                        return;
                    }
                }
                if (!focuserControl2.myFocuser.Connected)
                {
                    MessageBox.Show("You must connect to Focuser 2 before you can start the Temp Comp Wizard.","Not Connected");
                    return;
                }
                
                if (!focuserControl2.myFocuser.TempCompAvailable)
                {
                    MessageBox.Show("Focuser 2 does not have a temperature probe attached. Please connect the probe and try again.", "No Probe");
                    return;
                }

                TempCompWizard myForm = new TempCompWizard(focuserControl2.myFocuser);
                myForm.Show(this);
            }
            catch (Exception exc) { LogAndDisplayException("Temperature Compensation Wizard Failure", exc); }
        }

        //Check for updates to software
        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Set before the check so the NewVersionDetected handler shows its results form. It
            // stays true for the rest of the session.
            NotifyNewVersion = true;

            try
            {
                EventLogger.LogMessage("User requested check for available software updates...", TraceLevel.Info);

                //Force it to go look for a new version
                newVersionChecker.CheckForNewVersion(Assembly.GetExecutingAssembly(), "FocusLynxSoftware", true, Resources.FocusLynx);

            }
            catch (Exception exc) { LogAndDisplayException("Update Checker Failure", exc); }

            // The firmware check runs as well, whether or not the software check threw.
            CheckForNewFirmwareVersion();
        }

        //event handler for the check for new version class, displays a form if one was found
        void newVersionChecker_NewVersionDetected(object sender, EventArgs e)
        {
            // Boot checks leave this false, so their results form is never shown. The sender is
            // the checker's own results form.
            if (NotifyNewVersion)
            {
                try
                {
                    EventLogger.LogMessage("NewVersionChecker event handler called. Displaying results form",System.Diagnostics.TraceLevel.Info);
                    ((Form)sender).ShowDialog();
                }
                catch
                {
                    //ignore if the form has been closed early.
                }
            }

            //Notification for driver update
            if (newVersionChecker.NewVersionDetectedCache)
            {
                // Independent of NotifyNewVersion, so a boot check that finds an update still
                // shows the label and the balloon.
                UpdateAvailableStatusLabel.Visible = true;
                Displaynotify("Update Available", "A driver update is available. Press Help -> Check for Updates for details.");
                
            }

        }

        private void documentationToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // Cuts the assembly folder just after the first case-sensitive "FocusLynx" (9
                // characters). Example: C:\Apps\FocusLynx\bin has its match at index 8, so the
                // first 17 characters, C:\Apps\FocusLynx, are kept and
                // \Documentation\FocusLynx.chm is appended. With no match, IndexOf returns -1 and
                // the first 8 characters are kept.
                string assemblyLocation = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                int folderNameStart = assemblyLocation.IndexOf("FocusLynx");
                assemblyLocation = assemblyLocation.Substring(0, (folderNameStart + 9));

                //Assuming a match at this point else exception
                assemblyLocation += @"\Documentation\FocusLynx.chm";

                //Kick off process
                Process proc = new Process();
                // The .chm path is started as the process file name, so the manual opens in a
                // separate process.
                proc.StartInfo.FileName = assemblyLocation;
                proc.Start();
                
            }
            catch(Exception exc)
            {
                LogAndDisplayException("Documentation Load Failure", exc);
            }
        }

        //Store the forms Height and Width any time it gets sized
        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            // Saved at the end of each user resize. The constructor applies this size on the next
            // start.
            Settings.Default.FormHeight = this.Size.Height;
            Settings.Default.FormWidth = this.Size.Width;
            Settings.Default.Save();
        }

        //Step size wizard
        private void focuser1ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Each click opens a new modeless Step Size Wizard once the driver exists and is
            // connected. Unlike the Temp Comp Wizard, there is no check for one already open.
            if (focuserControl1.myFocuser != null)
            {
                if (focuserControl1.myFocuser.Connected)
                {
                    StepSizeWizard myForm = new StepSizeWizard(focuserControl1.myFocuser);
                    myForm.Show();
                }
                else
                    MessageBox.Show("You must be connected in order to use the Step Size Wizard.");
            }
            else
                MessageBox.Show("You must be connected in order to use the Step Size Wizard.");
        }

        private void Foc1_CHK_Click(object sender, EventArgs e)
        {
            // The settings track the checks, so they show the state before this change. Example:
            // with both shown, unchecking focuser 1 reaches the else branch and sets ShowFocuser1
            // false. Unchecking focuser 2 next finds ShowFocuser2 true and ShowFocuser1 false, so
            // the check is put back.
            if (Properties.Settings.Default.ShowFocuser1 && !Properties.Settings.Default.ShowFocuser2)  //user tries to uncheck the only displayed focuser
            {
                // Detached while the check is put back, so this handler does not run again.
                Foc1_CHK.CheckedChanged -= Foc1_CHK_Click;
                Foc1_CHK.Checked = true;
                Foc1_CHK.CheckedChanged += Foc1_CHK_Click;
                MessageBox.Show("You cannot disable both focuser displays.", "Focuser Display Error");
            }
            else
            {
                // The setting is inverted rather than read from the check. This keeps the two
                // equal only as long as every change of the check passes through this handler.
                Properties.Settings.Default.ShowFocuser1 = !Properties.Settings.Default.ShowFocuser1;    //invert our preference
                Properties.Settings.Default.Save();
                UpdateDisplayedControls();
            }
        }

        private void Foc2_CHK_Click(object sender, EventArgs e)
        {
            // Mirrors Foc1_CHK_Click with the roles of the two focusers swapped, including
            // detaching the handler while the check is restored.
            if (Properties.Settings.Default.ShowFocuser2 && !Properties.Settings.Default.ShowFocuser1)  //user tries to uncheck the only displayed focuser
            {
                Foc2_CHK.CheckedChanged -= Foc2_CHK_Click;
                Foc2_CHK.Checked = true;
                Foc2_CHK.CheckedChanged += Foc2_CHK_Click;
                MessageBox.Show("You cannot disable both focuser displays.", "Focuser Display Error");
            }
            else
            {
                // After saving, UpdateDisplayedControls recomputes the column widths and which
                // panels are visible.
                Properties.Settings.Default.ShowFocuser2 = !Properties.Settings.Default.ShowFocuser2;    //invert our preference
                Properties.Settings.Default.Save();
                UpdateDisplayedControls();
            }
        }

        private void focuser2ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Same as the focuser 1 Step Size Wizard, using focuser 2's driver.
            if (focuserControl2.myFocuser != null)
            {
                if (focuserControl2.myFocuser.Connected)
                {
                    StepSizeWizard myForm = new StepSizeWizard(focuserControl2.myFocuser);
                    myForm.Show();
                }
                else
                    MessageBox.Show("You must be connected in order to use the Step Size Wizard.");
            }
            else
                MessageBox.Show("You must be connected in order to use the Step Size Wizard.");
        }

        private void Displaynotify(string title, string text)
        {
            try
            {
                // The icon and text are set on every call before showing, so the tray icon is
                // ready even for the first notification.
                FocusLynxAlerts.Icon = Properties.Resources.FocusLynx;
                FocusLynxAlerts.Text = "FocusLynx Message System";
                FocusLynxAlerts.Visible = true;

                //Configure the popup
                FocusLynxAlerts.BalloonTipTitle = title;
                FocusLynxAlerts.BalloonTipText = text;
                // The argument is the balloon timeout in milliseconds. Display errors are only
                // logged, never shown in a box.
                FocusLynxAlerts.ShowBalloonTip(1000); //time in ms to hide
            }
            catch (Exception e)
            {
                EventLogger.LogMessage("Error displaying notification" + e, TraceLevel.Error);
            }
        }

        private void nightModeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Toggles the stored flag and mirrors it into the menu check. DrawNightMode reads the
            // flag, so the flag must be set before that call.
            Properties.Settings.Default.NightMode = !Properties.Settings.Default.NightMode;
            nightModeToolStripMenuItem.Checked = Properties.Settings.Default.NightMode;
            Properties.Settings.Default.Save();

            DrawNightMode();
        }

        private void DrawNightMode()
        {
            //Disable the focuser controls
            focuserControl1.Hide();
            focuserControl2.Hide();
            // Both panels are hidden while colors change, and finally shows both again, including
            // a panel the focuser selection had hidden.
            try
            {
                // The lambda runs for each control ForAllControls visits. Each visit also calls
                // SetNightMode on both panels with the same flag.
                ColorChangingControls.ForAllControls(this, c =>
                {
                    if (Properties.Settings.Default.NightMode)
                    {
                        ColorChangingControls.SetColorMode(c, ColorModes.NightMode);
                        focuserControl1.SetNightMode(true);
                        focuserControl2.SetNightMode(true);
                    }
                    else
                    {
                        ColorChangingControls.SetColorMode(c, ColorModes.Default);
                        focuserControl1.SetNightMode(false);
                        focuserControl2.SetNightMode(false);
                    }
                });
            }
            finally { focuserControl1.Show(); focuserControl2.Show(); }

        }

        private void RaiseFirmwareMessage(object sender, FocuserFirmwareVersion ffv)
        {
            // Adapts the FocuserConnectedEvent signature and passes only the firmware version on.
            CheckForFirmwareMessages(ffv);
        }

        private void CheckForFirmwareMessages(FocuserFirmwareVersion ffv)
        {
            switch (ffv.DeviceType)
            {
                // Device types OD, OI and OJ must have at least 2.2.2.0. Any other type must have
                // at least 2.2.0.0.
                case "OD": //Hub2 and greater
                case "OI": //FLM
                case "OJ": //FLI

                    if (ffv.FirmwareVersion < new Version("2.2.2.0"))
                    {
                        //Update all for critical update
                        MessageBox.Show("Notice: There is a critical firmware update for this model of focuser. Please update your firmware to the latest version with the Upgrade Firmware option in the File Menu.");
                        return;
                    }
                    break;

                default:
                    if (ffv.FirmwareVersion < new Version("2.2.0.0"))
                    {
                        //Update critical firmware and new features message.
                        Displaynotify("Firmware Update Available", "Notice: There is a firmware update for this model of focuser. Please update your firmware to the latest version with the Upgrade Firmware option in the File Menu.");
                        return;
                    }
                    break;
            }

            //Checks for firmware update
            if (ffv.FirmwareVersion.CompareTo(latestFirmwareVersion) < 0)
            {
                //Update critical firmware and new features message.
                Displaynotify("Firmware Update Available", "Notice: There is a firmware update for this model of focuser. Please update your firmware to the latest version with the Upgrade Firmware option in the File Menu.");
            }
        }

        //Thread this as to not slow the load drastically
        private void backgroundWorkerNVD_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // The false argument makes this boot check a non-forced one, unlike the Check For
                // Updates click, which passes true. Any result comes back through
                // newVersionChecker_NewVersionDetected.
                newVersionChecker.CheckForNewVersion(Assembly.GetExecutingAssembly(), "FocusLynxSoftware", false, Resources.FocusLynx);
            }
            catch (Exception exc)
            {
                LogAndDisplayException("New Version Checker Failure", exc);
            }

        }

        private void backgroundWorkerNFV_DoWork(object sender, DoWorkEventArgs e)
        {
            // Only starts the firmware thread, so this worker finishes almost at once while the
            // version lookup continues on that thread.
            CheckForNewFirmwareVersion();
        }

        #endregion
    }
}
