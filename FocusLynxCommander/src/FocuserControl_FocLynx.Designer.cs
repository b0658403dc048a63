namespace FocusLynx_Commander
{
    partial class FocuserControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.mainLayoutTable = new System.Windows.Forms.TableLayoutPanel();
            this.SyncHomeF1Panel = new System.Windows.Forms.Panel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.SyncHomeF1_BTN = new System.Windows.Forms.Button();
            this.SyncUnitsF1_LBL = new System.Windows.Forms.Label();
            this.FocuserSync = new NUDWithUnits();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.FocuserStepSize = new NUDWithUnits();
            this.labelStepSize = new System.Windows.Forms.Label();
            this.buttonFocuserMoveIn = new System.Windows.Forms.Button();
            this.buttonMoveFocuserOut = new System.Windows.Forms.Button();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.pictureBoxAscom = new System.Windows.Forms.PictureBox();
            this.pictureBoxConnect = new System.Windows.Forms.PictureBox();
            this.pictureBoxLogo = new System.Windows.Forms.PictureBox();
            this.F1AbsoluteMovePanel = new System.Windows.Forms.TableLayoutPanel();
            this.F1Center_Btn = new System.Windows.Forms.Button();
            this.F1GoToBTN = new System.Windows.Forms.Button();
            this.FocuserGoTo = new NUDWithUnits();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.labelFocuserPosDRO = new System.Windows.Forms.Label();
            this.buttonHalt = new System.Windows.Forms.Button();
            this.labelTemperature = new System.Windows.Forms.Label();
            this.labelPosition = new System.Windows.Forms.Label();
            this.f1NicknameLBL = new System.Windows.Forms.Label();
            this.labelFocuserTempDRO = new System.Windows.Forms.Label();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.F1TempModeOFF_RB = new System.Windows.Forms.RadioButton();
            this.label13 = new System.Windows.Forms.Label();
            this.F1TempModeON_RB = new System.Windows.Forms.RadioButton();
            this.F1FocusOffsetPanel = new System.Windows.Forms.Panel();
            this.F1OffsetsContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.F1AddOffsets = new System.Windows.Forms.ToolStripMenuItem();
            this.F1RemoveOffsets = new System.Windows.Forms.ToolStripMenuItem();
            this.F1AbsolutePresetPanel = new System.Windows.Forms.Panel();
            this.F1PresetsContext = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.F1AddPresets = new System.Windows.Forms.ToolStripMenuItem();
            this.F1RemovePresets = new System.Windows.Forms.ToolStripMenuItem();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.mainLayoutTable.SuspendLayout();
            this.SyncHomeF1Panel.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FocuserSync)).BeginInit();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FocuserStepSize)).BeginInit();
            this.panel4.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAscom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).BeginInit();
            this.F1AbsoluteMovePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FocuserGoTo)).BeginInit();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.F1OffsetsContext.SuspendLayout();
            this.F1PresetsContext.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainLayoutTable
            // 
            this.mainLayoutTable.ColumnCount = 1;
            this.mainLayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.mainLayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.mainLayoutTable.Controls.Add(this.SyncHomeF1Panel, 0, 4);
            this.mainLayoutTable.Controls.Add(this.tableLayoutPanel4, 0, 2);
            this.mainLayoutTable.Controls.Add(this.panel4, 0, 0);
            this.mainLayoutTable.Controls.Add(this.F1AbsoluteMovePanel, 0, 6);
            this.mainLayoutTable.Controls.Add(this.tableLayoutPanel3, 0, 1);
            this.mainLayoutTable.Controls.Add(this.tableLayoutPanel5, 0, 3);
            this.mainLayoutTable.Controls.Add(this.F1FocusOffsetPanel, 0, 8);
            this.mainLayoutTable.Controls.Add(this.F1AbsolutePresetPanel, 0, 10);
            this.mainLayoutTable.Controls.Add(this.label9, 0, 5);
            this.mainLayoutTable.Controls.Add(this.label10, 0, 7);
            this.mainLayoutTable.Controls.Add(this.label11, 0, 9);
            this.mainLayoutTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainLayoutTable.Location = new System.Drawing.Point(0, 0);
            this.mainLayoutTable.Margin = new System.Windows.Forms.Padding(2);
            this.mainLayoutTable.Name = "mainLayoutTable";
            this.mainLayoutTable.RowCount = 11;
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.522711F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 23.79489F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.473888F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 9.694213F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 7.739978F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.029989F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 6.573453F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.028891F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.57939F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 4.028891F));
            this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 11.5337F));
            this.mainLayoutTable.Size = new System.Drawing.Size(479, 575);
            this.mainLayoutTable.TabIndex = 31;
            // 
            // SyncHomeF1Panel
            // 
            this.SyncHomeF1Panel.Controls.Add(this.tableLayoutPanel6);
            this.SyncHomeF1Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncHomeF1Panel.Location = new System.Drawing.Point(3, 291);
            this.SyncHomeF1Panel.Name = "SyncHomeF1Panel";
            this.SyncHomeF1Panel.Size = new System.Drawing.Size(473, 38);
            this.SyncHomeF1Panel.TabIndex = 35;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.ColumnCount = 2;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel6.Controls.Add(this.SyncHomeF1_BTN, 0, 0);
            this.tableLayoutPanel6.Controls.Add(this.SyncUnitsF1_LBL, 1, 1);
            this.tableLayoutPanel6.Controls.Add(this.FocuserSync, 1, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 2;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(473, 38);
            this.tableLayoutPanel6.TabIndex = 0;
            // 
            // SyncHomeF1_BTN
            // 
            this.SyncHomeF1_BTN.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncHomeF1_BTN.Enabled = false;
            this.SyncHomeF1_BTN.Location = new System.Drawing.Point(3, 3);
            this.SyncHomeF1_BTN.Name = "SyncHomeF1_BTN";
            this.tableLayoutPanel6.SetRowSpan(this.SyncHomeF1_BTN, 2);
            this.SyncHomeF1_BTN.Size = new System.Drawing.Size(230, 32);
            this.SyncHomeF1_BTN.TabIndex = 0;
            this.SyncHomeF1_BTN.Text = "Sync";
            this.SyncHomeF1_BTN.UseVisualStyleBackColor = true;
            this.SyncHomeF1_BTN.Click += new System.EventHandler(this.SyncHomeF1_BTN_Click);
            // 
            // SyncUnitsF1_LBL
            // 
            this.SyncUnitsF1_LBL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SyncUnitsF1_LBL.Location = new System.Drawing.Point(239, 22);
            this.SyncUnitsF1_LBL.Name = "SyncUnitsF1_LBL";
            this.SyncUnitsF1_LBL.Size = new System.Drawing.Size(231, 16);
            this.SyncUnitsF1_LBL.TabIndex = 2;
            this.SyncUnitsF1_LBL.Text = "units";
            this.SyncUnitsF1_LBL.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // FocuserSync
            // 
            this.FocuserSync.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FocuserSync.Enabled = false;
            this.FocuserSync.Location = new System.Drawing.Point(239, 3);
            this.FocuserSync.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.FocuserSync.Name = "FocuserSync";
            this.FocuserSync.Position = 32766;
            this.FocuserSync.Size = new System.Drawing.Size(231, 20);
            this.FocuserSync.TabIndex = 3;
            this.FocuserSync.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.FocuserSync.ThousandsSeparator = true;
            this.toolTip.SetToolTip(this.FocuserSync, "Enter Position for Sync");
            this.FocuserSync.Value = new decimal(new int[] { 32766, 0, 0, 0 });
            this.FocuserSync.ValueChanged += new System.EventHandler(this.FocuserSync_ValueChanged);
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel4.ColumnCount = 3;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel4.Controls.Add(this.FocuserStepSize, 1, 1);
            this.tableLayoutPanel4.Controls.Add(this.labelStepSize, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.buttonFocuserMoveIn, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.buttonMoveFocuserOut, 2, 0);
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 182);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 2;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 40F));
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 60F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(473, 48);
            this.tableLayoutPanel4.TabIndex = 34;
            // 
            // FocuserStepSize
            // 
            this.FocuserStepSize.AutoSize = true;
            this.FocuserStepSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FocuserStepSize.Location = new System.Drawing.Point(120, 21);
            this.FocuserStepSize.Margin = new System.Windows.Forms.Padding(2);
            this.FocuserStepSize.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.FocuserStepSize.Name = "FocuserStepSize";
            this.FocuserStepSize.Position = 100;
            this.FocuserStepSize.Size = new System.Drawing.Size(232, 20);
            this.FocuserStepSize.TabIndex = 14;
            this.FocuserStepSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.toolTip.SetToolTip(this.FocuserStepSize, "The number of steps moved with each click of 'In' or 'Out'");
            this.FocuserStepSize.Value = new decimal(new int[] { 100, 0, 0, 0 });
            this.FocuserStepSize.ValueChanged += new System.EventHandler(this.F1StepSize_NUD_ValueChanged);
            // 
            // labelStepSize
            // 
            this.labelStepSize.AutoSize = true;
            this.labelStepSize.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelStepSize.Location = new System.Drawing.Point(120, 0);
            this.labelStepSize.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelStepSize.Name = "labelStepSize";
            this.labelStepSize.Size = new System.Drawing.Size(232, 19);
            this.labelStepSize.TabIndex = 15;
            this.labelStepSize.Text = "Increment:";
            this.labelStepSize.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // buttonFocuserMoveIn
            // 
            this.buttonFocuserMoveIn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonFocuserMoveIn.AutoSize = true;
            this.buttonFocuserMoveIn.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.buttonFocuserMoveIn.Location = new System.Drawing.Point(2, 2);
            this.buttonFocuserMoveIn.Margin = new System.Windows.Forms.Padding(2);
            this.buttonFocuserMoveIn.Name = "buttonFocuserMoveIn";
            this.tableLayoutPanel4.SetRowSpan(this.buttonFocuserMoveIn, 2);
            this.buttonFocuserMoveIn.Size = new System.Drawing.Size(114, 44);
            this.buttonFocuserMoveIn.TabIndex = 13;
            this.buttonFocuserMoveIn.Text = "IN";
            this.toolTip.SetToolTip(this.buttonFocuserMoveIn, "Move the focus inward");
            this.buttonFocuserMoveIn.UseVisualStyleBackColor = false;
            this.buttonFocuserMoveIn.Click += new System.EventHandler(this.F1In_BTN_Click);
            // 
            // buttonMoveFocuserOut
            // 
            this.buttonMoveFocuserOut.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonMoveFocuserOut.AutoSize = true;
            this.buttonMoveFocuserOut.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.buttonMoveFocuserOut.Location = new System.Drawing.Point(356, 2);
            this.buttonMoveFocuserOut.Margin = new System.Windows.Forms.Padding(2);
            this.buttonMoveFocuserOut.Name = "buttonMoveFocuserOut";
            this.tableLayoutPanel4.SetRowSpan(this.buttonMoveFocuserOut, 2);
            this.buttonMoveFocuserOut.Size = new System.Drawing.Size(115, 44);
            this.buttonMoveFocuserOut.TabIndex = 17;
            this.buttonMoveFocuserOut.Text = "OUT";
            this.toolTip.SetToolTip(this.buttonMoveFocuserOut, "Move the focus outward");
            this.buttonMoveFocuserOut.UseVisualStyleBackColor = false;
            this.buttonMoveFocuserOut.Click += new System.EventHandler(this.F1OUT_Btn_Click);
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.tableLayoutPanel7);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(2, 2);
            this.panel4.Margin = new System.Windows.Forms.Padding(2);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(475, 39);
            this.panel4.TabIndex = 37;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.ColumnCount = 3;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 70F));
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 15F));
            this.tableLayoutPanel7.Controls.Add(this.pictureBoxAscom, 2, 0);
            this.tableLayoutPanel7.Controls.Add(this.pictureBoxConnect, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.pictureBoxLogo, 1, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(475, 39);
            this.tableLayoutPanel7.TabIndex = 37;
            // 
            // pictureBoxAscom
            // 
            this.pictureBoxAscom.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxAscom.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxAscom.Image = global::FocusLynx_Commander.Properties.Resources.ASCOM;
            this.pictureBoxAscom.Location = new System.Drawing.Point(405, 2);
            this.pictureBoxAscom.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBoxAscom.MaximumSize = new System.Drawing.Size(22, 29);
            this.pictureBoxAscom.MinimumSize = new System.Drawing.Size(22, 32);
            this.pictureBoxAscom.Name = "pictureBoxAscom";
            this.pictureBoxAscom.Size = new System.Drawing.Size(22, 32);
            this.pictureBoxAscom.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxAscom.TabIndex = 22;
            this.pictureBoxAscom.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxAscom, "This program is ASCOM-compliant");
            this.pictureBoxAscom.Click += new System.EventHandler(this.pictureBox1_Click);
            // 
            // pictureBoxConnect
            // 
            this.pictureBoxConnect.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxConnect.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxConnect.Image = global::FocusLynx_Commander.Properties.Resources.GreyLight;
            this.pictureBoxConnect.Location = new System.Drawing.Point(2, 2);
            this.pictureBoxConnect.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBoxConnect.MaximumSize = new System.Drawing.Size(20, 22);
            this.pictureBoxConnect.Name = "pictureBoxConnect";
            this.pictureBoxConnect.Size = new System.Drawing.Size(20, 22);
            this.pictureBoxConnect.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxConnect.TabIndex = 21;
            this.pictureBoxConnect.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxConnect, "Click to use current configuration to connect to Focuser 1");
            this.pictureBoxConnect.Click += new System.EventHandler(this.PowerLight1_Click);
            // 
            // pictureBoxLogo
            // 
            this.pictureBoxLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBoxLogo.Cursor = System.Windows.Forms.Cursors.Default;
            this.pictureBoxLogo.Location = new System.Drawing.Point(73, 2);
            this.pictureBoxLogo.Margin = new System.Windows.Forms.Padding(2);
            this.pictureBoxLogo.Name = "pictureBoxLogo";
            this.pictureBoxLogo.Size = new System.Drawing.Size(328, 35);
            this.pictureBoxLogo.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxLogo.TabIndex = 20;
            this.pictureBoxLogo.TabStop = false;
            this.pictureBoxLogo.Visible = false;
            // 
            // F1AbsoluteMovePanel
            // 
            this.F1AbsoluteMovePanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.F1AbsoluteMovePanel.AutoSize = true;
            this.F1AbsoluteMovePanel.ColumnCount = 3;
            this.F1AbsoluteMovePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 38.73874F));
            this.F1AbsoluteMovePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 31.53153F));
            this.F1AbsoluteMovePanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 29.27928F));
            this.F1AbsoluteMovePanel.Controls.Add(this.F1Center_Btn, 2, 0);
            this.F1AbsoluteMovePanel.Controls.Add(this.F1GoToBTN, 1, 0);
            this.F1AbsoluteMovePanel.Controls.Add(this.FocuserGoTo, 0, 0);
            this.F1AbsoluteMovePanel.Location = new System.Drawing.Point(3, 358);
            this.F1AbsoluteMovePanel.Name = "F1AbsoluteMovePanel";
            this.F1AbsoluteMovePanel.RowCount = 1;
            this.F1AbsoluteMovePanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.F1AbsoluteMovePanel.Size = new System.Drawing.Size(473, 31);
            this.F1AbsoluteMovePanel.TabIndex = 37;
            // 
            // F1Center_Btn
            // 
            this.F1Center_Btn.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.F1Center_Btn.AutoSize = true;
            this.F1Center_Btn.BackColor = System.Drawing.SystemColors.Control;
            this.F1Center_Btn.Location = new System.Drawing.Point(335, 2);
            this.F1Center_Btn.Margin = new System.Windows.Forms.Padding(2);
            this.F1Center_Btn.Name = "F1Center_Btn";
            this.F1Center_Btn.Size = new System.Drawing.Size(136, 27);
            this.F1Center_Btn.TabIndex = 33;
            this.F1Center_Btn.Text = "Center";
            this.toolTip.SetToolTip(this.F1Center_Btn, "Move the focuser to the center of its travel");
            this.F1Center_Btn.UseVisualStyleBackColor = false;
            this.F1Center_Btn.Click += new System.EventHandler(this.F1Center_Btn_Click);
            // 
            // F1GoToBTN
            // 
            this.F1GoToBTN.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.F1GoToBTN.AutoSize = true;
            this.F1GoToBTN.Location = new System.Drawing.Point(186, 2);
            this.F1GoToBTN.Margin = new System.Windows.Forms.Padding(2);
            this.F1GoToBTN.Name = "F1GoToBTN";
            this.F1GoToBTN.Size = new System.Drawing.Size(145, 27);
            this.F1GoToBTN.TabIndex = 35;
            this.F1GoToBTN.Text = "Go To";
            this.toolTip.SetToolTip(this.F1GoToBTN, "Move the focuser to the absolute position at left");
            this.F1GoToBTN.UseVisualStyleBackColor = true;
            this.F1GoToBTN.Click += new System.EventHandler(this.F1GoToBTN_Click);
            // 
            // FocuserGoTo
            // 
            this.FocuserGoTo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FocuserGoTo.Location = new System.Drawing.Point(3, 3);
            this.FocuserGoTo.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.FocuserGoTo.Name = "FocuserGoTo";
            this.FocuserGoTo.Position = 0;
            this.FocuserGoTo.Size = new System.Drawing.Size(178, 20);
            this.FocuserGoTo.TabIndex = 36;
            this.FocuserGoTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.FocuserGoTo.ThousandsSeparator = true;
            this.toolTip.SetToolTip(this.FocuserGoTo, "The step number to which the 'Go To' button will move");
            this.FocuserGoTo.ValueChanged += new System.EventHandler(this.F1AbsPosTB_ValueChanged);
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 3;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 52F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 24F));
            this.tableLayoutPanel3.Controls.Add(this.labelFocuserPosDRO, 1, 1);
            this.tableLayoutPanel3.Controls.Add(this.buttonHalt, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.labelTemperature, 0, 4);
            this.tableLayoutPanel3.Controls.Add(this.labelPosition, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.f1NicknameLBL, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.labelFocuserTempDRO, 1, 3);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(3, 46);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 16F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 28F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 14F));
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(473, 130);
            this.tableLayoutPanel3.TabIndex = 34;
            // 
            // labelFocuserPosDRO
            // 
            this.labelFocuserPosDRO.AutoSize = true;
            this.labelFocuserPosDRO.BackColor = System.Drawing.Color.Black;
            this.labelFocuserPosDRO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelFocuserPosDRO.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelFocuserPosDRO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFocuserPosDRO.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFocuserPosDRO.ForeColor = System.Drawing.Color.Red;
            this.labelFocuserPosDRO.Location = new System.Drawing.Point(115, 20);
            this.labelFocuserPosDRO.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFocuserPosDRO.Name = "labelFocuserPosDRO";
            this.labelFocuserPosDRO.Size = new System.Drawing.Size(241, 36);
            this.labelFocuserPosDRO.TabIndex = 29;
            this.labelFocuserPosDRO.Text = "-----";
            this.labelFocuserPosDRO.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.labelFocuserPosDRO, "Click to change the position units displayed");
            this.labelFocuserPosDRO.Click += new System.EventHandler(this.PosDRO_Click);
            // 
            // buttonHalt
            // 
            this.buttonHalt.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonHalt.AutoSize = true;
            this.buttonHalt.Enabled = false;
            this.buttonHalt.Location = new System.Drawing.Point(2, 22);
            this.buttonHalt.Margin = new System.Windows.Forms.Padding(2);
            this.buttonHalt.Name = "buttonHalt";
            this.buttonHalt.Size = new System.Drawing.Size(109, 32);
            this.buttonHalt.TabIndex = 30;
            this.buttonHalt.Text = "Halt";
            this.toolTip.SetToolTip(this.buttonHalt, "Stop the focuser");
            this.buttonHalt.UseVisualStyleBackColor = true;
            this.buttonHalt.Click += new System.EventHandler(this.f1Halt_Click);
            // 
            // labelTemperature
            // 
            this.labelTemperature.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelTemperature.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.labelTemperature, 3);
            this.labelTemperature.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTemperature.Location = new System.Drawing.Point(2, 110);
            this.labelTemperature.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTemperature.Name = "labelTemperature";
            this.labelTemperature.Size = new System.Drawing.Size(469, 20);
            this.labelTemperature.TabIndex = 8;
            this.labelTemperature.Text = "Temperature";
            this.labelTemperature.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelPosition
            // 
            this.labelPosition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelPosition.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.labelPosition, 3);
            this.labelPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelPosition.Location = new System.Drawing.Point(2, 56);
            this.labelPosition.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(469, 16);
            this.labelPosition.TabIndex = 7;
            this.labelPosition.Text = "Position";
            this.labelPosition.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // f1NicknameLBL
            // 
            this.f1NicknameLBL.AutoSize = true;
            this.tableLayoutPanel3.SetColumnSpan(this.f1NicknameLBL, 3);
            this.f1NicknameLBL.Dock = System.Windows.Forms.DockStyle.Fill;
            this.f1NicknameLBL.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.f1NicknameLBL.Location = new System.Drawing.Point(2, 0);
            this.f1NicknameLBL.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.f1NicknameLBL.Name = "f1NicknameLBL";
            this.f1NicknameLBL.Size = new System.Drawing.Size(469, 20);
            this.f1NicknameLBL.TabIndex = 29;
            this.f1NicknameLBL.Text = "label5";
            this.f1NicknameLBL.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelFocuserTempDRO
            // 
            this.labelFocuserTempDRO.AutoSize = true;
            this.labelFocuserTempDRO.BackColor = System.Drawing.Color.Black;
            this.labelFocuserTempDRO.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelFocuserTempDRO.Cursor = System.Windows.Forms.Cursors.Hand;
            this.labelFocuserTempDRO.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFocuserTempDRO.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelFocuserTempDRO.ForeColor = System.Drawing.Color.Red;
            this.labelFocuserTempDRO.Location = new System.Drawing.Point(115, 74);
            this.labelFocuserTempDRO.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelFocuserTempDRO.Name = "labelFocuserTempDRO";
            this.labelFocuserTempDRO.Size = new System.Drawing.Size(241, 36);
            this.labelFocuserTempDRO.TabIndex = 27;
            this.labelFocuserTempDRO.Text = "------";
            this.labelFocuserTempDRO.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.toolTip.SetToolTip(this.labelFocuserTempDRO, "Click to change the temperature units displayed");
            this.labelFocuserTempDRO.Click += new System.EventHandler(this.F1TempDRO_Click);
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel5.ColumnCount = 2;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 65.19337F));
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 34.80663F));
            this.tableLayoutPanel5.Controls.Add(this.F1TempModeOFF_RB, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.label13, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.F1TempModeON_RB, 1, 0);
            this.tableLayoutPanel5.Location = new System.Drawing.Point(3, 236);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel5.Size = new System.Drawing.Size(473, 49);
            this.tableLayoutPanel5.TabIndex = 34;
            // 
            // F1TempModeOFF_RB
            // 
            this.F1TempModeOFF_RB.AutoCheck = false;
            this.F1TempModeOFF_RB.AutoSize = true;
            this.F1TempModeOFF_RB.Checked = true;
            this.F1TempModeOFF_RB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F1TempModeOFF_RB.Location = new System.Drawing.Point(310, 26);
            this.F1TempModeOFF_RB.Margin = new System.Windows.Forms.Padding(2);
            this.F1TempModeOFF_RB.Name = "F1TempModeOFF_RB";
            this.F1TempModeOFF_RB.Size = new System.Drawing.Size(161, 21);
            this.F1TempModeOFF_RB.TabIndex = 31;
            this.F1TempModeOFF_RB.TabStop = true;
            this.F1TempModeOFF_RB.Tag = "False";
            this.F1TempModeOFF_RB.Text = "Off";
            this.toolTip.SetToolTip(this.F1TempModeOFF_RB, "Turn off temperature compensation");
            this.F1TempModeOFF_RB.UseVisualStyleBackColor = true;
            this.F1TempModeOFF_RB.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TempComp_Click);
            // 
            // label13
            // 
            this.label13.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label13.Location = new System.Drawing.Point(2, 0);
            this.label13.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label13.Name = "label13";
            this.tableLayoutPanel5.SetRowSpan(this.label13, 2);
            this.label13.Size = new System.Drawing.Size(304, 49);
            this.label13.TabIndex = 29;
            this.label13.Text = "Temperature Compensation:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // F1TempModeON_RB
            // 
            this.F1TempModeON_RB.AutoCheck = false;
            this.F1TempModeON_RB.AutoSize = true;
            this.F1TempModeON_RB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.F1TempModeON_RB.Location = new System.Drawing.Point(310, 2);
            this.F1TempModeON_RB.Margin = new System.Windows.Forms.Padding(2);
            this.F1TempModeON_RB.Name = "F1TempModeON_RB";
            this.F1TempModeON_RB.Size = new System.Drawing.Size(161, 20);
            this.F1TempModeON_RB.TabIndex = 30;
            this.F1TempModeON_RB.Tag = "True";
            this.F1TempModeON_RB.Text = "On";
            this.toolTip.SetToolTip(this.F1TempModeON_RB, "Turn on temperature compensation");
            this.F1TempModeON_RB.UseVisualStyleBackColor = true;
            this.F1TempModeON_RB.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TempComp_Click);
            // 
            // F1FocusOffsetPanel
            // 
            this.F1FocusOffsetPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.F1FocusOffsetPanel.AutoScroll = true;
            this.F1FocusOffsetPanel.AutoSize = true;
            this.F1FocusOffsetPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.F1FocusOffsetPanel.ContextMenuStrip = this.F1OffsetsContext;
            this.F1FocusOffsetPanel.Location = new System.Drawing.Point(2, 417);
            this.F1FocusOffsetPanel.Margin = new System.Windows.Forms.Padding(2);
            this.F1FocusOffsetPanel.Name = "F1FocusOffsetPanel";
            this.F1FocusOffsetPanel.Padding = new System.Windows.Forms.Padding(4);
            this.F1FocusOffsetPanel.Size = new System.Drawing.Size(475, 62);
            this.F1FocusOffsetPanel.TabIndex = 33;
            this.toolTip.SetToolTip(this.F1FocusOffsetPanel, "Move the focuser by a preset number of steps");
            // 
            // F1OffsetsContext
            // 
            this.F1OffsetsContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.F1AddOffsets,
            this.F1RemoveOffsets});
            this.F1OffsetsContext.Name = "F1OffsetsContext";
            this.F1OffsetsContext.Size = new System.Drawing.Size(175, 48);
            this.F1OffsetsContext.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.F1OffsetsContext_ItemClicked);
            // 
            // F1AddOffsets
            // 
            this.F1AddOffsets.Name = "F1AddOffsets";
            this.F1AddOffsets.Size = new System.Drawing.Size(174, 22);
            this.F1AddOffsets.Text = "Add Offset(s)...";
            // 
            // F1RemoveOffsets
            // 
            this.F1RemoveOffsets.Name = "F1RemoveOffsets";
            this.F1RemoveOffsets.Size = new System.Drawing.Size(174, 22);
            this.F1RemoveOffsets.Text = "Remove Offset(s)...";
            // 
            // F1AbsolutePresetPanel
            // 
            this.F1AbsolutePresetPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.F1AbsolutePresetPanel.AutoScroll = true;
            this.F1AbsolutePresetPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.F1AbsolutePresetPanel.ContextMenuStrip = this.F1PresetsContext;
            this.F1AbsolutePresetPanel.Location = new System.Drawing.Point(2, 506);
            this.F1AbsolutePresetPanel.Margin = new System.Windows.Forms.Padding(2);
            this.F1AbsolutePresetPanel.Name = "F1AbsolutePresetPanel";
            this.F1AbsolutePresetPanel.Size = new System.Drawing.Size(475, 67);
            this.F1AbsolutePresetPanel.TabIndex = 35;
            this.toolTip.SetToolTip(this.F1AbsolutePresetPanel, "Move the focuser to a preset position");
            // 
            // F1PresetsContext
            // 
            this.F1PresetsContext.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.F1AddPresets,
            this.F1RemovePresets});
            this.F1PresetsContext.Name = "F1PresetsContext";
            this.F1PresetsContext.Size = new System.Drawing.Size(166, 48);
            this.F1PresetsContext.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.F1PresetsContext_ItemClicked);
            // 
            // F1AddPresets
            // 
            this.F1AddPresets.Name = "F1AddPresets";
            this.F1AddPresets.Size = new System.Drawing.Size(165, 22);
            this.F1AddPresets.Text = "Add Preset(s)";
            // 
            // F1RemovePresets
            // 
            this.F1RemovePresets.Name = "F1RemovePresets";
            this.F1RemovePresets.Size = new System.Drawing.Size(165, 22);
            this.F1RemovePresets.Text = "Remove Preset(s)";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(2, 332);
            this.label9.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(475, 23);
            this.label9.TabIndex = 0;
            this.label9.Text = "Absolute Focus Adjust:";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(2, 392);
            this.label10.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(475, 23);
            this.label10.TabIndex = 1;
            this.label10.Text = "Relative Focus Offsets:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(2, 481);
            this.label11.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(475, 23);
            this.label11.TabIndex = 2;
            this.label11.Text = "Absolute Focus Presets:";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FocuserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mainLayoutTable);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FocuserControl";
            this.Size = new System.Drawing.Size(479, 575);
            this.mainLayoutTable.ResumeLayout(false);
            this.mainLayoutTable.PerformLayout();
            this.SyncHomeF1Panel.ResumeLayout(false);
            this.tableLayoutPanel6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FocuserSync)).EndInit();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FocuserStepSize)).EndInit();
            this.panel4.ResumeLayout(false);
            this.tableLayoutPanel7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxAscom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLogo)).EndInit();
            this.F1AbsoluteMovePanel.ResumeLayout(false);
            this.F1AbsoluteMovePanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FocuserGoTo)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.F1OffsetsContext.ResumeLayout(false);
            this.F1PresetsContext.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel mainLayoutTable;
        private System.Windows.Forms.Button buttonFocuserMoveIn;
        private System.Windows.Forms.Label labelStepSize;
        private NUDWithUnits FocuserStepSize;
        private System.Windows.Forms.Button buttonMoveFocuserOut;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.RadioButton F1TempModeOFF_RB;
        private System.Windows.Forms.RadioButton F1TempModeON_RB;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.PictureBox pictureBoxLogo;
        private System.Windows.Forms.Label labelTemperature;
        private System.Windows.Forms.Label labelPosition;
        private System.Windows.Forms.PictureBox pictureBoxConnect;
        private System.Windows.Forms.Panel F1AbsolutePresetPanel;
        private System.Windows.Forms.Panel F1FocusOffsetPanel;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Button F1Center_Btn;
        private System.Windows.Forms.Button F1GoToBTN;
        private System.Windows.Forms.Label f1NicknameLBL;
        private System.Windows.Forms.Button buttonHalt;
        private System.Windows.Forms.ContextMenuStrip F1OffsetsContext;
        private System.Windows.Forms.ContextMenuStrip F1PresetsContext;
        private System.Windows.Forms.ToolStripMenuItem F1AddOffsets;
        private System.Windows.Forms.ToolStripMenuItem F1RemoveOffsets;
        private System.Windows.Forms.ToolStripMenuItem F1AddPresets;
        private System.Windows.Forms.ToolStripMenuItem F1RemovePresets;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel5;
        private System.Windows.Forms.TableLayoutPanel F1AbsoluteMovePanel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel7;
        private System.Windows.Forms.PictureBox pictureBoxAscom;
        private System.Windows.Forms.Label labelFocuserPosDRO;
        private System.Windows.Forms.Label labelFocuserTempDRO;
        private System.Windows.Forms.Panel SyncHomeF1Panel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel6;
        private System.Windows.Forms.Button SyncHomeF1_BTN;
        private System.Windows.Forms.Label SyncUnitsF1_LBL;
        private NUDWithUnits FocuserSync;
        private NUDWithUnits FocuserGoTo;
    }
}
