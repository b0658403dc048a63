namespace FocusLynx_Commander
{
    partial class TestCommander
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TestCommander));
            this.statusUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.deviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.stepSizeWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.focuser1ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.focuser2ToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.openTempCompWizardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.focuser1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.focuser2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.openFirmwareBootloaderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.focuser1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new ExtendedToolStripSeparator();
            this.focuser2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setupToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem2 = new System.Windows.Forms.ToolStripMenuItem();
            this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.showAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new ExtendedToolStripSeparator();
            this.positionAndTemperatureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relativeFocusAdjustToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.temperatureCompensationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.syncHomeButtonToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.absoluteFocusAdjustToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.relativeFocusOffsetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.absoluteFocusPresetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new ExtendedToolStripSeparator();
            this.Foc1_CHK = new System.Windows.Forms.ToolStripMenuItem();
            this.Foc2_CHK = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new ExtendedToolStripSeparator();
            this.alwaysOnTopToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.nightModeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.documentationToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.UpdateAvailableStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.FocusLynxAlerts = new System.Windows.Forms.NotifyIcon(this.components);
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.focuserControl2 = new FocuserControl();
            this.focuserControl1 = new FocuserControl();
            this.backgroundWorkerNVD = new System.ComponentModel.BackgroundWorker();
            this.backgroundWorkerNFV = new System.ComponentModel.BackgroundWorker();
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusUpdateTimer
            // 
            this.statusUpdateTimer.Tick += new System.EventHandler(this.statusUpdateTimer_Tick);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.deviceToolStripMenuItem,
            this.focuser1ToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Padding = new System.Windows.Forms.Padding(4, 2, 0, 2);
            this.menuStrip1.Size = new System.Drawing.Size(479, 24);
            this.menuStrip1.TabIndex = 32;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // deviceToolStripMenuItem
            // 
            this.deviceToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exitToolStripMenuItem,
            this.stepSizeWizardToolStripMenuItem,
            this.openTempCompWizardToolStripMenuItem,
            this.openFirmwareBootloaderToolStripMenuItem});
            this.deviceToolStripMenuItem.Name = "deviceToolStripMenuItem";
            this.deviceToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.deviceToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.BackColor = System.Drawing.SystemColors.Control;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // stepSizeWizardToolStripMenuItem
            // 
            this.stepSizeWizardToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.focuser1ToolStripMenuItem2,
            this.focuser2ToolStripMenuItem2});
            this.stepSizeWizardToolStripMenuItem.Name = "stepSizeWizardToolStripMenuItem";
            this.stepSizeWizardToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.stepSizeWizardToolStripMenuItem.Text = "Step Size Wizard";
            // 
            // focuser1ToolStripMenuItem2
            // 
            this.focuser1ToolStripMenuItem2.Name = "focuser1ToolStripMenuItem2";
            this.focuser1ToolStripMenuItem2.Size = new System.Drawing.Size(133, 22);
            this.focuser1ToolStripMenuItem2.Text = "Focuser 1...";
            this.focuser1ToolStripMenuItem2.Click += new System.EventHandler(this.focuser1ToolStripMenuItem2_Click);
            // 
            // focuser2ToolStripMenuItem2
            // 
            this.focuser2ToolStripMenuItem2.Name = "focuser2ToolStripMenuItem2";
            this.focuser2ToolStripMenuItem2.Size = new System.Drawing.Size(133, 22);
            this.focuser2ToolStripMenuItem2.Text = "Focuser 2...";
            this.focuser2ToolStripMenuItem2.Click += new System.EventHandler(this.focuser2ToolStripMenuItem2_Click);
            // 
            // openTempCompWizardToolStripMenuItem
            // 
            this.openTempCompWizardToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.focuser1ToolStripMenuItem1,
            this.focuser2ToolStripMenuItem1});
            this.openTempCompWizardToolStripMenuItem.Name = "openTempCompWizardToolStripMenuItem";
            this.openTempCompWizardToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openTempCompWizardToolStripMenuItem.Text = "Temp Comp Wizard";
            // 
            // focuser1ToolStripMenuItem1
            // 
            this.focuser1ToolStripMenuItem1.Name = "focuser1ToolStripMenuItem1";
            this.focuser1ToolStripMenuItem1.Size = new System.Drawing.Size(133, 22);
            this.focuser1ToolStripMenuItem1.Text = "Focuser 1...";
            this.focuser1ToolStripMenuItem1.Click += new System.EventHandler(this.focuser1ToolStripMenuItem1_Click);
            // 
            // focuser2ToolStripMenuItem1
            // 
            this.focuser2ToolStripMenuItem1.Name = "focuser2ToolStripMenuItem1";
            this.focuser2ToolStripMenuItem1.Size = new System.Drawing.Size(133, 22);
            this.focuser2ToolStripMenuItem1.Text = "Focuser 2...";
            this.focuser2ToolStripMenuItem1.Click += new System.EventHandler(this.focuser2ToolStripMenuItem1_Click);
            // 
            // openFirmwareBootloaderToolStripMenuItem
            // 
            this.openFirmwareBootloaderToolStripMenuItem.Name = "openFirmwareBootloaderToolStripMenuItem";
            this.openFirmwareBootloaderToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openFirmwareBootloaderToolStripMenuItem.Text = "Upgrade Firmware...";
            this.openFirmwareBootloaderToolStripMenuItem.Click += new System.EventHandler(this.openFirmwareBootloaderToolStripMenuItem_Click);
            // 
            // focuser1ToolStripMenuItem
            // 
            this.focuser1ToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem1,
            this.setupToolStripMenuItem,
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripSeparator3,
            this.focuser2ToolStripMenuItem,
            this.setupToolStripMenuItem1,
            this.connectToolStripMenuItem2,
            this.disconnectToolStripMenuItem2});
            this.focuser1ToolStripMenuItem.Name = "focuser1ToolStripMenuItem";
            this.focuser1ToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.focuser1ToolStripMenuItem.Text = "Focusers";
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.toolStripMenuItem1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(133, 22);
            this.toolStripMenuItem1.Text = "Focuser 1:";
            // 
            // setupToolStripMenuItem
            // 
            this.setupToolStripMenuItem.Name = "setupToolStripMenuItem";
            this.setupToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.setupToolStripMenuItem.Text = "Setup...";
            this.setupToolStripMenuItem.Click += new System.EventHandler(this.setupFocuser1ToolStripMenuItem_Click);
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.connectToolStripMenuItem.Text = "Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectF1ToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.disconnectToolStripMenuItem.Text = "Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectF1ToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(130, 6);
            // 
            // focuser2ToolStripMenuItem
            // 
            this.focuser2ToolStripMenuItem.BackColor = System.Drawing.SystemColors.ControlDark;
            this.focuser2ToolStripMenuItem.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            this.focuser2ToolStripMenuItem.Name = "focuser2ToolStripMenuItem";
            this.focuser2ToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.focuser2ToolStripMenuItem.Text = "Focuser 2:";
            // 
            // setupToolStripMenuItem1
            // 
            this.setupToolStripMenuItem1.Name = "setupToolStripMenuItem1";
            this.setupToolStripMenuItem1.Size = new System.Drawing.Size(133, 22);
            this.setupToolStripMenuItem1.Text = "Setup...";
            this.setupToolStripMenuItem1.Click += new System.EventHandler(this.setupFocuser2ToolStripMenuItem_Click);
            // 
            // connectToolStripMenuItem2
            // 
            this.connectToolStripMenuItem2.Name = "connectToolStripMenuItem2";
            this.connectToolStripMenuItem2.Size = new System.Drawing.Size(133, 22);
            this.connectToolStripMenuItem2.Text = "Connect";
            this.connectToolStripMenuItem2.Click += new System.EventHandler(this.connectF2ToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem2
            // 
            this.disconnectToolStripMenuItem2.Name = "disconnectToolStripMenuItem2";
            this.disconnectToolStripMenuItem2.Size = new System.Drawing.Size(133, 22);
            this.disconnectToolStripMenuItem2.Text = "Disconnect";
            this.disconnectToolStripMenuItem2.Click += new System.EventHandler(this.disconnectF2ToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showAllToolStripMenuItem,
            this.toolStripSeparator1,
            this.positionAndTemperatureToolStripMenuItem,
            this.relativeFocusAdjustToolStripMenuItem,
            this.temperatureCompensationToolStripMenuItem,
            this.syncHomeButtonToolStripMenuItem,
            this.absoluteFocusAdjustToolStripMenuItem,
            this.relativeFocusOffsetsToolStripMenuItem,
            this.absoluteFocusPresetsToolStripMenuItem,
            this.toolStripSeparator4,
            this.Foc1_CHK,
            this.Foc2_CHK,
            this.toolStripSeparator2,
            this.alwaysOnTopToolStripMenuItem,
            this.nightModeToolStripMenuItem});
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.viewToolStripMenuItem.Text = "View";
            // 
            // showAllToolStripMenuItem
            // 
            this.showAllToolStripMenuItem.Name = "showAllToolStripMenuItem";
            this.showAllToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.showAllToolStripMenuItem.Text = "Show All";
            this.showAllToolStripMenuItem.Click += new System.EventHandler(this.showAllToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(220, 6);
            // 
            // positionAndTemperatureToolStripMenuItem
            // 
            this.positionAndTemperatureToolStripMenuItem.Checked = true;
            this.positionAndTemperatureToolStripMenuItem.CheckOnClick = true;
            this.positionAndTemperatureToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.positionAndTemperatureToolStripMenuItem.Name = "positionAndTemperatureToolStripMenuItem";
            this.positionAndTemperatureToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.positionAndTemperatureToolStripMenuItem.Text = "Position and Temperature";
            // 
            // relativeFocusAdjustToolStripMenuItem
            // 
            this.relativeFocusAdjustToolStripMenuItem.Checked = true;
            this.relativeFocusAdjustToolStripMenuItem.CheckOnClick = true;
            this.relativeFocusAdjustToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.relativeFocusAdjustToolStripMenuItem.Name = "relativeFocusAdjustToolStripMenuItem";
            this.relativeFocusAdjustToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.relativeFocusAdjustToolStripMenuItem.Text = "Relative Focus Adjust";
            // 
            // temperatureCompensationToolStripMenuItem
            // 
            this.temperatureCompensationToolStripMenuItem.Checked = true;
            this.temperatureCompensationToolStripMenuItem.CheckOnClick = true;
            this.temperatureCompensationToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.temperatureCompensationToolStripMenuItem.Name = "temperatureCompensationToolStripMenuItem";
            this.temperatureCompensationToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.temperatureCompensationToolStripMenuItem.Text = "Temperature Compensation";
            // 
            // syncHomeButtonToolStripMenuItem
            // 
            this.syncHomeButtonToolStripMenuItem.Checked = true;
            this.syncHomeButtonToolStripMenuItem.CheckOnClick = true;
            this.syncHomeButtonToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.syncHomeButtonToolStripMenuItem.Name = "syncHomeButtonToolStripMenuItem";
            this.syncHomeButtonToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.syncHomeButtonToolStripMenuItem.Text = "Sync / Home Button";
            // 
            // absoluteFocusAdjustToolStripMenuItem
            // 
            this.absoluteFocusAdjustToolStripMenuItem.Checked = true;
            this.absoluteFocusAdjustToolStripMenuItem.CheckOnClick = true;
            this.absoluteFocusAdjustToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.absoluteFocusAdjustToolStripMenuItem.Name = "absoluteFocusAdjustToolStripMenuItem";
            this.absoluteFocusAdjustToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.absoluteFocusAdjustToolStripMenuItem.Text = "Absolute Focus Adjust";
            // 
            // relativeFocusOffsetsToolStripMenuItem
            // 
            this.relativeFocusOffsetsToolStripMenuItem.Checked = true;
            this.relativeFocusOffsetsToolStripMenuItem.CheckOnClick = true;
            this.relativeFocusOffsetsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.relativeFocusOffsetsToolStripMenuItem.Name = "relativeFocusOffsetsToolStripMenuItem";
            this.relativeFocusOffsetsToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.relativeFocusOffsetsToolStripMenuItem.Text = "Relative Focus Offsets";
            // 
            // absoluteFocusPresetsToolStripMenuItem
            // 
            this.absoluteFocusPresetsToolStripMenuItem.Checked = true;
            this.absoluteFocusPresetsToolStripMenuItem.CheckOnClick = true;
            this.absoluteFocusPresetsToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
            this.absoluteFocusPresetsToolStripMenuItem.Name = "absoluteFocusPresetsToolStripMenuItem";
            this.absoluteFocusPresetsToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.absoluteFocusPresetsToolStripMenuItem.Text = "Absolute Focus Presets";
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(220, 6);
            // 
            // Foc1_CHK
            // 
            this.Foc1_CHK.Checked = true;
            this.Foc1_CHK.CheckOnClick = true;
            this.Foc1_CHK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Foc1_CHK.Name = "Foc1_CHK";
            this.Foc1_CHK.Size = new System.Drawing.Size(223, 22);
            this.Foc1_CHK.Text = "Focuser 1";
            // 
            // Foc2_CHK
            // 
            this.Foc2_CHK.Checked = true;
            this.Foc2_CHK.CheckOnClick = true;
            this.Foc2_CHK.CheckState = System.Windows.Forms.CheckState.Checked;
            this.Foc2_CHK.Name = "Foc2_CHK";
            this.Foc2_CHK.Size = new System.Drawing.Size(223, 22);
            this.Foc2_CHK.Text = "Focuser 2";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(220, 6);
            // 
            // alwaysOnTopToolStripMenuItem
            // 
            this.alwaysOnTopToolStripMenuItem.CheckOnClick = true;
            this.alwaysOnTopToolStripMenuItem.Name = "alwaysOnTopToolStripMenuItem";
            this.alwaysOnTopToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.alwaysOnTopToolStripMenuItem.Text = "Always On Top";
            // 
            // nightModeToolStripMenuItem
            // 
            this.nightModeToolStripMenuItem.Name = "nightModeToolStripMenuItem";
            this.nightModeToolStripMenuItem.Size = new System.Drawing.Size(223, 22);
            this.nightModeToolStripMenuItem.Text = "Night Mode";
            this.nightModeToolStripMenuItem.Click += new System.EventHandler(this.nightModeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem,
            this.documentationToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.aboutToolStripMenuItem.Text = "About...";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // documentationToolStripMenuItem
            // 
            this.documentationToolStripMenuItem.Name = "documentationToolStripMenuItem";
            this.documentationToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.documentationToolStripMenuItem.Text = "User Manual...";
            this.documentationToolStripMenuItem.Click += new System.EventHandler(this.documentationToolStripMenuItem_Click);
            // 
            // checkForUpdatesToolStripMenuItem
            // 
            this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
            this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.checkForUpdatesToolStripMenuItem.Text = "Check For Updates...";
            this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.StatusLabel,
            this.toolStripStatusLabel1,
            this.UpdateAvailableStatusLabel});
            this.statusStrip1.Location = new System.Drawing.Point(0, 553);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 10, 0);
            this.statusStrip1.Size = new System.Drawing.Size(479, 22);
            this.statusStrip1.TabIndex = 33;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // StatusLabel
            // 
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(114, 17);
            this.StatusLabel.Text = "Hub Not Connected";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(58, 17);
            this.toolStripStatusLabel1.Text = "                 ";
            // 
            // UpdateAvailableStatusLabel
            // 
            this.UpdateAvailableStatusLabel.Name = "UpdateAvailableStatusLabel";
            this.UpdateAvailableStatusLabel.Size = new System.Drawing.Size(96, 17);
            this.UpdateAvailableStatusLabel.Text = "Update Available";
            this.UpdateAvailableStatusLabel.Visible = false;
            // 
            // FocusLynxAlerts
            // 
            this.FocusLynxAlerts.Text = "notifyIcon1";
            this.FocusLynxAlerts.Visible = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.focuserControl2, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.focuserControl1, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 24);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 529F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(479, 529);
            this.tableLayoutPanel1.TabIndex = 35;
            // 
            // focuserControl2
            // 
            this.focuserControl2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.focuserControl2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.focuserControl2.Location = new System.Drawing.Point(241, 2);
            this.focuserControl2.Margin = new System.Windows.Forms.Padding(2);
            this.focuserControl2.Name = "focuserControl2";
            this.focuserControl2.Size = new System.Drawing.Size(236, 525);
            this.focuserControl2.TabIndex = 1;
            // 
            // focuserControl1
            // 
            this.focuserControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.focuserControl1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.focuserControl1.Location = new System.Drawing.Point(2, 2);
            this.focuserControl1.Margin = new System.Windows.Forms.Padding(2);
            this.focuserControl1.Name = "focuserControl1";
            this.focuserControl1.Size = new System.Drawing.Size(235, 525);
            this.focuserControl1.TabIndex = 0;
            // 
            // backgroundWorkerNVD
            // 
            this.backgroundWorkerNVD.WorkerSupportsCancellation = true;
            this.backgroundWorkerNVD.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerNVD_DoWork);
            // 
            // backgroundWorkerNFV
            // 
            this.backgroundWorkerNFV.WorkerSupportsCancellation = true;
            this.backgroundWorkerNFV.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerNFV_DoWork);
            // 
            // TestCommander
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(479, 575);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "TestCommander";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FocusLynx Commander";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.Shown += new System.EventHandler(this.Form1_Shown);
            this.ResizeEnd += new System.EventHandler(this.Form1_ResizeEnd);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer statusUpdateTimer;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deviceToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem focuser1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem positionAndTemperatureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relativeFocusAdjustToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem temperatureCompensationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem absoluteFocusAdjustToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem relativeFocusOffsetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem absoluteFocusPresetsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem showAllToolStripMenuItem;
        private ExtendedToolStripSeparator toolStripSeparator1;
        private ExtendedToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem alwaysOnTopToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem documentationToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private ExtendedToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem setupToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem openTempCompWizardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openFirmwareBootloaderToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem focuser2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem checkForUpdatesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem focuser1ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem focuser2ToolStripMenuItem1;
        private ExtendedToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem Foc1_CHK;
        private System.Windows.Forms.ToolStripMenuItem Foc2_CHK;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStripMenuItem syncHomeButtonToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem stepSizeWizardToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem focuser1ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem focuser2ToolStripMenuItem2;
        private System.Windows.Forms.ToolStripStatusLabel UpdateAvailableStatusLabel;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.NotifyIcon FocusLynxAlerts;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private FocuserControl focuserControl2;
        private FocuserControl focuserControl1;
        private System.Windows.Forms.ToolStripMenuItem nightModeToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorkerNVD;
        private System.ComponentModel.BackgroundWorker backgroundWorkerNFV;
    }
}
