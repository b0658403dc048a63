/*
 * Mirrors up to two focusers, reached through ASCOM Focuser drivers held in myFoc1 and myFoc2,
 * into this form's controls, and turns button and menu clicks into driver calls. The status
 * methods read link state, position, temperature and compensation mode, and show them in the units
 * chosen in Properties.Settings.Default. They use the F1LastConnectedState and
 * F2LastConnectedState flags so that controls are enabled or disabled only when the link state
 * changes. Click handlers toggle the link, make relative, absolute and centering moves, halt
 * motion and open the driver's setup dialog. The view menu handlers choose which layout rows are
 * visible, rescale them and save the choices to settings.
 */
using ASCOM.DriverAccess;
using Optec;
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace FocusLynx_Commander
{
    public partial class Form1 : Form
    {
        #region Status Update Methods
        /// <summary>
        /// Refreshes the first focuser's area in two layers. Every pass while linked refreshes the
        /// readouts, nickname, Halt button and compensation radios. The controls are enabled or
        /// disabled only on the pass where the link state differs from F1LastConnectedState. Any
        /// exception from the driver is logged by the outer catch and leaves the controls as they
        /// were.
        /// </summary>
        private void updateStatusFoc1()
        {
            try
            {
                // With no driver object nothing is touched, so the controls keep whatever state
                // the previous pass left them in.
                if (null != myFoc1)
                {
                    if (myFoc1.Link)
                    {
                        // Device is connected. Update all of the fields on the screen with the current values
                        updateF1PositionAndTemp();
                        // The nickname is read through a custom driver Action on every linked
                        // pass, so a name changed elsewhere appears on the next pass.
                        f1NicknameLBL.Text = myFoc1.Action("GetDeviceNickname", "");
						// Halt is usable only while the driver reports IsMoving, so it turns grey
						// again on the first pass after a move ends.
						if (myFoc1.IsMoving) f1Halt.Enabled = true;
						else f1Halt.Enabled = false;

                        // This inner try absorbs a failure while reading the compensation mode, so
                        // the units label and the first-connection setup below still run.
                        try
                        {
                            // The && short-circuits, so TempComp is read only when
                            // TempCompAvailable is true. A focuser without compensation always
                            // shows OFF.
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
                        catch (Exception temperror)
                        {
                            var chars = temperror.Message.ToArray();
                        }

                        // The units label is rewritten on every linked pass, so a change to
                        // PosDisplayUnits shows without reconnecting.
                        SyncUnitsF1_LBL.Text = Properties.Settings.Default.PosDisplayUnits;

                        //Check to see if we just transitioned into the connected state, if so
                        // set the field values on this first pass
                        if (F1LastConnectedState) return;

                        // Runs only on the first linked pass. When the first character of the
                        // device type reply is 'O', the Sync control becomes Home only and the
                        // position box and units label are hidden. An empty reply throws on [0],
                        // the outer catch logs it, and F1LastConnectedState stays false, so the
                        // next pass tries again.
                        if (myFoc1.Action("GetDeviceType", "")[0] == 'O') 
                        {
                            // the connected device is an odd duck need to display home only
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

                        // The flag is set only after the device type check succeeds, so a failure
                        // above makes the next pass redo this whole block.
                        F1LastConnectedState = true;

                        // The red light marks a live link and the grey light an absent one.
                        // Clicking this image toggles the link in PowerLight1_Click.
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
                        // Only the first focuser's status pass writes StatusLabel, so the hub text
                        // follows focuser 1's link alone.
                        StatusLabel.Text = "Hub Connected!";
                    }
                    else
                    {
						// Already disconnected: returning here keeps the "-----" placeholders and
						// disabled controls from being rewritten on every pass. The teardown below
						// runs once per disconnect.
						if (!F1LastConnectedState) return;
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
						StatusLabel.Text = "Hub Not Connected";
					}
				}
			}
            catch (Exception ex)
            {
                // Both ex.ToString() and ex.Message go into the log entry. Logging here keeps a
                // driver error from escaping into the caller.
                EventLogger.LogMessage("Error received while updating device status. " + ex.ToString() + " " + ex.Message, TraceLevel.Error);
            }
        }       

        /// <summary>
        /// Same two-layer refresh as updateStatusFoc1, for myFoc2 and the F2 controls. The
        /// compensation radios here are not wrapped in their own try, so a failure there jumps to
        /// the outer catch and skips the rest of the pass. StatusLabel is never written.
        /// </summary>
        private void updateStatusFoc2()
        {
            try
            {
                if (null != myFoc2)
                {
                    if (myFoc2.Link)
                    {
                        // Device is connected. Update all of the fields on the screen with the current values
                        updateF2PositionAndTemp();
                        f2NicknameLBL.Text = myFoc2.Action("GetDeviceNickname", "");
						
						if (myFoc2.IsMoving) f2Halt.Enabled = true;
						else f2Halt.Enabled = false;

						// TempComp is consulted only when TempCompAvailable is true, because the
						// && short-circuits.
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
						
						SyncUnitsF2_LBL.Text = Properties.Settings.Default.PosDisplayUnits;

						//Check to see if we just transitioned into the connected state, if so
						// set the field values on this first pass
						if (F2LastConnectedState) return;

						// Runs on the first linked pass only. A reply whose first character is 'O'
						// switches to the Home-only layout. An empty reply throws, is logged, and
						// the setup is retried on the next pass because F2LastConnectedState is
						// still false.
						if(myFoc2.Action("GetDeviceType", "")[0] == 'O')
                        {
                            // the connected device is an odd duck need to display home only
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
                        // From here to the end of this branch runs once per transition into the
                        // linked state and enables every F2 control.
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
                    }
                    else
                    {
						// The return keeps the disconnect teardown to one pass. The first unlinked
						// pass after a linked one greys the controls and resets the readouts to
						// "-----".
						if (!F2LastConnectedState) return;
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
                        SyncUnitsF2_LBL.Text = string.Empty;
                        F2PosDRO.Text = "-----"; ;
                        F2TempDRO.Text = "-----";
                    }
                }
            }
            catch (Exception ex)
            {
                EventLogger.LogMessage("Error received while updating device status. " + ex.ToString() + " " + ex.Message, TraceLevel.Error);
            }
        }
        /// <summary>
        /// Fills the position and temperature readouts for focuser 1 and relabels the row captions
        /// to match the chosen units. Position is converted from steps using StepSize, which the
        /// conversions treat as microns per step. A PosDisplayUnits value that matches none of the
        /// three strings leaves the position readout and captions unchanged.
        /// </summary>
        private void updateF1PositionAndTemp()
        {
            try
            {
                // Steps are shown as a zero-padded six-digit integer; for example, position 1234
                // is shown as "001234".
                if (Properties.Settings.Default.PosDisplayUnits == "Steps")
                {
                    Pos_LBL.Text = "Position(Steps)";
                    StepSize_LBL.Text = "Increment(st)";
                    F1PosDRO.Text = myFoc1.Position.ToString("000000");
                }
                else if (Properties.Settings.Default.PosDisplayUnits == "Microns")
                {
                    Pos_LBL.Text = "Position(Microns)";
                    StepSize_LBL.Text = "Increment(um)";
                    // For example, 5000 steps × 2.5 µm per step = 12500, shown as "0012500". The
                    // "0000000" format rounds away any fraction.
                    double posInMicrons = (myFoc1.Position) * myFoc1.StepSize;
                    F1PosDRO.Text = posInMicrons.ToString("0000000");
                }
                else if (Properties.Settings.Default.PosDisplayUnits == "mm")
                {
                    Pos_LBL.Text = "Position(mm)";
                    StepSize_LBL.Text = "Increment(mm)";
                    // Microns are divided by 1000. For example, 5000 × 2.5 / 1000 = 12.5, shown as
                    // "00012.5".
                    double posInMM = (myFoc1.Position) * myFoc1.StepSize / 1000;
                    F1PosDRO.Text = posInMM.ToString("00000.0");
                }

                try
                {
                    // A temperature is shown only when the focuser reports compensation support.
                    // Otherwise the readout shows keypad status or "-----".
                    if (myFoc1.TempCompAvailable)
                    {
                        switch (Properties.Settings.Default.TempDisplayUnits)
                        {
                            case "F":
                                Temp1_LBL.Text = "Temperature(\u00B0F)";
                                // The Fahrenheit conversion treats the driver's Temperature as
                                // Celsius: 20 °C gives 20 × 9 / 5 + 32 = 68, shown as "068.0".
                                double tempF = (myFoc1.Temperature * 9.0 / 5.0) + 32.0;
                                F1TempDRO.Text = tempF.ToString("000.0");
                                break;
                            case "K":
                                Temp1_LBL.Text = "Temperature(K)";
                                // Adds 273.15, so 20 °C shows as 293.2 K.
                                double tempK = myFoc1.Temperature + 273.15;
                                F1TempDRO.Text = tempK.ToString("000.0");
                                break;
                            case "C":
                            // Any setting other than "F" or "K", including "C", falls through to
                            // Celsius, so an unknown value still gives a readable temperature.
                            default:
                                Temp1_LBL.Text = "Temperature(\u00B0C)";
                                F1TempDRO.Text = myFoc1.Temperature.ToString("000.0");
                                break;
                        }
                    }
                    else
                    {
                        // The custom Action reply is parsed with Convert.ToBoolean, which accepts
                        // "True" or "False" in any case. Any other text throws FormatException,
                        // and the catch below turns it into "-----".
                        if (Convert.ToBoolean(myFoc1.Action("IsKeyPadConnected", "")))
                        {
                            F1TempDRO.Text = "KeyPad";
                        }
                        else
                        {
                            F1TempDRO.Text = "-----";
                        }
                    }
                }
                catch
                {
                    // Any failure in the temperature part ends with the placeholder instead of a
                    // stale value. It does not undo the position update made above.
                    F1TempDRO.Text = "-----";
                }
				// Application.DoEvents processes pending window messages before returning, after
				// the labels have been set.
				Application.DoEvents();
				} catch (Exception e) { EventLogger.LogMessage(e); }
			}
       
        /// <summary>
        /// Same conversions and fallbacks as updateF1PositionAndTemp, for myFoc2 and the second
        /// column's labels (Pos2_LBL, StepSizeLbl2, Temp2_LBL).
        /// </summary>
        private void updateF2PositionAndTemp()
        {
            try
            {
                if (Properties.Settings.Default.PosDisplayUnits == "Steps")
                {
                    Pos2_LBL.Text = "Position(Steps)";
                    // For example, a position of 1234 steps is shown as "001234".
                    F2PosDRO.Text = myFoc2.Position.ToString("000000");
                    StepSizeLbl2.Text = "Increment(st)";
                }
                else if (Properties.Settings.Default.PosDisplayUnits == "Microns")
                {
                    Pos2_LBL.Text = "Position(Microns)";
                    // Position times StepSize gives microns; for example, 5000 × 2.5 = 12500,
                    // shown as "0012500".
                    double posInMicrons = (myFoc2.Position) * myFoc2.StepSize;
                    F2PosDRO.Text = posInMicrons.ToString("0000000");
                    StepSizeLbl2.Text = "Increment(um)";
                }
                else if (Properties.Settings.Default.PosDisplayUnits == "mm")
                {
                    Pos2_LBL.Text = "Position(mm)";
                    StepSizeLbl2.Text = "Increment(mm)";
                    double posInMM = (myFoc2.Position) * myFoc2.StepSize / 1000;
                    // For example, 5000 × 2.5 / 1000 = 12.5, shown as "00012.5".
                    F2PosDRO.Text = posInMM.ToString("00000.0");
                }

                try
                {
                    if (myFoc2.TempCompAvailable)
                    {
                        switch (Properties.Settings.Default.TempDisplayUnits)
                        {
                            case "F":
                                Temp2_LBL.Text = "Temperature(\u00B0F)";
                                // For example, 25 °C gives 25 × 9 / 5 + 32 = 77, shown as "077.0".
                                double tempF = (myFoc2.Temperature * 9.0 / 5.0) + 32.0;
                                F2TempDRO.Text = tempF.ToString("000.0");
                                break;
                            case "K":
                                Temp2_LBL.Text = "Temperature(K)";
                                // Celsius plus 273.15; for example, 0 °C gives 273.15, which the
                                // "000.0" format shows as "273.2".
                                double tempK = myFoc2.Temperature + 273.15;
                                F2TempDRO.Text = tempK.ToString("000.0");
                                break;
                            case "C":
                            default:
                                Temp2_LBL.Text = "Temperature(\u00B0C)";
                                F2TempDRO.Text = myFoc2.Temperature.ToString("000.0");
                                break;
                        }
                    }
                    else
                    {
                        // Convert.ToBoolean throws on any reply other than "True" or "False", and
                        // the catch below shows "-----".
                        if (Convert.ToBoolean(myFoc2.Action("IsKeyPadConnected", "")))
                        {
                            F2TempDRO.Text = "KeyPad";
                        }
                        else
                        {
                            F2TempDRO.Text = "-----";
                        }
                    }
                }
                catch
                {
                    // A failed temperature read only resets this readout; the position already
                    // written stays.
                    F2TempDRO.Text = "-----";
                }
				Application.DoEvents();
				} catch (Exception e) { EventLogger.LogMessage(e); }
			}		
		#endregion

		/// <summary>
		/// Only the two driver references trade places. Every later access through myFoc1 or myFoc2
		/// reaches the other driver, while the F1/F2 controls and flags stay where they are.
		/// </summary>
		private void swapFocusers()
		{
			//The i2c address of the focusers has been swapped so we need to also swap the role of the driver controllers.
			//This way focus one will always be i2c = 40 and focus 2 will always be i2c = 41
			ASCOM.DriverAccess.Focuser focSwap = myFoc1;
			myFoc1 = myFoc2;
			myFoc2 = focSwap;
		}
        /// <summary>
        /// Changes only the two column widths of tableLayoutPanel1, based on the Focuser2Disabled
        /// setting.
        /// </summary>
        private void setFormWidth()
        {
            //Check to see if we are to show both focusers or just one
            if (Properties.Settings.Default.Focuser2Disabled)
            {
                //collapse the column relating to the 2nd focuser
                tableLayoutPanel1.ColumnStyles[1].Width = 0f;
                // The first column takes the full width so the remaining focuser fills the form.
                tableLayoutPanel1.ColumnStyles[0].Width = 100f;
            }
            else
            {
                //split the width evenly between both focusers
                tableLayoutPanel1.ColumnStyles[1].Width = 50f;
                tableLayoutPanel1.ColumnStyles[0].Width = 50f;
            }
        }

        /// <summary>
        /// Rebuilds the row heights of tableLayoutPanel1 from the view menu checks. Each check is
        /// copied into its setting, and each row is reset to its Row*OriginalHeight value or to 0.
        /// All non-zero rows are then rescaled so they sum to 100, and the settings are saved.
        /// Resetting from the stored originals each time keeps the repeated rescaling from
        /// compounding.
        /// </summary>
        private void setFormHeight()
        {
			Properties.Settings.Default.DisplayPositionAndTemperature = positionAndTemperatureToolStripMenuItem.Checked;
            // Row 0 has no menu item and is always restored, so it stays visible whatever else is
            // hidden.
            tableLayoutPanel1.RowStyles[0].Height = Row0OriginalHeight;
            if (positionAndTemperatureToolStripMenuItem.Checked)
            {
                tableLayoutPanel1.RowStyles[1].Height = Row1OriginalHeight;
            }
            else
            {
                tableLayoutPanel1.RowStyles[1].Height = 0;
            }

            Properties.Settings.Default.DisplayRelativeFocusAdjust = relativeFocusAdjustToolStripMenuItem.Checked;
            if (relativeFocusAdjustToolStripMenuItem.Checked)
            {
                tableLayoutPanel1.RowStyles[2].Height = Row2OriginalHeight;
            }
            else
            {
                tableLayoutPanel1.RowStyles[2].Height = 0;
            }

            Properties.Settings.Default.DisplayTempComp = temperatureCompensationToolStripMenuItem.Checked;
            if (temperatureCompensationToolStripMenuItem.Checked)
			{
                tableLayoutPanel1.RowStyles[3].Height = Row3OriginalHeight;
            }
            else
            {
                tableLayoutPanel1.RowStyles[3].Height = 0;
            }

            Properties.Settings.Default.DisplaySyncHomeBtn = syncHomeButtonToolStripMenuItem.Checked;
            if (syncHomeButtonToolStripMenuItem.Checked)
            {
                tableLayoutPanel1.RowStyles[4].Height = Row4OriginalHeight;
            }
            else
            {
                tableLayoutPanel1.RowStyles[4].Height = 0;
            }

            Properties.Settings.Default.DisplayAbsoluteFocusAdjust = absoluteFocusAdjustToolStripMenuItem.Checked;
            if (absoluteFocusAdjustToolStripMenuItem.Checked)
            {
                // Absolute focus adjust spans rows 5 and 6, so both are shown or hidden together.
                tableLayoutPanel1.RowStyles[5].Height = Row5OriginalHeight;
                tableLayoutPanel1.RowStyles[6].Height = Row6OriginalHeight;
            }
            else
            {
                tableLayoutPanel1.RowStyles[5].Height = 0;
                tableLayoutPanel1.RowStyles[6].Height = 0;
            }

            Properties.Settings.Default.DisplayRelativeFocusOffsets = relativeFocusOffsetsToolStripMenuItem.Checked;
            if (relativeFocusOffsetsToolStripMenuItem.Checked)
            {
                tableLayoutPanel1.RowStyles[7].Height = Row7OriginalHeight;
                tableLayoutPanel1.RowStyles[8].Height = Row8OriginalHeight;
                
                // The offset panels are also hidden, besides setting the rows to zero height, so
                // their controls disappear completely when the rows collapse.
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

            Properties.Settings.Default.DisplayAbsoluteFocusPresets = absoluteFocusPresetsToolStripMenuItem.Checked;
            if (absoluteFocusPresetsToolStripMenuItem.Checked)
            {
                tableLayoutPanel1.RowStyles[9].Height = Row9OriginalHeight;
                tableLayoutPanel1.RowStyles[10].Height = Row10OriginalHeight;
                
                // Preset panels follow the same pattern as the offset panels: rows 9 and 10 plus
                // explicit Visible flags.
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

            // The sum is taken after every row has been reset, so it reflects only the rows left
            // visible.
            float totalHeight = 0;
            foreach (RowStyle rowStyle in tableLayoutPanel1.RowStyles)
            {
                totalHeight += rowStyle.Height;
            }
            // NOTE: Check is there any panel visible or not
            if (totalHeight == 0) return;
            // Rescales each visible row to its share of the total. For example, heights 30, 20 and
            // 0 sum to 50 and become 60, 40 and 0. Hidden rows stay at 0 so they do not reappear.
            foreach (RowStyle rowStyle in tableLayoutPanel1.RowStyles)
            {
                if (rowStyle.Height != 0)
                    rowStyle.Height = 100 * (rowStyle.Height / totalHeight);
            }
            // Saves once, after all seven Display* settings have been copied from their menu
            // items.
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Toggles focuser 1's link through the foc1Connected property. When the link is then up,
        /// the Sync control's position is set to mid-travel. Any exception in that step is logged
        /// and shown. The wait cursor is always restored.
        /// </summary>
        private void PowerLight1_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Flipping foc1Connected reads Link and writes its opposite. The setter may throw
                // ApplicationException, which the catch below reports.
                foc1Connected = !foc1Connected;
                if (myFoc1.Link)
                {
                    // MaxStep is an integer, so the division truncates; for example, MaxStep 10001
                    // gives a Sync position of 5000.
                    Foc1Sync.Position = Convert.ToInt32(myFoc1.MaxStep / 2);
                }
            }
            catch (Exception ex)
            {
                LogAndDisplayException("Connection Error", ex);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }

            try
            {
                // Pushes the step size into the Sync, Goto and increment controls so their unit
                // conversions match this focuser. Any exception here is discarded silently.
                Foc1Sync.UpdateUnits(myFoc1.StepSize);
                Foc1Goto.UpdateUnits(myFoc1.StepSize);
                F1StepSize.UpdateUnits(myFoc1.StepSize);
            }
            catch { }
        }
        /// <summary>
        /// Same toggle and unit refresh as PowerLight1_Click, for focuser 2, with a different error
        /// caption.
        /// </summary>
        private void PowerLight2_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                foc2Connected = !foc2Connected;
                if (myFoc2.Link)
                {
                    // Integer halving of MaxStep; for example, 20000 gives a Sync position of
                    // 10000.
                    Foc2Sync.Position = Convert.ToInt32(myFoc2.MaxStep / 2);
                }
            }
            catch (Exception ex)
            {
                LogAndDisplayException("Connection/Disconnection Error", ex);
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

        // Sets and displays the Focuser.Link
        private bool foc1Connected
        {
            // Reads Link straight from the driver every time, so the value is never cached.
            get { return myFoc1.Link; }
            // Setting Link connects or disconnects the driver. The failure is classified by the
            // inner exception's text: access-denied, "Unable to connect" and ApplicationException
            // cases are shown in a message box. Any other failure is rethrown as a generic
            // communication error when connecting, and only logged when disconnecting.
            set
            {
                try
                {
                    myFoc1.Link = value;
                }
                catch (Exception ex)
                {
                    // The classification reads ex.InnerException through ToString() and Message,
                    // matching on the text rather than on the exception type.
                    if (ex.InnerException.ToString().Contains("UnauthorizedAccessException") || ex.InnerException.Message.Contains("Unable to connect"))
                    {
                        MessageBox.Show(ex.InnerException.Message, "Connection Attempt Failed");
                    }
                    else if (ex.InnerException.ToString().Contains("ApplicationException"))
                    {
                        MessageBox.Show(ex.InnerException.Message, "Connection Attempt Failed");
                    }
                    else
                    {
                        if (value)
                        {
                            // This ApplicationException reaches PowerLight1_Click's catch, which
                            // logs and displays it.
                            throw new ApplicationException("Communication with the device has been broken. The device has exceeded the maximum number of allowed consecutive timeouts. Please check your cables to ensure a good clean connection. If the problem persists, please contact technical support.");
                        }
                        else
                        {
                            // A failed disconnect is only written to the log, so the user sees no
                            // dialog.
                            EventLogger.LogMessage(ex);
                        }
                    }
                }
            }
        }

        // Sets and displays the Focuser.Link
        private bool foc2Connected
        {
            // Live Link value of focuser 2.
            get { return myFoc2.Link; }
            set
            {
                try
                {
                    myFoc2.Link = value;
                }
                catch (Exception ex)
                {
                    // For focuser 2 only UnauthorizedAccessException and ApplicationException text
                    // lead to a dialog. An "Unable to connect" message falls through to the
                    // rethrow when connecting.
                    if (ex.InnerException.ToString().Contains("UnauthorizedAccessException"))
                    {
                        MessageBox.Show(ex.InnerException.Message, "Connection Attempt Failed");
                    }
                    else if (ex.InnerException.ToString().Contains("ApplicationException"))
                    {
                        MessageBox.Show(ex.InnerException.Message, "Connection Attempt Failed");
                    }
                    else
                    {
                        if (value)
                        {
                            throw new ApplicationException("Communication with the device has been broken. The device has exceeded the maximum number of allowed consecutive timeouts. Please check your cables to ensure a good clean connection. If the problem persists, please contact technical support.");
                        }
                        else
                        {
                            EventLogger.LogMessage(ex);
                        }
                    }
                }
            }
        }

        #region Focus In/Out Button Methods
        /// <summary>
        /// Moves focuser 1 inward by the increment control's value. The increment is cast to int
        /// and treated as a step count, and the target is clamped at 0.
        /// </summary>
        private void F1In_BTN_Click(object sender, EventArgs e)
        {
            try
            {
                int jump = (int)F1StepSize.Position;
                int newPos = myFoc1.Position - jump;
                // Clamping example: at position 100 with an increment of 250, the target of -150
                // becomes 0.
                if (newPos < 0)
                {
                    newPos = 0;
                }
                myFoc1.Move(newPos);
            }
            catch (Exception ex)
            {
                // Driver errors whose message contains "Device type error" get a specific hint
                // about the device type setting. All others are logged and displayed.
                if (ex.Message.Contains("Device type error"))
                {
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                }
                else
                {
                    LogAndDisplayException("Relative Move In Failure", ex);
                }
            }
        }
        /// <summary>
        /// Moves focuser 1 outward by the increment, clamping the target to MaxStep.
        /// </summary>
        private void F1OUT_Btn_Click(object sender, EventArgs e)
        {
            try
            {
                int jump = (int)F1StepSize.Position;
                int newPos = myFoc1.Position + jump;
                // Clamping example: at 9900 with an increment of 250 and MaxStep 10000, the target
                // of 10150 becomes 10000.
                if (newPos > myFoc1.MaxStep)
                {
                    newPos = myFoc1.MaxStep;
                }
                myFoc1.Move(newPos);
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                {
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                }
                else
                {
                    LogAndDisplayException("Relative Move Out Failure", ex);
                }
            }
        }

        /// <summary>
        /// Inward move for focuser 2, with the same clamp at 0 and the same error handling as
        /// F1In_BTN_Click.
        /// </summary>
        private void F2In_BTN_Click(object sender, EventArgs e)
        {
            try
            {
                int jump = (int)F2StepSize.Position;
                // For example, at 50 with an increment of 100 the target of -50 is clamped to 0.
                int newPos = myFoc2.Position - jump;
                if (newPos < 0)
                {
                    newPos = 0;
                }
                myFoc2.Move(newPos);
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                {
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                }
                else
                {
                    LogAndDisplayException("Relative Move In Failure", ex);
                }
            }
        }

        /// <summary>
        /// Outward move for focuser 2, clamped to its own MaxStep.
        /// </summary>
        private void F2OUT_BTN_Click(object sender, EventArgs e)
        {
            try
            {
                int jump = (int)F2StepSize.Position;
                // For example, at 19950 with an increment of 100 and MaxStep 20000, the target of
                // 20050 becomes 20000.
                int newPos = myFoc2.Position + jump;
                if (newPos > myFoc2.MaxStep)
                {
                    newPos = myFoc2.MaxStep;
                }
                myFoc2.Move(newPos);
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                {
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                }
                else
                {
                    LogAndDisplayException("Relative Move Out Failure", ex);
                }
            }
        }
        #endregion

        #region Setup Dialog Methods
        /// <summary>
        /// The status timer is stopped and the form hidden while the driver's setup dialog is open,
        /// so polling does not call the driver at the same time. The finally block always restarts
        /// the timer and shows the form again.
        /// </summary>
        private void setupFocuser1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                statusUpdateTimer.Enabled = false;
                this.Enabled = false;
                this.Hide();
                // The custom action opens the driver's dialog and passes the current
                // PosDisplayUnits as its parameter.
                myFoc1.Action("SetupDialogNonStandard", Properties.Settings.Default.PosDisplayUnits);
                this.Refresh();

                // Device type and nickname are read again after the dialog returns, so the
                // Sync/Home layout and the nickname label match the device's current replies.
                if (foc1Connected)
                {
                    if (myFoc1.Action("GetDeviceType", "")[0] == 'O') 
                    {
						// the connected device is an odd duck need to display home only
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
                // The nickname is read only while linked, because the custom Action needs a live
                // connection.
                if (foc1Connected)
                {
                    f1NicknameLBL.Text = myFoc1.Action("GetDeviceNickname", "");
                }
            }
            catch (Exception ex)
            {
                LogAndDisplayException("Setup Dialog Failure", ex);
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
        /// Same sequence as setupFocuser1ToolStripMenuItem_Click, for myFoc2: stop the timer, hide
        /// the form, run the dialog, refresh the Sync/Home layout and nickname, then restore the
        /// form in finally.
        /// </summary>
        private void setupFocuser2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                statusUpdateTimer.Enabled = false;
                this.Enabled = false;
                this.Hide();
                // The current position units go to the driver's dialog as the action parameter.
                myFoc2.Action("SetupDialogNonStandard", Properties.Settings.Default.PosDisplayUnits);
                this.Refresh();

                if (foc2Connected)
                {
                    // A reply whose first character is 'O' selects the Home-only layout. An empty
                    // reply throws and is reported as a setup dialog failure.
                    if (myFoc2.Action("GetDeviceType", "")[0] == 'O')
                    {
						// the connected device is an odd duck need to display home only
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
                    f2NicknameLBL.Text = myFoc2.Action("GetDeviceNickname", "");
                }
            }
            catch (Exception ex)
            {
                LogAndDisplayException("Setup Dialog Failure", ex);
            }
            finally
            {
                // Restoring the timer in finally means polling resumes even after an exception
                // above.
                statusUpdateTimer.Enabled = true;
                // Shown and enabled again after a failed dialog too.
                this.Enabled = true;
                this.Show();
            }
        }
        #endregion

        #region GoToButton Methods
        /// <summary>
        /// Moves focuser 1 to the absolute position in the Goto control. The value is converted to
        /// int and compared to MaxStep as a step count. An over-range request is refused with a
        /// message giving the limit in the display units. No move is sent when the target equals
        /// the current position.
        /// </summary>
        private void F1GoToBTN_Click(object sender, EventArgs e)
        {
            try
            {
                int newPos;
                newPos = Convert.ToInt32(Foc1Goto.Position);
                string displayUnits = Properties.Settings.Default.PosDisplayUnits;
                //check to see if the request is outside of the maximum allowed positions
                if (newPos > myFoc1.MaxStep)
                {
                    // The limit is converted for the message. For example, MaxStep 10000 with
                    // StepSize 2.5 gives 25000 in Microns or 25 in mm, shown as "25000.00" and
                    // "25.00".
                    double temp = myFoc1.MaxStep;
                    if (displayUnits == "Microns")
                    {
                        // Rounds microns to a whole number before formatting, so the "0.00" format
                        // always ends in ".00" for Microns.
                        temp = (int)Math.Round(temp * myFoc1.StepSize);
                    }
                    else if (displayUnits == "mm")
                    {
                        temp = (temp * myFoc1.StepSize) / 1000;
                    }
                    MessageBox.Show("The requested position must be less than or equal to " + temp.ToString("0.00") + " " + Properties.Settings.Default.PosDisplayUnits, "Error");
                    return;
                }

                // Skipping an equal target avoids sending a zero-length move.
                if (newPos != myFoc1.Position)
                {
                    myFoc1.Move(newPos);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                {
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                }
                else
                {
                    LogAndDisplayException("Absolute Move Failure", ex);
                }
            }
        }

        /// <summary>
        /// Absolute move for focuser 2. The limit in display units is computed before the range
        /// check rather than inside it, but the resulting message and behaviour match
        /// F1GoToBTN_Click.
        /// </summary>
        private void F2GoToBtn_Click(object sender, EventArgs e)
        {
            try
            {
                int newPos;
                newPos = Convert.ToInt32(Foc2Goto.Position);
                string displayUnits = Properties.Settings.Default.PosDisplayUnits;
                // For example, MaxStep 20000 with StepSize 2 gives 40000 in Microns or 40 in mm
                // for the message.
                double temp = myFoc2.MaxStep;
                if (displayUnits == "Microns")
                {
                    temp = (int)Math.Round(temp * myFoc2.StepSize);
                }
                else if (displayUnits == "mm")
                {
                    temp = (temp * myFoc2.StepSize) / 1000;
                }

                //check to see if the request is outside of the maximum allowed positions
                if (newPos > myFoc2.MaxStep)
                {
                    MessageBox.Show("The requested position must be less than or equal to " + temp.ToString("0.00") + " " + Properties.Settings.Default.PosDisplayUnits, "Error");
                    return;
                }

                // No Move is issued when the requested step position is already the current one.
                if (newPos != myFoc2.Position)
                {
                    myFoc2.Move(newPos);
                }
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                {
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                }
                else
                {
                    LogAndDisplayException("Absolute Move Failure", ex);
                }
            }
        }

        /// <summary>
        /// Centering is delegated to the driver through the "CenterDevice" custom action, with no
        /// position computed here.
        /// </summary>
        private void F1Center_Btn_Click(object sender, EventArgs e)
        {
            try
            {
                myFoc1.Action("CenterDevice", "");
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                {
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                }
                else
                {
                    LogAndDisplayException("Focuser Centering Error", ex);
                }
            }
        }

        /// <summary>
        /// Focuser 2 counterpart of F1Center_Btn_Click, with the same device-type error hint.
        /// </summary>
        private void F2CenterBtn_Click(object sender, EventArgs e)
        {
            try
            {
                myFoc2.Action("CenterDevice", "");
            }
            catch (Exception ex)
            {
                if (ex.Message.Contains("Device type error"))
                {
                    MessageBox.Show("Device type has been set incorrectly. If you have a FastFocus focuser, unplug it and make sure that you set the Device Type correctly before reconnecting", "Device Type Error");
                }
                else
                {
                    LogAndDisplayException("Focuser Centering Error", ex);
                }
            }
        }
        #endregion

        #region Local Server Overrides
        /// <summary>
        /// Saves the settings, then rebuilds the layout. setFormHeight copies the current menu
        /// checks into settings and saves again.
        /// </summary>
        private void viewItemToolStripMenuItem_CheckStateChanged(object sender, EventArgs e)
        {
			Properties.Settings.Default.Save();
			setFormHeight();
		}

		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Checks every view menu item and makes sure both focuser check boxes are on.
        /// </summary>
        private void showAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            positionAndTemperatureToolStripMenuItem.Checked = true;
            relativeFocusAdjustToolStripMenuItem.Checked = true;
            temperatureCompensationToolStripMenuItem.Checked = true;
            absoluteFocusAdjustToolStripMenuItem.Checked = true;
            relativeFocusOffsetsToolStripMenuItem.Checked = true;
            absoluteFocusPresetsToolStripMenuItem.Checked = true;
            syncHomeButtonToolStripMenuItem.Checked = true;
            // Setting Checked in code does not raise a CheckBox's Click event, so the Click
            // handler is called directly to apply the change.
            if (Foc1_CHK.Checked == false) { Foc1_CHK.Checked = true; Foc1_CHK_Click(sender, e); }
            if (Foc2_CHK.Checked == false) { Foc2_CHK.Checked = true; Foc2_CHK_Click(sender, e); }

		}

        /// <summary>
        /// Saves the choice immediately and applies it through TopMost, so the window's stacking
        /// changes at once.
        /// </summary>
        private void alwaysOnTopToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
			Properties.Settings.Default.AlwaysOnTop = alwaysOnTopToolStripMenuItem.Checked;
			Properties.Settings.Default.Save();
			this.TopMost = alwaysOnTopToolStripMenuItem.Checked;
        }
        #endregion

        /// <summary>
        /// Stops focuser 1's current move through the driver's Halt. updateStatusFoc1 enables this
        /// button only while IsMoving reports true.
        /// </summary>
        private void f1Halt_Click(object sender, EventArgs e)
		{
			myFoc1.Halt();
		}

		/// <summary>
		/// Stops focuser 2's current move. The button's enabled state follows IsMoving in
		/// updateStatusFoc2.
		/// </summary>
		private void f2Halt_Click(object sender, EventArgs e)
		{
			myFoc2.Halt();
		}
	}
}
