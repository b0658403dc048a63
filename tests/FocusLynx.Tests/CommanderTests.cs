/*
 * Drives the Commander's main window, its two focuser panels and its dialogs by clicking menu
 * items and buttons or calling private handlers by name, then checks the result on screen, in the
 * user settings and in the shared device's recorded state. Each test gets a new window with every
 * user setting back at its default. Dispose closes the window and forces the hub to disconnect, so
 * no test starts connected. One device instance serves every test of the class through the
 * fixture, so tests that change its temperature, device type, nickname or compensation mode set
 * them back before they end. Status timer ticks are run by hand, so readouts refresh at known
 * points.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ASCOM.FocusLynx;
using FocusLynx_Commander;
using FocusLynx_Commander.Properties;
using TorriTor;
using Xunit;
using static FocusLynx.Tests.FormHelper;

namespace FocusLynx.Tests
{
    /// <summary>The Commander's main window and its dialogs, through the driver, against the hub stand-in.</summary>
    [Collection("Hub port")]
    public class CommanderTests : IClassFixture<StandInFixture>, IDisposable
    {
        /// <summary>
        /// The device side: per focuser it exposes the target, position, temperature, step size and
        /// compensation values that the assertions read, plus the commands it received.
        /// </summary>
        private readonly HubStandIn.Hub device;
        /// <summary>
        /// The driver-side hub, used to change device type, nickname, connection method or
        /// coefficient names without going through the window.
        /// </summary>
        private readonly HubRev3 hub;
        private readonly TestCommander window;

        public CommanderTests(StandInFixture standIn)
        {
            device = standIn.Device;
            hub = DriverHub.UseStandIn();
            // Every setting unassigned at its default, as on a first start (Mono's Reset() reads the saved values back).
            foreach (SettingsProperty property in Settings.Default.Properties)
            {
                // Removing the value and adding a new SettingsPropertyValue leaves the property
                // unread, so its next read gives the default from the property definition rather
                // than a value saved by an earlier test.
                Settings.Default.PropertyValues.Remove(property.Name);
                Settings.Default.PropertyValues.Add(new SettingsPropertyValue(property));
            }
            window = new TestCommander();
            // Show runs the form's load code; the tick after it fills the status bar before the
            // first assertion.
            window.Show();
            Tick();
        }

        public void Dispose()
        {
            window.Close();
            // Forced so that a hub left connected by a failed assertion does not carry into the
            // next test of the "Hub port" collection.
            SharedResources.ForceHubDisconnect();
        }

        /// <summary>
        /// The panels are found by field name: 1 gives focuserControl1 and 2 gives focuserControl2.
        /// </summary>
        private FocuserControl Panel(int n) { return Field<FocuserControl>(window, "focuserControl" + n); }

        private static T Part<T>(FocuserControl panel, string name) { return Field<T>(panel, name); }

        private void Click(string menuItem) { Field<ToolStripMenuItem>(window, menuItem).PerformClick(); }

        private void Tick()
        {
            // Calls the status timer's handler once, synchronously, instead of waiting for the
            // timer, so labels and lights are current at a known moment.
            Invoke(window, "statusUpdateTimer_Tick", window, EventArgs.Empty);
        }

        private static bool IsRed(PictureBox light)
        {
            // Only the centre pixel is checked, and it must be strongly red (R above 200, G below
            // 50). A grey light with R and G both near 128 reads as not red.
            var bitmap = (Bitmap)light.Image;
            return bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2).R > 200 && bitmap.GetPixel(bitmap.Width / 2, bitmap.Height / 2).G < 50;
        }

        private FocuserControl Connect(int n)
        {
            // Focuser 1's connect item has no suffix and focuser 2's ends in 2. The tick
            // afterwards refreshes the panel that is returned.
            Click(n == 1 ? "connectToolStripMenuItem" : "connectToolStripMenuItem2");
            Tick();
            return Panel(n);
        }

        private static void WaitFor(Func<bool> condition) { StandInFixture.WaitFor(condition); }

        [Fact]
        public void StartsWithTwoGreyPanelsAndNoHub()
        {
            Assert.Equal(2, Field<TableLayoutPanel>(window, "tableLayoutPanel1").Controls.OfType<FocuserControl>().Count());
            Assert.False(IsRed(Part<PictureBox>(Panel(1), "pictureBoxConnect")));
            Assert.False(IsRed(Part<PictureBox>(Panel(2), "pictureBoxConnect")));
            Assert.Equal("Hub Not Connected", Field<ToolStripStatusLabel>(window, "StatusLabel").Text);
        }

        [Fact]
        public void ConnectsAndDisconnectsEachFocuser()
        {
            var panel = Connect(1);
            Assert.True(IsRed(Part<PictureBox>(panel, "pictureBoxConnect")));
            Assert.Equal("Focuser 1", Part<Label>(panel, "f1NicknameLBL").Text);
            // Position is shown as six zero-padded digits (50 gives 000050), and temperature as
            // 021.5, with three digits before the point.
            Assert.Equal(panel.myFocuser.Position.ToString("000000"), Part<Label>(panel, "labelFocuserPosDRO").Text);
            Assert.Equal("021.5", Part<Label>(panel, "labelFocuserTempDRO").Text);
            Assert.Equal("Hub Connected!", Field<ToolStripStatusLabel>(window, "StatusLabel").Text);

            // Focuser 2 is connected through its panel's power light rather than the menu; the
            // handler is called with a null sender.
            Invoke(Panel(2), "PowerLight1_Click", null, EventArgs.Empty);
            Tick();
            Assert.True(IsRed(Part<PictureBox>(Panel(2), "pictureBoxConnect")));

            // Focuser 1 is disconnected by the menu and focuser 2 by its light. With both off, the
            // status bar is expected to report the hub itself as not connected.
            Click("disconnectToolStripMenuItem");
            Invoke(Panel(2), "PowerLight1_Click", null, EventArgs.Empty);
            Tick();
            Assert.False(IsRed(Part<PictureBox>(panel, "pictureBoxConnect")));
            Assert.Equal("Hub Not Connected", Field<ToolStripStatusLabel>(window, "StatusLabel").Text);
        }

        [Fact]
        public void ReadoutsCycleTheirUnitsWhenClicked()
        {
            var panel = Connect(1);
            var position = Part<Label>(panel, "labelFocuserPosDRO");
            var temperature = Part<Label>(panel, "labelFocuserTempDRO");
            var goTo = Part<NUDWithUnits>(panel, "FocuserGoTo");
            // Read while the units are still steps, the reset default, so it can be compared after
            // the unit changes.
            int steps = goTo.Position;
            Invoke(panel, "PosDRO_Click", position, EventArgs.Empty);
            Invoke(panel, "F1TempDRO_Click", temperature, EventArgs.Empty);
            Tick();
            Assert.Equal("Microns", Settings.Default.PosDisplayUnits);
            // In microns the go-to box holds steps times the step size, rounded to an integer;
            // 1000 steps at 2.5 would give 2500.
            Assert.Equal(Convert.ToInt32(steps * panel.myFocuser.StepSize), goTo.Value);
            // 21.5 °C in Fahrenheit: 21.5 × 1.8 + 32 = 70.7.
            Assert.Equal("070.7", temperature.Text);
            Invoke(panel, "PosDRO_Click", position, EventArgs.Empty);
            Invoke(panel, "F1TempDRO_Click", temperature, EventArgs.Empty);
            Tick();
            Assert.Equal("mm", Settings.Default.PosDisplayUnits);
            // Then Kelvin: 21.5 + 273.15 = 294.65, shown with one decimal as 294.7.
            Assert.Equal("294.7", temperature.Text);
            // A third click on each readout returns to steps and Celsius. This round asserts only
            // the settings and the go-to box, so it runs without a tick.
            Invoke(panel, "PosDRO_Click", position, EventArgs.Empty);
            Invoke(panel, "F1TempDRO_Click", temperature, EventArgs.Empty);
            Assert.Equal("Steps", Settings.Default.PosDisplayUnits);
            Assert.Equal(steps, goTo.Value);
            Assert.Equal("C", Settings.Default.TempDisplayUnits);
        }

        [Fact]
        public void MovesInOutToAPositionAndHalts()
        {
            var panel = Connect(1);
            var focuser = panel.myFocuser;
            focuser.Move(50);
            // Waits for the device to reach 50 so that Move In starts from a known position.
            WaitFor(() => focuser.Position == 50);
            Part<Button>(panel, "buttonFocuserMoveIn").PerformClick();
            // From 50 the in button aims at 0, and from 0 the out button aims at 100. Only targets
            // are checked right after the clicks because the motion takes time.
            Assert.Equal(0, device.Focusers[0].Target);
            WaitFor(() => focuser.Position == 0);
            Part<Button>(panel, "buttonMoveFocuserOut").PerformClick();
            Assert.Equal(100, device.Focusers[0].Target);

            Part<NUDWithUnits>(panel, "FocuserGoTo").Value = focuser.MaxStep + 1;
            var refused = AnsweringMessageBoxes(() => Part<Button>(panel, "F1GoToBTN").PerformClick());
            // One step past MaxStep is refused with a single message box naming the limit, here
            // 125440.
            Assert.StartsWith("Error: The requested position must be less than or equal to 125440", Assert.Single(refused));

            Part<NUDWithUnits>(panel, "FocuserGoTo").Value = focuser.MaxStep;
            Part<Button>(panel, "F1GoToBTN").PerformClick();
            Assert.Equal(focuser.MaxStep, device.Focusers[0].Target);
            // Waits until motion has begun so the halt stops a real move, leaving the position
            // short of MaxStep.
            WaitFor(() => focuser.IsMoving);
            Invoke(panel, "f1Halt_Click", null, EventArgs.Empty);
            WaitFor(() => !focuser.IsMoving);
            Assert.True(focuser.Position < focuser.MaxStep);

            Part<Button>(panel, "F1Center_Btn").PerformClick();
            // Center aims at half of MaxStep: 125440 / 2 = 62720.
            Assert.Equal(focuser.MaxStep / 2, device.Focusers[0].Target);
        }

        [Fact]
        public void HomesATypeODeviceAndSyncsAnother()
        {
            Connect(1);
            Invoke(Panel(1), "SyncHomeF1_BTN_Click", null, EventArgs.Empty);
            // The last focuser 1 command that is not an F1GET read must be F1HOME. Reads are
            // skipped so that ones sent meanwhile don't hide it.
            Assert.Equal("F1HOME", device.ReceivedCommands.Last(c => c.StartsWith("F1") && !c.StartsWith("F1GET")));

            var panel = Connect(2);
            // Focuser 2's device type gives a Sync button, where focuser 1's gives homing.
            Assert.Equal("Sync", Part<Button>(panel, "SyncHomeF1_BTN").Text);
            // homeOrSyncDevice takes the sync position as text: -5 is refused with a message, and
            // 3333 becomes the device position.
            var bad = AnsweringMessageBoxes(() => Invoke(panel, "homeOrSyncDevice", "-5", panel.myFocuser));
            Assert.StartsWith("Error: The sync position entered is not a valid position", Assert.Single(bad));
            Invoke(panel, "homeOrSyncDevice", "3333", panel.myFocuser);
            Assert.Equal(3333, device.Focusers[1].Position);

            // An unknown designator makes the panel send the user to setup instead of homing or
            // syncing. RefreshConfigNow and the wait make the driver report the new type first.
            hub.Focuser2.SetDeviceType("ZZ");
            hub.Focuser2.RefreshConfigNow();
            WaitFor(() => panel.myFocuser.Action("GetDeviceType", "") == "ZZ");
            var asked = AnsweringMessageBoxes(() => Invoke(panel, "homeOrSyncDevice", "10", panel.myFocuser));
            Assert.Contains("Open the setup for this focuser to set the device type", Assert.Single(asked));
            // Puts focuser 2's type back, since the same device serves the later tests.
            hub.Focuser2.SetDeviceType("FA");
        }

        [Fact]
        public void TemperatureCompensationNeedsAProbe()
        {
            var panel = Connect(1);
            // TempComp_Click reads its sender, so the on and off radio buttons are passed as the
            // form would pass them.
            Invoke(panel, "TempComp_Click", Part<RadioButton>(panel, "F1TempModeON_RB"), null);
            Assert.True(device.Focusers[0].TempCompOn);
            Invoke(panel, "TempComp_Click", Part<RadioButton>(panel, "F1TempModeOFF_RB"), null);
            Assert.False(device.Focusers[0].TempCompOn);

            var panel2 = Connect(2);
            // Focuser 2 gets a single refusal naming compensation as unavailable, and its device
            // stays off.
            var refused = AnsweringMessageBoxes(() => Invoke(panel2, "TempComp_Click", Part<RadioButton>(panel2, "F1TempModeON_RB"), null));
            Assert.Contains("Temperature compensation not available", Assert.Single(refused));
            Assert.False(device.Focusers[1].TempCompOn);
        }

        [Fact]
        public void OffsetsAndPresetsAreAddedRemovedAndUsed()
        {
            var panel = Connect(1);
            var focuser = panel.myFocuser;
            var offsets = Part<ContextMenuStrip>(panel, "F1OffsetsContext");
            var presets = Part<ContextMenuStrip>(panel, "F1PresetsContext");
            // Fills the add form once it is shown: Controls[1] of its first child takes the name
            // and Controls[3] the amount, and the accept button closes it.
            WhenShown<AddOffsetsPresetsForm>(f => { f.Controls[0].Controls[1].Text = "Filter R"; ((NumericUpDown)f.Controls[0].Controls[3]).Value = 250; ((Button)f.AcceptButton).PerformClick(); });
            Invoke(panel, "F1OffsetsContext_ItemClicked", offsets, new ToolStripItemClickedEventArgs(offsets.Items["F1AddOffsets"]));
            WhenShown<AddOffsetsPresetsForm>(f => { f.Controls[0].Controls[1].Text = "Park"; ((NumericUpDown)f.Controls[0].Controls[3]).Value = 4000; ((Button)f.AcceptButton).PerformClick(); });
            Invoke(panel, "F1PresetsContext_ItemClicked", presets, new ToolStripItemClickedEventArgs(presets.Items["F1AddPresets"]));
            // Offsets are saved as name|amount strings; the preset goes into its own list.
            Assert.Equal(new[] { "Filter R|250" }, Settings.Default.F1FocusOffsets.Cast<string>());

            var preset = Part<Panel>(panel, "F1AbsolutePresetPanel").Controls.OfType<RadioButton>().Single();
            // Checking a preset's radio button starts the move at once.
            preset.Checked = true;
            Assert.Equal(4000, device.Focusers[0].Target);
            WaitFor(() => focuser.Position == 4000 && !focuser.IsMoving);
            Part<Panel>(panel, "F1FocusOffsetPanel").Controls.OfType<RadioButton>().Single().Checked = true;
            // With 4000 reached, choosing the 250 offset aims at 4000 + 250 = 4250, so offsets
            // count from the current position.
            Assert.Equal(4250, device.Focusers[0].Target);

            // Ticks the only preset in the remove form's list and clicks the button at
            // Controls[1].
            WhenShown<RemoveOffsetsPresetsForm>(f => { var list = (CheckedListBox)f.Controls[0].Controls[0]; list.SetItemChecked(0, true); f.Controls[0].Controls[1].Select(); ((Button)f.Controls[0].Controls[1]).PerformClick(); });
            Invoke(panel, "F1PresetsContext_ItemClicked", presets, new ToolStripItemClickedEventArgs(presets.Items["F1RemovePresets"]));
            Assert.Empty(Part<Panel>(panel, "F1AbsolutePresetPanel").Controls);
            // An offset for focuser 2 is added as well, so the new window below can show that each
            // panel keeps its own list.
            var second = Connect(2);
            var secondOffsets = Part<ContextMenuStrip>(second, "F1OffsetsContext");
            WhenShown<AddOffsetsPresetsForm>(f => { f.Controls[0].Controls[1].Text = "Filter B"; ((NumericUpDown)f.Controls[0].Controls[3]).Value = 100; ((Button)f.AcceptButton).PerformClick(); });
            Invoke(second, "F1OffsetsContext_ItemClicked", secondOffsets, new ToolStripItemClickedEventArgs(secondOffsets.Items["F1AddOffsets"]));

            // What a new start reads back from the saved user settings.
            Settings.Default.Reload();
            // The removed preset stays removed. Units are still the default steps because nothing
            // in this test changed them after the reset.
            Assert.Equal(new[] { "Filter R|250" }, Settings.Default.F1FocusOffsets.Cast<string>());
            Assert.Empty(Settings.Default.F1FocusPresets);
            Assert.Equal("Steps", Settings.Default.PosDisplayUnits);
            using (var next = new TestCommander())
            {
                next.Show();
                // A new window lists saved offsets as "name : amount".
                Assert.Equal("Filter R : 250", Part<Panel>(Field<FocuserControl>(next, "focuserControl1"), "F1FocusOffsetPanel").Controls[0].Text);
                Assert.Equal("Filter B : 100", Part<Panel>(Field<FocuserControl>(next, "focuserControl2"), "F1FocusOffsetPanel").Controls[0].Text);
            }
        }

        [Fact]
        public void ViewMenuHidesAndShowsPanelsAndKeepsTheWindowSize()
        {
            // Setting Checked directly, without a click, is expected to update both the setting
            // and the panels.
            Field<ToolStripMenuItem>(window, "relativeFocusOffsetsToolStripMenuItem").Checked = false;
            Assert.False(Settings.Default.DisplayRelativeFocusOffsets);
            Assert.False(Panel(1).DisplayRelativeFocusOffsets);
            // Show All turns hidden parts back on, here panel 2's offsets.
            Click("showAllToolStripMenuItem");
            Assert.True(Panel(2).DisplayRelativeFocusOffsets);

            Field<ToolStripMenuItem>(window, "Foc2_CHK").Checked = false;
            Assert.False(Settings.Default.ShowFocuser2);
            Assert.False(Panel(2).Visible);
            // With focuser 2 hidden, hiding focuser 1 too is refused and its item is rechecked, so
            // one panel always stays shown.
            var refused = AnsweringMessageBoxes(() => Field<ToolStripMenuItem>(window, "Foc1_CHK").Checked = false);
            Assert.StartsWith("Focuser Display Error", Assert.Single(refused));
            Assert.True(Field<ToolStripMenuItem>(window, "Foc1_CHK").Checked);
            Click("showAllToolStripMenuItem");
            Assert.True(Settings.Default.ShowFocuser2);

            Field<ToolStripMenuItem>(window, "alwaysOnTopToolStripMenuItem").Checked = true;
            Assert.True(window.TopMost);
            Click("nightModeToolStripMenuItem");
            Assert.True(Settings.Default.NightMode);
            // A second click turns night mode back off.
            Click("nightModeToolStripMenuItem");

            window.Size = new Size(700, 650);
            // The resize-end handler saves the size, and a new window then opens at that size.
            Invoke(window, "Form1_ResizeEnd", window, EventArgs.Empty);
            using (var next = new TestCommander())
                Assert.Equal(new Size(700, 650), next.Size);
        }

        [Fact]
        public void SetupFollowsTheDeviceTypeAndNickname()
        {
            var panel = Connect(2);
            WhenShown<SetupDialogForm>(f =>
            {
                // OA is picked by its designator, whatever its index in the profile list.
                f.deviceTypeBox.SelectedIndex = FocuserProfiles.FocuserTypes.FindIndex(t => t.Designator == "OA");
                f.nicknameBox.Text = "Guider";
                f.AcceptButton.PerformClick();
            });
            Invoke(window, "setupFocuser2ToolStripMenuItem_Click", null, EventArgs.Empty);
            // The new type turns the button to Home, and the nickname appears on the panel without
            // a reconnect.
            Assert.Equal("Home", Part<Button>(panel, "SyncHomeF1_BTN").Text);
            Assert.Equal("Guider", Part<Label>(panel, "f1NicknameLBL").Text);
            // Type and nickname are set back for later tests on the same device.
            hub.Focuser2.SetDeviceType("FA");
            hub.Focuser2.SetNickname("Focuser 2");
        }

        [Fact]
        public void AFailedSetupLeavesThePanelShownAndEnabled()
        {
            // The timer is stopped so no tick runs while the bad connection method is in place.
            Field<Timer>(window, "statusUpdateTimer").Enabled = false;
            // A connection method the hub does not know, read when the hub is built anew.
            var profile = new ASCOM.Utilities.Profile { DeviceType = "Focuser" };
            profile.WriteValue("ASCOM.FocusLynx.Focuser", "ConnectionMethod", "Bluetooth");
            // Clearing SharedResources' private static hub makes the next use build a new hub,
            // which reads the profile value written above.
            typeof(SharedResources).GetField("hub", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
            string error = null;
            // Controls[1] of the error box is its message label; the detail box, label and button
            // are added in that order.
            WhenShown<Optec.CustomErrorBox>(f => { error = f.Controls[1].Text; f.Close(); });
            try { Invoke(window, "setupFocuser2ToolStripMenuItem_Click", null, EventArgs.Empty); }
            finally { profile.WriteValue("ASCOM.FocusLynx.Focuser", "ConnectionMethod", "WiredEthernet"); }
            Assert.StartsWith("Setup Dialog Failure", error);
            // The failed setup must leave focuser 2's panel visible and enabled.
            Assert.True(Panel(2).Visible);
            Assert.True(Panel(2).Enabled);
        }

        [Fact]
        public void TempCompWizardSavesItsFiveSteps()
        {
            var refused = AnsweringMessageBoxes(() => Click("focuser1ToolStripMenuItem1"));
            Assert.StartsWith("Not Connected", Assert.Single(refused));

            var focuser = Connect(1).myFocuser;
            focuser.Move(1000);
            WaitFor(() => focuser.Position == 1000);
            // The first point is captured at 1000 steps and 21.5 °C.
            var wizard = TempCompWizardAtStepThree();
            var capture = Field<Button>(wizard, "button1");
            var next = Field<Button>(wizard, "button2");
            next.PerformClick();
            // A second point at the first one's temperature gives no coefficient; it is captured again.
            var same = AnsweringMessageBoxes(() => capture.PerformClick());
            // The last box is taken because the capture may show more than one; the error must
            // come last.
            Assert.StartsWith("Coefficient Calculation Error", same.Last());
            Assert.False(next.Enabled);
            // The second point is 11.5 °C at 1500 steps.
            device.Focusers[0].TemperatureC = 11.5;
            focuser.Move(1500);
            WaitFor(() => focuser.Position == 1500 && focuser.Temperature == 11.5);
            capture.PerformClick();
            next.PerformClick();
            Field<ComboBox>(wizard, "ModeCB").SelectedIndex = 2;
            Field<TextBox>(wizard, "ModeNicknameTB").Text = "Newtonian";
            var saved = AnsweringMessageBoxes(() => capture.PerformClick());
            Assert.StartsWith("Save Successful", saved[0]);
            // Both points fit position = 2075 − 50 × temperature: 2075 − 50 × 21.5 = 1000 and 2075
            // − 50 × 11.5 = 1500. The fit is stored in slot 2, the slot of mode C chosen by index
            // 2.
            Assert.Equal(50, device.Focusers[0].TempCoefficients[2]);
            Assert.Equal(2075, device.Focusers[0].TempIntercepts[2]);
            Assert.Equal("C", device.Focusers[0].TempCompMode);
            Assert.Equal("Newtonian", hub.Focuser1.GetTempCoeffName('C'));
            next.PerformClick();
            // Restores the device temperature for later tests.
            device.Focusers[0].TemperatureC = 21.5;
        }

        [Fact]
        public void TempCompWizardFinishesWhenTheActiveModeCannotBeRead()
        {
            var focuser = Connect(1).myFocuser;
            // An empty active mode is pushed to the driver and awaited, so the wizard cannot read
            // which mode is on.
            device.Focusers[0].TempCompMode = "";
            hub.Focuser1.RefreshConfigNow();
            WaitFor(() => focuser.Action("GetSelectedTempCompMode", "") == "");
            var wizard = TempCompWizardAtStepThree();
            var capture = Field<Button>(wizard, "button1");
            var next = Field<Button>(wizard, "button2");
            // The temperature is changed before the second capture so the two points differ by 10
            // °C.
            device.Focusers[0].TemperatureC = 11.5;
            WaitFor(() => focuser.Temperature == 11.5);
            next.PerformClick();
            capture.PerformClick();
            next.PerformClick();
            Field<ComboBox>(wizard, "ModeCB").SelectedIndex = 1;
            Field<TextBox>(wizard, "ModeNicknameTB").Text = "Refractor";
            var saved = AnsweringMessageBoxes(() => capture.PerformClick());
            Assert.StartsWith("Save Successful", saved[0]);
            // The save succeeds but activating the mode fails; Next must stay enabled so the
            // wizard can still be finished.
            Assert.StartsWith("Mode Activation Error", saved[1]);
            Assert.True(next.Enabled);
            next.PerformClick();
            // Restores mode A and 21.5 °C for later tests.
            device.Focusers[0].TempCompMode = "A";
            device.Focusers[0].TemperatureC = 21.5;
        }

        /// <summary>Opens focuser 1's temp comp wizard and captures its first point.</summary>
        private TempCompWizard TempCompWizardAtStepThree()
        {
            // Here button2 is Next and button1 is Capture: next, capture the first point, next.
            Click("focuser1ToolStripMenuItem1");
            // The wizard is owned by the main window, so it is found among OwnedForms.
            var wizard = window.OwnedForms.OfType<TempCompWizard>().Single();
            Field<Button>(wizard, "button2").PerformClick();
            Field<Button>(wizard, "button1").PerformClick();
            Field<Button>(wizard, "button2").PerformClick();
            return wizard;
        }

        [Fact]
        public void StepSizeWizardComputesAndSaves()
        {
            // Without a connection the step size wizard is refused with a message.
            var refused = AnsweringMessageBoxes(() => Click("focuser1ToolStripMenuItem2"));
            Assert.Contains("You must be connected", Assert.Single(refused));

            var focuser = Connect(1).myFocuser;
            int start = focuser.Position;
            Click("focuser1ToolStripMenuItem2");
            var wizard = Application.OpenForms.OfType<StepSizeWizard>().Single();
            // The target asserted below shows MoveOut moving 1000 steps out from the start.
            wizard.MoveOut();
            var layout = wizard.Controls[0];
            ((NumericUpDown)layout.Controls[5]).Value = 2.5m;
            // The value entered in layout control 5 must give 2.5 µm per step, compared to six
            // decimals.
            Assert.Equal(2.5, wizard.MicronsPerStep, 6);
            wizard.SaveStepSize();
            wizard.Close();
            // The device holds the step size as ten thousand times the micron figure: 2.5 × 10000
            // = 25000.
            Assert.Equal(25000, device.Focusers[0].StepSize);
            Assert.Equal(start + 1000, device.Focusers[0].Target);
        }

        [Fact]
        public void HelpAndFirmwareMenus()
        {
            Click("aboutToolStripMenuItem");
            var about = Application.OpenForms.OfType<AboutBox1>().Single();
            about.Close();

            var update = AnsweringMessageBoxes(() => Click("checkForUpdatesToolStripMenuItem"));
            // The version checker finds no version information, so the update item ends in that
            // message.
            Assert.Contains("No version information is available", Assert.Single(update));

            var wrong = AnsweringMessageBoxes(() => Click("openFirmwareBootloaderToolStripMenuItem"));
            // On the network connection the bootloader is refused. After the switch to Serial the
            // assistant opens and names the focuser's ProgId.
            Assert.StartsWith("Wrong Connection Method", Assert.Single(wrong));

            hub.ConnectionMethod = ConnectionMethods.Serial;
            WhenShown<Optec.Firmware_Upgrade_Assistant>(f =>
            {
                Assert.Contains("ASCOM.FocusLynx.Focuser", f.Controls[0].Text);
                f.Close();
            });
            Click("openFirmwareBootloaderToolStripMenuItem");
            // The main window stays shown after the assistant closes.
            Assert.True(window.Visible);
        }
    }
}
