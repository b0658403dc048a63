namespace ASCOM.FocusLynx
{
    partial class NetworkConfigForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkConfigForm));
            this.WiFiFirmwareLBL = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.buttonShow = new System.Windows.Forms.Button();
            this.CurrentWEPIndexLBL = new System.Windows.Forms.Label();
            this.CurrentSecurityKeyLBL = new System.Windows.Forms.Label();
            this.CurrentSecurityTypeLBL = new System.Windows.Forms.Label();
            this.CurrentNetworkNameLBL = new System.Windows.Forms.Label();
            this.CurrentIPAddressLBL = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonScan = new System.Windows.Forms.Button();
            this.IndexBox = new System.Windows.Forms.DomainUpDown();
            this.ApplyButton = new System.Windows.Forms.Button();
            this.KeyBox = new System.Windows.Forms.TextBox();
            this.TypeBox = new System.Windows.Forms.ComboBox();
            this.NameBox = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.RestoreButton = new System.Windows.Forms.Button();
            this.currentConnectionMode = new System.Windows.Forms.Label();
            this.CloseBTN = new System.Windows.Forms.Button();
            this.ConnectionMonitor = new System.Windows.Forms.Timer(this.components);
            this.NetworkSettingsBGWorker = new System.ComponentModel.BackgroundWorker();
            this.ConnectionStatusLBL = new System.Windows.Forms.Label();
            this.WiFiModStatus = new System.Windows.Forms.Label();
            this.FirmwareVersion = new System.Windows.Forms.Label();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.connfigureWiFiStaticIPButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // WiFiFirmwareLBL
            // 
            this.WiFiFirmwareLBL.AutoSize = true;
            this.WiFiFirmwareLBL.Location = new System.Drawing.Point(31, 9);
            this.WiFiFirmwareLBL.Name = "WiFiFirmwareLBL";
            this.WiFiFirmwareLBL.Size = new System.Drawing.Size(90, 13);
            this.WiFiFirmwareLBL.TabIndex = 0;
            this.WiFiFirmwareLBL.Text = "Firmware Version:";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.buttonShow);
            this.groupBox1.Controls.Add(this.CurrentWEPIndexLBL);
            this.groupBox1.Controls.Add(this.CurrentSecurityKeyLBL);
            this.groupBox1.Controls.Add(this.CurrentSecurityTypeLBL);
            this.groupBox1.Controls.Add(this.CurrentNetworkNameLBL);
            this.groupBox1.Controls.Add(this.CurrentIPAddressLBL);
            this.groupBox1.Controls.Add(this.label10);
            this.groupBox1.Controls.Add(this.label9);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Location = new System.Drawing.Point(20, 57);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(340, 146);
            this.groupBox1.TabIndex = 1;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Current WiFi Settings";
            // 
            // buttonShow
            // 
            this.buttonShow.Location = new System.Drawing.Point(289, 91);
            this.buttonShow.Name = "buttonShow";
            this.buttonShow.Size = new System.Drawing.Size(45, 23);
            this.buttonShow.TabIndex = 11;
            this.buttonShow.Text = "Show";
            this.buttonShow.UseVisualStyleBackColor = true;
            this.buttonShow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.buttonShow_MouseDown);
            this.buttonShow.MouseLeave += new System.EventHandler(this.buttonShow_MouseLeave);
            this.buttonShow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.buttonShow_MouseUp);
            // 
            // CurrentWEPIndexLBL
            // 
            this.CurrentWEPIndexLBL.AutoSize = true;
            this.CurrentWEPIndexLBL.Location = new System.Drawing.Point(98, 119);
            this.CurrentWEPIndexLBL.Name = "CurrentWEPIndexLBL";
            this.CurrentWEPIndexLBL.Size = new System.Drawing.Size(0, 13);
            this.CurrentWEPIndexLBL.TabIndex = 10;
            // 
            // CurrentSecurityKeyLBL
            // 
            this.CurrentSecurityKeyLBL.AutoSize = true;
            this.CurrentSecurityKeyLBL.Location = new System.Drawing.Point(98, 96);
            this.CurrentSecurityKeyLBL.Name = "CurrentSecurityKeyLBL";
            this.CurrentSecurityKeyLBL.Size = new System.Drawing.Size(35, 13);
            this.CurrentSecurityKeyLBL.TabIndex = 9;
            this.CurrentSecurityKeyLBL.Text = "*******";
            // 
            // CurrentSecurityTypeLBL
            // 
            this.CurrentSecurityTypeLBL.AutoSize = true;
            this.CurrentSecurityTypeLBL.Location = new System.Drawing.Point(98, 73);
            this.CurrentSecurityTypeLBL.Name = "CurrentSecurityTypeLBL";
            this.CurrentSecurityTypeLBL.Size = new System.Drawing.Size(0, 13);
            this.CurrentSecurityTypeLBL.TabIndex = 8;
            // 
            // CurrentNetworkNameLBL
            // 
            this.CurrentNetworkNameLBL.AutoSize = true;
            this.CurrentNetworkNameLBL.Location = new System.Drawing.Point(98, 50);
            this.CurrentNetworkNameLBL.Name = "CurrentNetworkNameLBL";
            this.CurrentNetworkNameLBL.Size = new System.Drawing.Size(0, 13);
            this.CurrentNetworkNameLBL.TabIndex = 7;
            // 
            // CurrentIPAddressLBL
            // 
            this.CurrentIPAddressLBL.AutoSize = true;
            this.CurrentIPAddressLBL.Location = new System.Drawing.Point(98, 27);
            this.CurrentIPAddressLBL.Name = "CurrentIPAddressLBL";
            this.CurrentIPAddressLBL.Size = new System.Drawing.Size(0, 13);
            this.CurrentIPAddressLBL.TabIndex = 6;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(7, 119);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(85, 13);
            this.label10.TabIndex = 5;
            this.label10.Text = "WEP Key Index:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 96);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(69, 13);
            this.label9.TabIndex = 5;
            this.label9.Text = "Security Key:";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(17, 73);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(75, 13);
            this.label8.TabIndex = 4;
            this.label8.Text = "Security Type:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(11, 50);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "Network Name:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(15, 27);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(76, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "     IP Address:";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.connfigureWiFiStaticIPButton);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.buttonScan);
            this.groupBox2.Controls.Add(this.IndexBox);
            this.groupBox2.Controls.Add(this.ApplyButton);
            this.groupBox2.Controls.Add(this.KeyBox);
            this.groupBox2.Controls.Add(this.TypeBox);
            this.groupBox2.Controls.Add(this.NameBox);
            this.groupBox2.Controls.Add(this.label19);
            this.groupBox2.Controls.Add(this.label15);
            this.groupBox2.Controls.Add(this.label14);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label11);
            this.groupBox2.Controls.Add(this.label12);
            this.groupBox2.Location = new System.Drawing.Point(20, 209);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(340, 231);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "New WiFi Settings";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 147);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(336, 52);
            this.label1.TabIndex = 11;
            this.label1.Text = "Note: Double check the security settings for scanned networks. \r\nSome routers may not broadcast WEP40 vs 104 or WPA PW vs PSK.\r\nThe WPA modes are correct for both WPA and WPA2.\r\n\r\n";
            // 
            // buttonScan
            // 
            this.buttonScan.Location = new System.Drawing.Point(6, 202);
            this.buttonScan.Name = "buttonScan";
            this.buttonScan.Size = new System.Drawing.Size(75, 23);
            this.buttonScan.TabIndex = 10;
            this.buttonScan.Text = "Scan";
            this.buttonScan.UseVisualStyleBackColor = true;
            this.buttonScan.Click += new System.EventHandler(this.buttonScan_Click);
            // 
            // IndexBox
            // 
            this.IndexBox.Items.Add("1");
            this.IndexBox.Items.Add("2");
            this.IndexBox.Items.Add("3");
            this.IndexBox.Items.Add("4");
            this.IndexBox.Location = new System.Drawing.Point(101, 119);
            this.IndexBox.Name = "IndexBox";
            this.IndexBox.Size = new System.Drawing.Size(120, 20);
            this.IndexBox.TabIndex = 4;
            this.IndexBox.Text = "1";
            this.toolTip.SetToolTip(this.IndexBox, "The key index you are using if you have a WEP encrypted network");
            this.IndexBox.Leave += new System.EventHandler(this.IndexBox_Leave);
            // 
            // ApplyButton
            // 
            this.ApplyButton.AutoSize = true;
            this.ApplyButton.Location = new System.Drawing.Point(201, 202);
            this.ApplyButton.Name = "ApplyButton";
            this.ApplyButton.Size = new System.Drawing.Size(133, 23);
            this.ApplyButton.TabIndex = 5;
            this.ApplyButton.Text = "Apply New Settings";
            this.toolTip.SetToolTip(this.ApplyButton, "Send your network information to the focuser hub");
            this.ApplyButton.UseVisualStyleBackColor = true;
            this.ApplyButton.Click += new System.EventHandler(this.ApplyButton_Click);
            // 
            // KeyBox
            // 
            this.KeyBox.Location = new System.Drawing.Point(101, 92);
            this.KeyBox.Name = "KeyBox";
            this.KeyBox.Size = new System.Drawing.Size(224, 20);
            this.KeyBox.TabIndex = 3;
            this.toolTip.SetToolTip(this.KeyBox, "Security key must exactly match the key you use for this Wi-Fi network");
            this.KeyBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.KeyBox_KeyDown);
            this.KeyBox.Leave += new System.EventHandler(this.KeyBox_Leave);
            // 
            // TypeBox
            // 
            this.TypeBox.FormattingEnabled = true;
            this.TypeBox.Items.AddRange(new object[] {
            "Open (No Security)",
            "WPA With Passphrase",
            "WPA With Key",
            "WEP-40",
            "WEP-104"});
            this.TypeBox.Location = new System.Drawing.Point(101, 69);
            this.TypeBox.Name = "TypeBox";
            this.TypeBox.Size = new System.Drawing.Size(224, 21);
            this.TypeBox.TabIndex = 2;
            this.TypeBox.Text = "Open (No Security)";
            this.toolTip.SetToolTip(this.TypeBox, "The security type used by your Wi-Fi network");
            this.TypeBox.SelectionChangeCommitted += new System.EventHandler(this.TypeBox_SelectionChangeCommitted);
            // 
            // NameBox
            // 
            this.NameBox.Location = new System.Drawing.Point(101, 46);
            this.NameBox.Name = "NameBox";
            this.NameBox.Size = new System.Drawing.Size(224, 20);
            this.NameBox.TabIndex = 1;
            this.toolTip.SetToolTip(this.NameBox, "The name of the Wi-Fi network you wish to use");
            this.NameBox.Leave += new System.EventHandler(this.NameBox_Leave);
            // 
            // label19
            // 
            this.label19.AutoSize = true;
            this.label19.Location = new System.Drawing.Point(98, 26);
            this.label19.Name = "label19";
            this.label19.Size = new System.Drawing.Size(145, 13);
            this.label19.TabIndex = 6;
            this.label19.Text = "Standard WiFi (Infrastructure)";
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.Location = new System.Drawing.Point(7, 118);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(85, 13);
            this.label15.TabIndex = 5;
            this.label15.Text = "WEP Key Index:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Location = new System.Drawing.Point(23, 95);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(69, 13);
            this.label14.TabIndex = 5;
            this.label14.Text = "Security Key:";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.Location = new System.Drawing.Point(17, 72);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(75, 13);
            this.label13.TabIndex = 4;
            this.label13.Text = "Security Type:";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(15, 26);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(77, 13);
            this.label11.TabIndex = 2;
            this.label11.Text = "Network Type:";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(11, 49);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(81, 13);
            this.label12.TabIndex = 3;
            this.label12.Text = "Network Name:";
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(11, 443);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(107, 33);
            this.label5.TabIndex = 3;
            this.label5.Text = "Restore WiFi settings to factory defaults:";
            // 
            // RestoreButton
            // 
            this.RestoreButton.AutoSize = true;
            this.RestoreButton.Location = new System.Drawing.Point(12, 479);
            this.RestoreButton.Name = "RestoreButton";
            this.RestoreButton.Size = new System.Drawing.Size(78, 23);
            this.RestoreButton.TabIndex = 6;
            this.RestoreButton.Text = "Restore";
            this.toolTip.SetToolTip(this.RestoreButton, "Restore the focuser hub Wi-Fi settings to factory default");
            this.RestoreButton.UseVisualStyleBackColor = true;
            this.RestoreButton.Click += new System.EventHandler(this.RestoreButton_Click);
            // 
            // currentConnectionMode
            // 
            this.currentConnectionMode.AutoSize = true;
            this.currentConnectionMode.Location = new System.Drawing.Point(152, 9);
            this.currentConnectionMode.Name = "currentConnectionMode";
            this.currentConnectionMode.Size = new System.Drawing.Size(0, 13);
            this.currentConnectionMode.TabIndex = 2;
            // 
            // CloseBTN
            // 
            this.CloseBTN.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.CloseBTN.AutoSize = true;
            this.CloseBTN.Location = new System.Drawing.Point(293, 479);
            this.CloseBTN.Name = "CloseBTN";
            this.CloseBTN.Size = new System.Drawing.Size(75, 23);
            this.CloseBTN.TabIndex = 0;
            this.CloseBTN.Text = "Close";
            this.toolTip.SetToolTip(this.CloseBTN, "Close this form");
            this.CloseBTN.UseVisualStyleBackColor = true;
            this.CloseBTN.Click += new System.EventHandler(this.CloseBTN_Click);
            // 
            // ConnectionMonitor
            // 
            this.ConnectionMonitor.Interval = 500;
            this.ConnectionMonitor.Tick += new System.EventHandler(this.ConnectionMonitor_Tick);
            // 
            // ConnectionStatusLBL
            // 
            this.ConnectionStatusLBL.AutoSize = true;
            this.ConnectionStatusLBL.Location = new System.Drawing.Point(16, 31);
            this.ConnectionStatusLBL.Name = "ConnectionStatusLBL";
            this.ConnectionStatusLBL.Size = new System.Drawing.Size(105, 13);
            this.ConnectionStatusLBL.TabIndex = 5;
            this.ConnectionStatusLBL.Text = "WiFi Module Status: ";
            // 
            // WiFiModStatus
            // 
            this.WiFiModStatus.AutoSize = true;
            this.WiFiModStatus.Location = new System.Drawing.Point(127, 31);
            this.WiFiModStatus.Name = "WiFiModStatus";
            this.WiFiModStatus.Size = new System.Drawing.Size(0, 13);
            this.WiFiModStatus.TabIndex = 8;
            // 
            // FirmwareVersion
            // 
            this.FirmwareVersion.AutoSize = true;
            this.FirmwareVersion.Location = new System.Drawing.Point(127, 9);
            this.FirmwareVersion.Name = "FirmwareVersion";
            this.FirmwareVersion.Size = new System.Drawing.Size(0, 13);
            this.FirmwareVersion.TabIndex = 9;
            // 
            // connfigureWiFiStaticIPButton
            // 
            this.connfigureWiFiStaticIPButton.Location = new System.Drawing.Point(110, 202);
            this.connfigureWiFiStaticIPButton.Name = "connfigureWiFiStaticIPButton";
            this.connfigureWiFiStaticIPButton.Size = new System.Drawing.Size(75, 23);
            this.connfigureWiFiStaticIPButton.TabIndex = 12;
            this.connfigureWiFiStaticIPButton.Text = "Static IP";
            this.connfigureWiFiStaticIPButton.UseVisualStyleBackColor = true;
            this.connfigureWiFiStaticIPButton.Click += new System.EventHandler(this.connfigureWiFiStaticIPButton_Click);
            // 
            // NetworkConfigForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 514);
            this.Controls.Add(this.FirmwareVersion);
            this.Controls.Add(this.WiFiModStatus);
            this.Controls.Add(this.ConnectionStatusLBL);
            this.Controls.Add(this.CloseBTN);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.RestoreButton);
            this.Controls.Add(this.currentConnectionMode);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.WiFiFirmwareLBL);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "NetworkConfigForm";
            this.Text = "Network Configuration Form";
            this.TopMost = true;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NetworkConfigForm_FormClosing);
            this.Load += new System.EventHandler(this.NetworkConfigForm_Load);
            this.Shown += new System.EventHandler(this.NetworkConfigForm_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label WiFiFirmwareLBL;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label currentConnectionMode;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button RestoreButton;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label CurrentWEPIndexLBL;
        private System.Windows.Forms.Label CurrentSecurityKeyLBL;
        private System.Windows.Forms.Label CurrentSecurityTypeLBL;
        private System.Windows.Forms.Label CurrentNetworkNameLBL;
        private System.Windows.Forms.Label CurrentIPAddressLBL;
        private System.Windows.Forms.Button ApplyButton;
        private System.Windows.Forms.TextBox KeyBox;
        private System.Windows.Forms.ComboBox TypeBox;
        private System.Windows.Forms.TextBox NameBox;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Button CloseBTN;
        private System.Windows.Forms.Timer ConnectionMonitor;
        private System.ComponentModel.BackgroundWorker NetworkSettingsBGWorker;
        private System.Windows.Forms.DomainUpDown IndexBox;
        private System.Windows.Forms.Label ConnectionStatusLBL;
        private System.Windows.Forms.Label WiFiModStatus;
        private System.Windows.Forms.Label FirmwareVersion;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.Button buttonScan;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonShow;
        private System.Windows.Forms.Button connfigureWiFiStaticIPButton;
    }
}
