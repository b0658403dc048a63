/*
 * Keeps the main form's controls in step with one or two focuser drivers and turns button clicks
 * into focuser commands. A timer tick pauses itself and runs the per-focuser status updaters on
 * the form's thread. Each updater refreshes the readouts on every pass, and it enables or greys
 * out that column's controls only when the link state differs from the last pass. The connection
 * properties toggle each driver's Link and then check its firmware version. The move, go-to and
 * setup handlers clamp or check targets against the device's range before calling Move or opening
 * the driver's own dialog. The layout methods size table columns and rows from settings and menu
 * checks, and save those settings.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ASCOM.DriverAccess;
using FocusLynx_Commander.Properties;
using Optec;
using AscomFocuser = ASCOM.DriverAccess.Focuser;

namespace FocusLynx_Commander
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// updates the device status display
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void statusUpdateTimer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                // The timer is switched off while the updaters run because they call
                // Application.DoEvents, which could otherwise deliver another tick and start a
                // second, nested update pass. Invoke runs each updater on the thread that owns the
                // form and waits for it to finish, so focuser 2 is refreshed only after focuser 1.
                // Focuser 2 is skipped entirely while the settings mark it as disabled.
                statusUpdateTimer.Enabled = false;

                // Refresh Focuser 1 Components
                this.Invoke(new statusUpdater(updateStatusFoc1));

                // Refresh Focuser 2 Components
                if (!Settings.Default.Focuser2Disabled)
                    this.Invoke(new statusUpdater(updateStatusFoc2));

                // Polling resumes only when both updaters return without throwing; the catch below
                // decides whether a failed pass restarts the timer.
                statusUpdateTimer.Enabled = true;
            }
            catch (Exception er)
            {
                // Each updater catches and logs its own exceptions, so only failures outside them
                // reach this handler. A message naming the RPC server is treated as fatal: the
                // timer stays off, the error is shown, and the form is disposed.
                if (er.Message.Contains("The RPC server is unavailable"))
                {
                    statusUpdateTimer.Enabled = false;
                    LogAndDisplayException("Local server has encountered a fatal error. Please restart FocusLynx Commander.", er);
                    //Must Exit since RPC Server has been lost
                    this.Dispose();
                }
                else
                {
                    // Any other error is logged and shown, and polling restarts, so the same fault
                    // can be reported again on the next tick.
                    LogAndDisplayException("Status Updater Error", er);
                    statusUpdateTimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Updates the status of focuser 1
        /// </summary>
        private void updateStatusFoc1()
        {
            // Runs once per timer pass. While the link is up it refreshes the readouts, nickname,
            // Halt button and temperature-mode radio buttons every time. F1LastConnectedState
            // holds the link state from the previous pass, so the block that enables or disables
            // the controls runs only on a change, not on every tick. Any exception in the method
            // is logged and then ignored, and the display keeps whatever it showed before.
            try
            {
                // With no driver object assigned, nothing on the focuser 1 column is touched.
                if (myFoc1 != null)
                {
                    if (myFoc1.Link)
                    {
                        //Update DRO's
                        updateF1PositionAndTemp();
                        // Update Nickname Display
                        f1NicknameLBL.Text = myFoc1.Action("GetDeviceNickname", "");

                        // Halt can be clicked only while the device reports that it is moving.
                        if (myFoc1.IsMoving)
                        {
                            f1Halt.Enabled = true;
                        }
                        else
                        {
                            f1Halt.Enabled = false;
                        }

                        // The inner catch makes a failed TempCompAvailable or TempComp read leave
                        // the radio buttons unchanged without stopping the connection handling
                        // below. The OFF button is checked both when compensation is off and when
                        // the device has none.
                        try
                        {
                            if (myFoc1.TempCompAvailable && myFoc1.TempComp)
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
                        // The units label is rewritten on every pass, so a change to the
                        // display-units setting appears on the next tick.
                        SyncUnitsF1_LBL.Text = Settings.Default.PosDisplayUnits;

                        // Already marked connected: the control states were set on an earlier
                        // pass, so the method stops here.
                        if (F1LastConnectedState)
                            return;
                        else
                        {
                            // First pass after the link comes up. A device type code starting with
                            // 'O' gets a Home button with the position box and units label hidden.
                            // Any other type gets a Sync button with the box and label shown.
                            if (myFoc1.Action("GetDeviceType", "")[0] == 'O')
                            {
                                SyncHomeF1_BTN.Text = "Home";
                                SyncPosF1_TB.Enabled = false;
                                SyncUnitsF1_LBL.Text = string.Empty;
                                SyncPosF1_TB.Visible = false;
                                SyncUnitsF1_LBL.Visible = false;
                            }
                            else
                            {
                                SyncHomeF1_BTN.Text = "Sync";
                                SyncPosF1_TB.Enabled = true;
                                SyncPosF1_TB.Visible = true;
                                SyncUnitsF1_LBL.Visible = true;
                            }
                            // Setting the flag records the connected state, so later passes return
                            // early at the check above. The power light, readouts, move buttons,
                            // panels and sync controls are all enabled together.
                            F1LastConnectedState = true;
                            PowerLight1.Image = Properties.Resources.RedLight;
                            F1PosDRO.Enabled = true;
                            F1TempDRO.Enabled = true;
                            F1In_BTN.Enabled = true;
                            F1OUT_Btn.Enabled = true;
                            F1StepSize_NUD.Enabled = true;
                            F1TempModeON_RB.Enabled = true;
                            F1TempModeOFF_RB.Enabled = true;
                            F1AbsoluteMovePanel.Enabled = true;
                            F1FocusOffsetPanel.Enabled = true;
                            F1AbsolutePresetPanel.Enabled = true;
                            SyncHomeF1_BTN.Enabled = true;
                            SyncPosF1_TB.Enabled = true;
                            StatusLabel.Text = "Hub Connected!";
                        }
                    }
                    else
                    {

                        // Already marked disconnected, so the controls are already greyed out and
                        // nothing more is done.
                        if (!F1LastConnectedState)
                            return;
                        else
                        {
                            f1Halt.Enabled = false;
                            f1NicknameLBL.Text = "";
                            f1Halt.Enabled = false;
                            F1LastConnectedState = false;
                            PowerLight1.Image = Properties.Resources.GreyLight;
                            F1PosDRO.Enabled = false;
                            F1TempDRO.Enabled = false;
                            F1In_BTN.Enabled = false;
                            F1OUT_Btn.Enabled = false;
                            F1StepSize_NUD.Enabled = false;
                            F1TempModeON_RB.Enabled = false;
                            F1TempModeOFF_RB.Enabled = false;
                            F1AbsoluteMovePanel.Enabled = false;
							F1FocusOffsetPanel.Enabled = false;
							F1AbsolutePresetPanel.Enabled = false;
							SyncHomeF1_BTN.Enabled = false;
                            SyncPosF1_TB.Enabled = false;
							SyncUnitsF1_LBL.Text = string.Empty;
							F1PosDRO.Text = "-----";
                            F1TempDRO.Text = "-----";

                            // The status bar changes to "Hub Not Connected" only when focuser 2 is
                            // also not connected; otherwise it keeps its current text.
                            if (!myFoc2.Connected)
                                StatusLabel.Text = "Hub Not Connected";
                        }
                    }
                }
            }
            catch (System.Exception er)
            {
                // Logged at error level only; no message box is shown, so a faulty pass does not
                // interrupt the user every tick.
                EventLogger.LogMessage("Error received while updating device status. " + er.ToString() + " " + er.Message, TraceLevel.Error);
            }
        }
        /// <summary>
        /// Updates the status of focuser 2
        /// </summary>
        private void updateStatusFoc2()
        {
            // Mirror of updateStatusFoc1 for the second column, using myFoc2, the F2 controls and
            // F2LastConnectedState.
            try
            {
                if (myFoc2 != null)
                {
                    if (myFoc2.Link)
                    {
                        //Update DRO's
                        updateF2PositionAndTemp();
                        // Update Nickname Display
                        f2NicknameLBL.Text = myFoc2.Action("GetDeviceNickname", "");

                        if (myFoc2.IsMoving)
                        {
                            f2Halt.Enabled = true;
                        }
                        else
                        {
                            f2Halt.Enabled = false;
                        }
                        // This column has no inner catch here. If reading TempCompAvailable or
                        // TempComp throws, the outer catch logs it and this pass ends before the
                        // connection-state handling below.
                        if (myFoc2.TempCompAvailable && myFoc2.TempComp)
                        {
                            F2TempModeON_RB.Checked = true;
                            F2TempModeOFF_RB.Checked = false;
                        }
                        else
                        {
                            F2TempModeON_RB.Checked = false;
                            F2TempModeOFF_RB.Checked = true;
                        }
                        SyncUnitsF2_LBL.Text = Settings.Default.PosDisplayUnits;
                        // Already marked connected: control states were set on an earlier pass, so
                        // only the readouts above were refreshed.
                        if (F2LastConnectedState)
                            return;
                        else
                        {
                            if (myFoc2.Action("GetDeviceType", "")[0] == 'O')
                            {
                                SyncHomeF2_BTN.Text = "Home";
                                SyncPosF2_TB.Enabled = false;
                                SyncUnitsF2_LBL.Text = string.Empty;
                                SyncPosF2_TB.Visible = false;
                                SyncUnitsF2_LBL.Visible = false;
                            }
                            else
                            {
                                SyncHomeF2_BTN.Text = "Sync";
                                SyncPosF2_TB.Enabled = true;
                                SyncPosF2_TB.Visible = true;
                                SyncUnitsF2_LBL.Visible = true;
                            }
                            PowerLight2.Image = Properties.Resources.RedLight;
                            F2LastConnectedState = true;
                            F2PosDRO.Enabled = true;
                            F2TempDRO.Enabled = true;
                            F2In_BTN.Enabled = true;
                            F2OUT_Btn.Enabled = true;
                            F2StepSize_NUD.Enabled = true;
                            F2TempModeON_RB.Enabled = true;
                            F2TempModeOFF_RB.Enabled = true;
                            F2AbsoluteMovePanel.Enabled = true;
                            F2FocusOffsetPanel.Enabled = true;
                            F2AbsolutePresetPanel.Enabled = true;
                            SyncHomeF2_BTN.Enabled = true;
                            SyncPosF2_TB.Enabled = true;
                            StatusLabel.Text = "Hub Connected!";
                        }
                    }
                    else
                    {

                        if (!F2LastConnectedState)
                            return;
                        else
                        {
                            PowerLight2.Image = Properties.Resources.GreyLight;
                            F2LastConnectedState = false;
                            f2NicknameLBL.Text = "";
                            F2PosDRO.Enabled = false;
                            F2TempDRO.Enabled = false;
                            F2In_BTN.Enabled = false;
                            F2OUT_Btn.Enabled = false;
                            F2StepSize_NUD.Enabled = false;
                            F2TempModeON_RB.Enabled = false;
                            F2TempModeOFF_RB.Enabled = false;
                            F2AbsoluteMovePanel.Enabled = false;
							F2FocusOffsetPanel.Enabled = false;
							F2AbsolutePresetPanel.Enabled = false;
							SyncHomeF2_BTN.Enabled = false;
                            SyncPosF2_TB.Enabled = false;
                            f2Halt.Enabled = false;
							SyncUnitsF2_LBL.Text = string.Empty;
							F2PosDRO.Text = "-----";
                            F2TempDRO.Text = "-----";

                            // The status bar changes to "Hub Not Connected" only when focuser 1 is
                            // also not connected.
                            if (!myFoc1.Connected)
                                StatusLabel.Text = "Hub Not Connected";
                        }
                    }
                }
            }
            catch (System.Exception er)
            {
                EventLogger.LogMessage("Error received while updating device status. " + er.ToString() + " " + er.Message, TraceLevel.Error);
            }
        }

        /// <summary>
        /// Updates the focuser 1 position and temp displays
        /// </summary>
        private void updateF1PositionAndTemp()
        {
            // Called from updateStatusFoc1 on every pass while the link is up. It sends
            // GetIsHoming and GetIsHomed to the device and checks whether the device type starts
            // with 'O'. Convert.ToBoolean accepts "True" or "False" in any case and throws on
            // other text, which sends control to the outer catch and leaves both readouts as they
            // were.
            try
            {
                //If the device type is a rotator it may be homing or not yet homed.
                if (Convert.ToBoolean(myFoc1.Action("GetIsHoming", "")) && myFoc1.Action("GetDeviceType", "")[0] == 'O')
                {
                    F1PosDRO.Text = "Homing";
                }
                else if (!Convert.ToBoolean(myFoc1.Action("GetIsHomed", "")) && myFoc1.Action("GetDeviceType", "")[0] == 'O')
                {
                    F1PosDRO.Text = "NotHomed";
                }
                else
                {
                    // The position readout follows the display-units setting. If the setting is
                    // none of the three strings, neither the labels nor the readout change on this
                    // pass.
                    if (Settings.Default.PosDisplayUnits == "Steps")
                    {
                        Pos_LBL.Text = "Position(Steps)";
                        StepSize_LBL.Text = "Increment(st)";
                        // Raw step count, zero-padded to six digits: a position of 1234 shows as
                        // "001234".
                        F1PosDRO.Text = myFoc1.Position.ToString("000000");
                    }
                    else if (Settings.Default.PosDisplayUnits == "Microns")
                    {
                        Pos_LBL.Text = "Position(Microns)";
                        StepSize_LBL.Text = "Increment(um)";
                        // Microns are steps times the driver's step size, rounded to a whole
                        // number by the format. For example, 12000 steps at 2.5 gives 30000, which
                        // shows as "0030000".
                        double distance = myFoc1.Position * myFoc1.StepSize;
                        F1PosDRO.Text = distance.ToString("0000000");
                    }
                    else if (Settings.Default.PosDisplayUnits == "mm")
                    {
                        Pos_LBL.Text = "Position(mm)";
                        StepSize_LBL.Text = "Increment(mm)";
                        // Millimetres divide the micron value by 1000: 12000 steps at 2.5 gives
                        // 30.0, which shows as "00030.0".
                        double distance = myFoc1.Position * myFoc1.StepSize / 1000.0;
                        F1PosDRO.Text = distance.ToString("00000.0");
                    }
                }
                // Failures in the temperature block show dashes instead and do not skip the
                // DoEvents call below.
                try
                {
                    // A temperature is shown only when the driver reports TempCompAvailable.
                    // Otherwise the readout says "KeyPad" when the device reports a keypad, and
                    // dashes when it does not.
                    if (myFoc1.TempCompAvailable)
                    {
                        switch (Settings.Default.TempDisplayUnits)
                        {
                            case "F":
                                Temp1_LBL.Text = "Temperature(°F)";
                                // Celsius to Fahrenheit: 20 °C becomes 68, which shows as "068.0".
                                // Values are padded to three integer digits with one decimal
                                // place.
                                double tempf = (myFoc1.Temperature * 9.0 / 5.0) + 32.0;
                                F1TempDRO.Text = tempf.ToString("000.0");
                                break;
                            case "K":
                                Temp1_LBL.Text = "Temperature(K)";
                                // 20 °C is shown as "293.2" in Kelvin.
                                double tempk = myFoc1.Temperature + 273.15;
                                F1TempDRO.Text = tempk.ToString("000.0");
                                break;
                            case "C":
                            default:
                                Temp1_LBL.Text = "Temperature(°C)";
                                F1TempDRO.Text = myFoc1.Temperature.ToString("000.0");
                                break;
                        }
                    }
                    else if (Convert.ToBoolean(myFoc1.Action("IsKeyPadConnected", "")))
                    {
                        // No temperature value is shown in this case; the readout just names the
                        // keypad.
                        F1TempDRO.Text = "KeyPad";
                    }
                    else
                    {
                        F1TempDRO.Text = "-----";
                    }
                }
                catch
                {
                    // Any exception from the driver while reading the temperature or keypad state
                    // ends up here, so the readout never keeps a stale value after a failed read.
                    F1TempDRO.Text = "-----";
                }
                // Lets the form repaint and handle pending input between device calls. It can also
                // process other queued events, which is why the tick handler turns the timer off
                // first.
                Application.DoEvents();
            }
            catch (Exception er)
            {
                // Errors are logged without a message box because this runs on every polling pass.
                EventLogger.LogMessage(er);
            }
        }
        /// <summary>
        /// Updates the focuser 2 position and temp displays
        /// </summary>
        private void updateF2PositionAndTemp()
        {
            // Same logic as updateF1PositionAndTemp, applied to myFoc2 and the second column's
            // labels and readouts.
            try
            {
                //If the device type is a rotator it may be homing or not yet homed.
                if (Convert.ToBoolean(myFoc2.Action("GetIsHoming", "")) && myFoc2.Action("GetDeviceType", "")[0] == 'O')
                {
                    F2PosDRO.Text = "Homing";
                }
                else if (!Convert.ToBoolean(myFoc2.Action("GetIsHomed", "")) && myFoc2.Action("GetDeviceType", "")[0] == 'O')
                {
                    F2PosDRO.Text = "NotHomed";
                }
                else
                {
                    // The same unit rules as focuser 1: six-digit steps, seven-digit whole
                    // microns, or millimetres with one decimal place. An unknown units string
                    // leaves the readout unchanged.
                    if (Settings.Default.PosDisplayUnits == "Steps")
                    {
                        Pos2_LBL.Text = "Position(Steps)";
                        F2PosDRO.Text = myFoc2.Position.ToString("000000");
                        StepSizeLbl2.Text = "Increment(st)";
                    }
                    else if (Settings.Default.PosDisplayUnits == "Microns")
                    {
                        Pos2_LBL.Text = "Position(Microns)";
                        double distance = myFoc2.Position * myFoc2.StepSize;
                        F2PosDRO.Text = distance.ToString("0000000");
                        StepSizeLbl2.Text = "Increment(um)";
                    }
                    else if (Settings.Default.PosDisplayUnits == "mm")
                    {
                        Pos2_LBL.Text = "Position(mm)";
                        StepSizeLbl2.Text = "Increment(mm)";
                        double distance = myFoc2.Position * myFoc2.StepSize / 1000.0;
                        F2PosDRO.Text = distance.ToString("00000.0");
                    }
                }
                try
                {
                    // Temperature is shown in °F, K or °C (the default) only when the driver
                    // reports TempCompAvailable. Otherwise the readout shows "KeyPad" or dashes.
                    if (myFoc2.TempCompAvailable)
                    {
                        switch (Settings.Default.TempDisplayUnits)
                        {
                            case "F":
                                Temp2_LBL.Text = "Temperature(°F)";
                                double tempf = (myFoc2.Temperature * 9.0 / 5.0) + 32.0;
                                F2TempDRO.Text = tempf.ToString("000.0");
                                break;
                            case "K":
                                Temp2_LBL.Text = "Temperature(K)";
                                double tempk = myFoc2.Temperature + 273.15;
                                F2TempDRO.Text = tempk.ToString("000.0");
                                break;
                            case "C":
                            default:
                                Temp2_LBL.Text = "Temperature(°C)";
                                F2TempDRO.Text = myFoc2.Temperature.ToString("000.0");
                                break;
                        }
                    }
                    else if (Convert.ToBoolean(myFoc2.Action("IsKeyPadConnected", "")))
                    {
                        F2TempDRO.Text = "KeyPad";
                    }
                    else
                    {
                        F2TempDRO.Text = "-----";
                    }
                }
                catch
                {
                    F2TempDRO.Text = "-----";
                }
                // Lets the form repaint between device calls, as in the focuser 1 version.
                Application.DoEvents();
            }
            catch (Exception er)
            {
                EventLogger.LogMessage(er);
            }
        }

        /// <summary>
        /// Swaps Focusers 1 and 2
        /// </summary>
        private void swapFocusers()
        {
            // Only the two driver references trade places. The F1/F2 controls, LastConnected flags
            // and position controls stay where they are, so afterwards every focuser 1 handler and
            // updater works on the device that myFoc2 held before.
            AscomFocuser tempFocuser = myFoc1;
            myFoc1 = myFoc2;
            myFoc2 = tempFocuser;
        }

        /// <summary>
        /// Set the form width of the mainform
        /// </summary>
        private void setFormWidth()
        {
            // With focuser 2 disabled, its column gets zero width and focuser 1 takes all 100.
            // Otherwise the two columns split 50/50, so the widths sum to 100 either way.
            if (Settings.Default.Focuser2Disabled)
            {
                tableLayoutPanel1.ColumnStyles[1].Width = 0;
                tableLayoutPanel1.ColumnStyles[0].Width = 100;
            }
            else
            {
                tableLayoutPanel1.ColumnStyles[1].Width = 50;
                tableLayoutPanel1.ColumnStyles[0].Width = 50;
            }
        }

        /// <summary>
        /// Set the form height of the mainform
        /// </summary>
        private void setFormHeight()
        {
            // Each menu check is copied into its setting and also decides whether its table row or
            // rows keep their stored height or collapse to 0. The settings are written to disk
            // only at the end.
            Settings.Default.DisplayPositionAndTemperature = positionAndTemperatureToolStripMenuItem.Checked;
            // Rows 0 to 10 are reset from their stored original heights on every call rather than
            // from their current values. The percentage scaling at the end therefore starts from
            // the original values each time instead of rescaling earlier results.
            tableLayoutPanel1.RowStyles[0].Height = Row0OriginalHeight;
            if (positionAndTemperatureToolStripMenuItem.Checked)
                tableLayoutPanel1.RowStyles[1].Height = Row1OriginalHeight;
            else
                tableLayoutPanel1.RowStyles[1].Height = 0;

            Settings.Default.DisplayRelativeFocusAdjust = relativeFocusAdjustToolStripMenuItem.Checked;
            if (relativeFocusAdjustToolStripMenuItem.Checked)
                tableLayoutPanel1.RowStyles[2].Height = Row2OriginalHeight;
            else
                tableLayoutPanel1.RowStyles[2].Height = 0;

            Settings.Default.DisplayTempComp = temperatureCompensationToolStripMenuItem.Checked;
            if (temperatureCompensationToolStripMenuItem.Checked)
                tableLayoutPanel1.RowStyles[3].Height = Row3OriginalHeight;
            else
                tableLayoutPanel1.RowStyles[3].Height = 0;

            Settings.Default.DisplaySyncHomeBtn = syncHomeButtonToolStripMenuItem.Checked;
            if (syncHomeButtonToolStripMenuItem.Checked)
                tableLayoutPanel1.RowStyles[4].Height = Row4OriginalHeight;
            else
                tableLayoutPanel1.RowStyles[4].Height = 0;

            Settings.Default.DisplayAbsoluteFocusAdjust = absoluteFocusAdjustToolStripMenuItem.Checked;
            if (absoluteFocusAdjustToolStripMenuItem.Checked)
            {
                tableLayoutPanel1.RowStyles[5].Height = Row5OriginalHeight;
                tableLayoutPanel1.RowStyles[6].Height = Row6OriginalHeight;
            }
            else
            {
                tableLayoutPanel1.RowStyles[5].Height = 0;
                tableLayoutPanel1.RowStyles[6].Height = 0;
            }

            Settings.Default.DisplayRelativeFocusOffsets = relativeFocusOffsetsToolStripMenuItem.Checked;
            if (relativeFocusOffsetsToolStripMenuItem.Checked)
            {
                tableLayoutPanel1.RowStyles[7].Height = Row7OriginalHeight;
                tableLayoutPanel1.RowStyles[8].Height = Row8OriginalHeight;
                F1FocusOffsetPanel.Visible = true;
                F2FocusOffsetPanel.Visible = true;
            }
            else
            {
                tableLayoutPanel1.RowStyles[7].Height = 0;
                tableLayoutPanel1.RowStyles[8].Height = 0;
                F1FocusOffsetPanel.Visible = false;
                F2FocusOffsetPanel.Visible = false;
            }

            Settings.Default.DisplayAbsoluteFocusPresets= absoluteFocusPresetsToolStripMenuItem.Checked;
            if (absoluteFocusPresetsToolStripMenuItem.Checked)
            {
                tableLayoutPanel1.RowStyles[9].Height = Row9OriginalHeight;
                tableLayoutPanel1.RowStyles[10].Height = Row10OriginalHeight;
                F1AbsolutePresetPanel.Visible = true;
                F2AbsolutePresetPanel.Visible = true;
            }
            else
            {
                tableLayoutPanel1.RowStyles[9].Height = 0;
                tableLayoutPanel1.RowStyles[10].Height = 0;
                F1AbsolutePresetPanel.Visible = false;
                F2AbsolutePresetPanel.Visible = false;
            }

            // Resize table to fit space  

            float totalHeight = 0;
            // Sums the heights of every row style, including the collapsed ones at 0, as the base
            // for the percentage scaling below.
            foreach (RowStyle rwStyle in tableLayoutPanel1.RowStyles)
                totalHeight = totalHeight + rwStyle.Height;

            // Returning here avoids a division by zero when every row is collapsed. In that case
            // the settings assigned above are not saved.
            if (totalHeight == 0)
                return;

            foreach (RowStyle rwStyle in tableLayoutPanel1.RowStyles)
            {
                if (rwStyle.Height != 0)
                {
                    // Each visible row becomes its share of the total as a percentage. For
                    // example, heights 40, 20, 0 and 20 (total 80) become 50, 25, 0 and 25.
                    // Collapsed rows stay at 0.
                    rwStyle.Height = 100 * (rwStyle.Height / totalHeight);
                }
            }
            // Save settings
            Settings.Default.Save();
        }

        #region Connection Methods
        /// <summary>
        /// Starts a focuser connection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PowerLight1_Click(object sender, EventArgs e)
        {
            // Clicking the power light toggles the link through foc1Connected, whose setter also
            // runs the firmware check. The wait cursor is restored in finally even when connecting
            // throws.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                // Reads the current link state and sets its opposite, so a single click connects
                // or disconnects. A failed connect can throw TimeoutException from the setter, and
                // the catch below shows it.
                foc1Connected = !foc1Connected;
                if (myFoc1.Link)
                {
                    // After a successful connect, the sync and go-to controls start at the middle
                    // of the range. MaxStep / 2 is integer division, so a MaxStep of 10001 gives
                    // 5000.
                    Foc1Sync.Position = Convert.ToInt32(myFoc1.MaxStep / 2);
                    Foc1Goto.Position = Convert.ToInt32(myFoc1.MaxStep / 2);
                }
            }
            catch (System.Exception er)
            {
                LogAndDisplayException("Connection Error", er);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            // The unit controls are told the step size in a separate block, so this runs after a
            // failed connect and after a disconnect as well. Any exception here is swallowed
            // silently.
            try
            {
                Foc1Sync.UpdateUnits(myFoc1.StepSize);
                Foc1Goto.UpdateUnits(myFoc1.StepSize);
                F1StepSize.UpdateUnits(myFoc1.StepSize);
            }
            catch { }
        }

        /// <summary>
        /// Starts a focuser 2 connection
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PowerLight2_Click(object sender, EventArgs e)
        {
            // Same toggle, centring and step-size update as PowerLight1_Click, applied to focuser
            // 2 and its controls.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                foc2Connected = !foc2Connected;
                if (myFoc2.Link)
                {
                    Foc2Sync.Position = Convert.ToInt32(myFoc2.MaxStep / 2);
                    Foc2Goto.Position = Convert.ToInt32(myFoc2.MaxStep / 2);
                }
            }
            catch (System.Exception er)
            {
                LogAndDisplayException("Connection/Disconnection Error", er);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            try
            {
                Foc2Sync.UpdateUnits(myFoc2.StepSize);
                Foc2Goto.UpdateUnits(myFoc2.StepSize);
                F2StepSize.UpdateUnits(myFoc2.StepSize);
            }
            catch { }
        }

        /// <summary>
        /// The private property for attempted connection to the Hub
        /// </summary>
        private bool foc1Connected
        {
            // Reports the driver's Link property directly; the form keeps no separate connection
            // flag.
            get { return myFoc1.Link; ; }
            // Sets the driver's Link and sorts any failure by its inner exception. Access and
            // "Unable to connect" failures, and application exceptions, are shown in a message box
            // and go no further. Other failures become a TimeoutException when connecting, or are
            // only logged when disconnecting.
            set
            {
                // The finally block runs CheckForFirmwareMessages after every attempt, including
                // one that throws. That check does nothing unless the link is actually up.
                try
                {
                    myFoc1.Link = value;
                }
                catch (System.Exception er)
                {
                    // The checks test the inner exception's full text, so any inner exception
                    // whose type name or message contains these words is matched.
                    if (er.InnerException.ToString().Contains("UnauthorizedAccessException") || er.InnerException.Message.Contains("Unable to connect"))
                        MessageBox.Show(er.InnerException.Message, "Connection Attempt Failed");
                    else if (er.InnerException.ToString().Contains("ApplicationException"))
                        MessageBox.Show(er.InnerException.Message, "Connection Attempt Failed");
                    else
                    {
                        // ASCOM.NotConnectedException due to device not sending data
                        if (value)
                        {
                            // Thrown from inside the catch, so the finally block's firmware check
                            // still runs before the exception reaches the caller, which is
                            // PowerLight1_Click's catch for clicks.
                            throw new TimeoutException(
                                "Communication with the device has been broken. The device has exceeded the maximum number of allowed consecutive timeouts. Please check your cables to ensure a good clean connection. If the problem persists, please contact technical support.");
                        }
                        else
                            EventLogger.LogMessage(er);
                    }
                }
                finally
                {
                    //check for firmware update
                    CheckForFirmwareMessages(myFoc1);
                }
            }
        }

        /// <summary>
        /// The private property for attempted connection of focuser 2 to the Hub
        /// </summary>
        private bool foc2Connected
        {
            get { return myFoc2.Link; ; }
            set
            {
                try
                {
                    myFoc2.Link = value;
                }
                catch (System.Exception er)
                {
                    // Unlike focuser 1, this setter does not treat an "Unable to connect" message
                    // as a case of its own. Such a failure falls to the else branch and becomes a
                    // TimeoutException when connecting.
                    if (er.InnerException.ToString().Contains("UnauthorizedAccessException"))
                        MessageBox.Show(er.InnerException.Message, "Connection Attempt Failed");
                    else if (er.InnerException.ToString().Contains("ApplicationException"))
                        MessageBox.Show(er.InnerException.Message, "Connection Attempt Failed");
                    else
                    {
                        // ASCOM.NotConnectedException due to device not sending data
                        if (value)
                        {
                            throw new TimeoutException(
                                "Communication with the device has been broken. The device has exceeded the maximum number of allowed consecutive timeouts. Please check your cables to ensure a good clean connection. If the problem persists, please contact technical support.");
                        }
                        else
                            EventLogger.LogMessage(er);
                    }
                }
                finally
                {
                    //Check for firmware update
                    CheckForFirmwareMessages(myFoc2);
                }
            }
        }

        /// <summary>
        /// Checks the FocusLynx for any device type specific firmware update
        /// </summary>
        /// <param name="foc">The device to be checked</param>
        private void CheckForFirmwareMessages(AscomFocuser foc)
        {
            // Runs only while the link is up, because it has to query the device for its firmware
            // version and type.
            if (foc.Link)
            {
                // One extra component is appended so the device's version string compares as a
                // four-part System.Version. For example, "2.2.1" becomes 2.2.1.0. A string that
                // does not parse makes the Version constructor throw.
                var deviceFirm = new System.Version(foc.Action("GetFirmwareVersion", "") + ".0");
                var devType = foc.Action("GetDeviceType", string.Empty);
                // These three type codes have a higher threshold, and a version below it gets a
                // blocking message box. Other types get the non-blocking Displaynotify notice
                // instead.
                if (devType == "OD" || devType == "OI" || devType == "OJ")
                {
                    if (deviceFirm < new Version("2.2.2.0"))
                    {
                        MessageBox.Show(
                            "Notice: There is a critical firmware update for this model of focuser. Please update your firmware to the latest version with the Upgrade Firmware option in the File Menu.");
                        return;
                    }
                }
                else if (deviceFirm < new System.Version("2.2.0.0"))
                {
                    Displaynotify("Firmware Update Available", "Notice: There is a firmware update for this model of focuser. Please update your firmware to the latest version with the Upgrade Firmware option in the File Menu.");
                    return;
                }
                // Check for firmware upgrade
                if (deviceFirm.CompareTo(latestFirmwareVersion) < 0)
                {
                    // Reached by any device that passed the threshold checks above. It compares
                    // the device's version with latestFirmwareVersion, and an older version gets
                    // the same notice text.
                    Displaynotify("Firmware Update Available", "Notice: There is a firmware update for this model of focuser. Please update your firmware to the latest version with the Upgrade Firmware option in the File Menu.");
                }
            }
        }
        #endregion

        /// <summary>
        /// MoveIn relative for Focuser 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void F1In_BTN_Click(object sender, EventArgs e)
        {
            // Moves inward by the increment control's value, which is truncated to a whole step
            // count. The target is clamped at 0: a position of 100 with an increment of 250 gives
            // -150, which becomes 0.
            try
            {
                double val = F1StepSize.Position;
                int target = myFoc1.Position - (int)val;
                // Without this clamp a large increment near the start of travel would send a
                // negative target to Move.
                if (target < 0)
                    target = 0;

                myFoc1.Move(target);
            }
            catch (System.Exception er)
            {
                // A driver error containing "Device type error" gets its own explanation; all
                // other failures are logged and shown under a generic title.
                if (er.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Relative Move In Failure", er);
            }
        }

        /// <summary>
        /// MoveOut Relative for focuser 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void F1OUT_Btn_Click(object sender, EventArgs e)
        {
            // Moves outward by the truncated increment, clamped at MaxStep. For example, 9900 plus
            // 250 with a MaxStep of 10000 gives 10150, which becomes 10000.
            try
            {
                double val = F1StepSize.Position;
                int target = myFoc1.Position + (int)val;
                // The limit is the driver's MaxStep, read again on each click, so a changed
                // maximum in the device applies at once.
                if (target > myFoc1.MaxStep)
                    target = myFoc1.MaxStep;

                myFoc1.Move(target);
            }
            catch (System.Exception er)
            {
                if (er.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Relative Move Out Failure", er);
            }
        }

        /// <summary>
        /// Move In button for focuser 2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void F2In_BTN_Click(object sender, EventArgs e)
        {
            // Focuser 2 version of the inward move: the target is the current position minus the
            // truncated increment, never below 0.
            try
            {
                double val = F2StepSize.Position;
                int target = myFoc2.Position - (int)val;
                if (target < 0)
                    target = 0;

                myFoc2.Move(target);
            }
            catch (System.Exception er)
            {
                if (er.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Relative Move In Failure", er);
            }
        }

        /// <summary>
        /// Move Out Button for focuser 2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void F2OUT_BTN_Click(object sender, EventArgs e)
        {
            // Focuser 2 version of the outward move: the target is the current position plus the
            // truncated increment, never above MaxStep.
            try
            {
                double val = F2StepSize.Position;
                int target = myFoc2.Position + (int)val;
                if (target > myFoc2.MaxStep)
                    target = myFoc2.MaxStep;

                myFoc2.Move(target);
            }
            catch (System.Exception er)
            {
                if (er.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Relative Move Out Failure", er);
            }
        }

        /// <summary>
        /// Setup Dialog for Focuser 1
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void setupFocuser1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // When Foc1_CHK is unchecked, this menu entry opens the focuser 2 dialog instead, and
            // setupFocuser2ToolStripMenuItem_Click does the opposite.
            if (!Foc1_CHK.Checked)
            {
                Focuser2SetupDialogDisplay();
                return;
            }
            Focuser1SetupDialogDisplay();
        }

        /// <summary>
        /// Setup Dialog for Focuser 2
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void setupFocuser2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The mirror of the focuser 1 entry. The dialog that opens depends on Foc1_CHK as well
            // as on which entry was clicked.
            if (!Foc1_CHK.Checked)
            {
                Focuser1SetupDialogDisplay();
                return;
            }
            Focuser2SetupDialogDisplay();
        }

        /// <summary>
        /// Display the devices setup dialog for focuser 1
        /// </summary>
		private void Focuser1SetupDialogDisplay()
		{
			// Opens the driver's own setup dialog for focuser 1 and then rebuilds the parts of the
			// column that the polling pass sets only when the link state changes. Failures are
			// logged and shown under "Setup Dialog Failure".
			try
			{
                // Polling is stopped and the form hidden while the driver's own dialog runs, so no
                // status calls reach the device meanwhile. The finally block restarts the timer
                // and shows the form again even if the dialog fails.
                statusUpdateTimer.Enabled = false;
                this.Enabled = false;
                this.Hide();
                // The current position display units are passed as the action's parameter, so the
                // driver's dialog can use the same units as the form.
                myFoc1.Action("SetupDialogNonStandard", Settings.Default.PosDisplayUnits);
                this.Refresh();
                // The Sync or Home layout is chosen again from the device type here. The polling
                // pass sets this layout only when the link first comes up, so it would otherwise
                // keep what it had before the dialog.
                if (foc1Connected)
				{
					if (myFoc1.Action("GetDeviceType","")[0] == 'O')
					{
						SyncHomeF1_BTN.Text = "Home";
						SyncPosF1_TB.Enabled = false;
						SyncUnitsF1_LBL.Text = string.Empty;
						SyncPosF1_TB.Visible = false;
						SyncUnitsF1_LBL.Visible = false;
					}
					else
					{
						SyncHomeF1_BTN.Text = "Sync";
						SyncPosF1_TB.Enabled = true;
						SyncPosF1_TB.Visible = true;
						SyncUnitsF1_LBL.Visible = true;
					}
				}
                // The nickname is read again right away, so the label shows a new value before the
                // next polling pass.
                if (foc1Connected)
                {
                    // Update Nickname Display
                    f1NicknameLBL.Text = myFoc1.Action("GetDeviceNickname", "");
                }
            }
			catch (System.Exception er)
			{
				LogAndDisplayException("Setup Dialog Failure", er);
			}
            finally
            {
                statusUpdateTimer.Enabled = true;
                // Shown and enabled again after a failed dialog too.
                this.Enabled = true;
                this.Show();
            }
		}

        /// <summary>
        /// Display the device setup dialog for focuser 2
        /// </summary>
        private void Focuser2SetupDialogDisplay()
        {
            // Focuser 2 counterpart of Focuser1SetupDialogDisplay: it opens the driver's setup
            // dialog, then rebuilds the Sync or Home layout and the nickname from the device.
            try
            {
                // Same sequence as focuser 1: polling is stopped and the form hidden while the
                // driver dialog runs, and finally always restarts the timer and shows the form.
                statusUpdateTimer.Enabled = false;
                this.Enabled = false;
                this.Hide();
                myFoc2.Action("SetupDialogNonStandard", Settings.Default.PosDisplayUnits);
                this.Refresh();
                // The link is read again through foc2Connected after the dialog. If it is down,
                // the layout and nickname are left for the polling pass.
                if (foc2Connected)
                {
                    if (myFoc2.Action("GetDeviceType", "")[0] == 'O')
                    {
                        SyncHomeF2_BTN.Text = "Home";
                        SyncPosF2_TB.Enabled = false;
                        SyncUnitsF2_LBL.Text = string.Empty;
                        SyncPosF2_TB.Visible = false;
                        SyncUnitsF2_LBL.Visible = false;
                    }
                    else
                    {
                        SyncHomeF2_BTN.Text = "Sync";
                        SyncPosF2_TB.Enabled = true;
                        SyncPosF2_TB.Visible = true;
                        SyncUnitsF2_LBL.Visible = true;
                    }
                }
                if (foc2Connected)
                {
                    // Update Nickname Display
                    f2NicknameLBL.Text = myFoc2.Action("GetDeviceNickname", "");
                }
            }
            catch (System.Exception er)
            {
                LogAndDisplayException("Setup Dialog Failure", er);
            }
            finally
            {
                statusUpdateTimer.Enabled = true;
                // Shown and enabled again after a failed dialog too.
                this.Enabled = true;
                this.Show();
            }
        }

        /// <summary>
        /// Sends focuser 1 to the absolute position in the go-to control. Values above MaxStep are
        /// rejected with a message, and a target equal to the current position sends no command.
        /// </summary>
        private void F1GoToBTN_Click(object sender, EventArgs e)
        {
            try
            {
                // The go-to control's Position is compared against MaxStep and passed to Move, so
                // it is used here as a step count whatever the display units are.
                int destVal = Foc1Goto.Position;
                string units = Settings.Default.PosDisplayUnits;
                // The error text gives the limit in the current display units. A MaxStep of 10000
                // at a step size of 2.5 reads "25000.00 Microns", or "25.00 mm" in millimetres.
                if (destVal > myFoc1.MaxStep)
                {
                    double tempStep = myFoc1.MaxStep;
                    // In microns the limit is rounded to a whole number before formatting; in
                    // millimetres it keeps its fraction, and in steps it stays as MaxStep.
                    if (units == "Microns")
                        tempStep = (int)Math.Round(tempStep * myFoc1.StepSize);
                    else if (units == "mm")
                        tempStep = tempStep * myFoc1.StepSize / 1000.0;
                    MessageBox.Show("The requested position must be less than or equal to " + tempStep.ToString("0.00") + " " + Settings.Default.PosDisplayUnits, "Error");
                    return;
                }
                else if (destVal == myFoc1.Position)
                {
                    // Nothing is sent to the device when it is already at the requested position.
                    return;
                }
                else
                {
                    myFoc1.Move(destVal);
                }
            }
            catch (System.Exception er)
            {
                if (er.Message.Contains("Device type error"))
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                else
                    LogAndDisplayException("Absolute Move Failure", er);
            }
        }
    }
}
