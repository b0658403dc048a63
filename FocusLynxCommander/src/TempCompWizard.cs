/*
 * Guides the user through a five-step temperature compensation calibration for a connected ASCOM
 * focuser. Each click of button2 advances CurrentStep, and CurrentStepChanged then redraws the
 * title, instructions and buttons for that step. button1 performs the step's action: it captures
 * the focus position and temperature at two points, then writes a coefficient, intercept and
 * nickname into a chosen mode A to E through driver Action calls. On the capture and save steps,
 * Next stays disabled until button1 succeeds, so later steps always see captured data. CurrentStep
 * reaching 6 marks completion and lets the form close without the exit prompt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using ASCOM;
using ASCOM.DriverAccess;

namespace FocusLynx_Commander
{
    public partial class TempCompWizard : Form
    {
        /// <summary>
        /// Current page, 1 to 5. The value 6 is set only by button2_Click just before closing, and
        /// the FormClosing handler reads it to skip the confirmation.
        /// </summary>
        int CurrentStep = 1;

        //the min change in temperature required to determine an accurate temp comp coefficient.
        const int MIN_TEMP_CHANGE = 5;
        
        /// <summary>
        /// SaveFirstPoint and SaveSecondPoint overwrite these starting values. Next is disabled
        /// until a capture succeeds, so steps 3 and 5 show captured values and not these.
        /// </summary>
        double FirstTemp = 35;
        double SecondTemp = 25;
        int FirstPosition = 2850;
        int SecondPosition = 3500;
        /// <summary>
        /// Steps per degree with the slope's sign reversed. CalculateCoefficient sets it and checks
        /// that it lies within -9999 to 9999 before step 5 shows or saves it.
        /// </summary>
        int Coefficient;
        /// <summary>
        /// Driver handle passed in by the caller; every capture, connection check and Action call
        /// in the wizard goes through it.
        /// </summary>
        Focuser myFocuser;
        /// <summary>
        /// Rounded focuser position at 0 degrees on the fitted line, set by CalculateCoefficient;
        /// SaveCoefficient sends it only when its magnitude is at most 32766.
        /// </summary>
        int Offset;

        /// <summary>
        /// MIN_TEMP_CHANGE is spliced in when the field is initialised, so changing the constant
        /// updates both the step 1 and step 3 texts.
        /// </summary>
        private string Step1_InstrText = "This wizard is provided for you to assist in the process of determining and setting the proper temperature " +
                                        "coefficients for your optical setup. In order to determine an accurate coefficient you must find the ideal " +
                                        "focus point at two different temperatures. The difference between these temperatures should be no less than " +
                                        MIN_TEMP_CHANGE.ToString() + " degrees. " + System.Environment.NewLine + System.Environment.NewLine + 
                                        " Please note that this process may take several hours to complete.";
        private string Step2_InstrText = "Find the best possible focus of your optical system now. Once you have done so click \'Capture First Point\' and" + 
                                        " then 'Next' to go to the next step.";
        private string Step3_InstrText = "The first data point has been captured. Wait until the temperature changes by at least " + MIN_TEMP_CHANGE.ToString() +
                                        "" + ((char)176) + " and then click 'Next' to continue to the next step.";
        private string Step4_InstrText = "Find the best possible focus of your optical system now. Once you have done so click \'Capture Second Point\'" +
                                        " and then 'Next' to go to the final step.";
        /// <summary>
        /// At step 5, CurrentStepChanged appends the calculation line beneath this text.
        /// </summary>
        private string Step5_InstrText = "The process is almost complete. The temperature coefficient has been determined. Simply select the temperature" +
                                        " compensation mode, A through E, that you would like to associate this value with. Then enter a mode Nickname" +
                                        " to help you remember what optical setup this mode should be used with. When you are finished click 'Save Coefficient'";

        //stepx_Titles
        private const string Step1_Title = "Step 1 of 5 - Introduction";
        private const string Step2_Title = "Step 2 of 5 - Focus Scope for First Point";
        private const string Step3_Title = "Step 3 of 5 - Wait For Temperature Change";
        private const string Step4_Title = "Step 4 of 5 - Focus Scope for Second Point";
        private const string Step5_Title = "Step 5 of 5 - Save Coefficient";

        //stepx_buttony_VisValues
        private const bool Step1_Button1_Visible = false;
        private const bool Step2_Button1_Visible = true;
        private const bool Step3_Button1_Visible = false;
        private const bool Step4_Button1_Visible = true;
        private const bool Step5_Button1_Visible = true;
        private const bool Step1_Button2_Visible = true;
        private const bool Step2_Button2_Visible = true;
        private const bool Step3_Button2_Visible = true;
        private const bool Step4_Button2_Visible = true;
        private const bool Step5_Button2_Visible = true;

        //stepx_buttony_EnabledValues
        private const bool Step1_Button1_Enabled = false;
        private const bool Step2_Button1_Enabled = true;
        private const bool Step3_Button1_Enabled = true;
        private const bool Step4_Button1_Enabled = true;
        private const bool Step5_Button1_Enabled = true;
        private const bool Step1_Button2_Enabled = true;
        private const bool Step2_Button2_Enabled = false;
        private const bool Step3_Button2_Enabled = true;
        private const bool Step4_Button2_Enabled = false;
        private const bool Step5_Button2_Enabled = false;

        //stepx_buttony_captions
        private const string Step1_Button1_Text = "";
        private const string Step2_Button1_Text = "Capture First Point";
        private const string Step3_Button1_Text = "";
        private const string Step4_Button1_Text = "Capture Second Point";
        private const string Step5_Button1_Text = "Save Coefficient";
        private const string Step1_Button2_Text = "Next";
        private const string Step2_Button2_Text = "Next";
        private const string Step3_Button2_Text = "Next";
        private const string Step4_Button2_Text = "Next";
        private const string Step5_Button2_Text = "Finish";

        /// <summary>
        /// Requires a non-null focuser whose driver answers GetDeviceNickname. The reply sets the
        /// form's Name property; the title bar caption keeps the designer's Text.
        /// </summary>
        public TempCompWizard(Focuser focuser)
        {
            InitializeComponent();

            myFocuser = focuser;

            this.Name = myFocuser.Action("GetDeviceNickname", "");
        }

        /// <summary>
        /// Runs when the form loads. It labels the form with the device nickname, draws step 1,
        /// then recolours every control when night mode is set.
        /// </summary>
        private void TempCompWizard_Load(object sender, EventArgs e)
        {
            FocuserNameLBL.Text = myFocuser.Action("GetDeviceNickname", "");
            CurrentStep = 1;

            CurrentStepChanged();

            if (FocusLynx_Commander.Properties.Settings.Default.NightMode)
            {
                try
                {
                    // ForAllControls applies the colour mode to each control, and the form's own
                    // background is set afterwards. Any exception while recolouring is swallowed
                    // so the wizard still opens.
                    ColorChangingControls.ForAllControls(this, c =>
                    {
                        if (FocusLynx_Commander.Properties.Settings.Default.NightMode)
                        {
                            ColorChangingControls.SetColorMode(c, ColorModes.NightMode);
                        }
                        else
                        {
                            ColorChangingControls.SetColorMode(c, ColorModes.Default);
                        }
                    });
                    this.BackColor = Color.Black;
                }
                catch { }
            }

        }

        /// <summary>
        /// Redraws the whole page from CurrentStep alone, so it can be called again at any time.
        /// The mode widgets are hidden first, and only step 5 shows them again.
        /// </summary>
        private void CurrentStepChanged()
        {
            // progressBar1's Maximum is 6 in the designer, so steps 1 to 5 fit, and the increment
            // in button1_Click after a successful save fills the bar.
            progressBar1.Value = CurrentStep;

            ModeLBL.Visible = false;
            ModeCB.Visible = false;
            ModeNicknameLBL.Visible = false;
            ModeNicknameTB.Visible = false;

            switch (CurrentStep)
            {
                case 1:
                    TitleLBL.Text = Step1_Title;
                    InstrTB.Text = Step1_InstrText;

                    button1.Visible = false;
                    button1.Text = "";
                    button1.Enabled = false;

                    button2.Text = "Next";
                    button2.Visible = true;
                    button2.Enabled = true;
                    break;
                case 2:
                    TitleLBL.Text = Step2_Title;
                    InstrTB.Text = Step2_InstrText;

                    button1.Visible = true;
                    button1.Text = Step2_Button1_Text;
                    button1.Enabled = true;

                    button2.Text = "Next";
                    button2.Visible = true;
                    // Next starts disabled here; button1_Click enables it only after
                    // SaveFirstPoint succeeds.
                    button2.Enabled = false;
                    break;
                case 3:
                    TitleLBL.Text = Step3_Title;
                    InstrTB.Text = Step3_InstrText;

                    button1.Visible = false;
                    button1.Text = "";
                    // button1 is enabled but hidden on this step, so it can't be clicked, and
                    // button1_Click has no case for step 3 anyway.
                    button1.Enabled = true;

                    button2.Text = "Next";
                    button2.Visible = true;
                    button2.Enabled = true;

                    // Appends the captured first point, e.g. "Position = 2850 Steps". The "0.00"
                    // format shows the temperature with two decimals, e.g. 24.5 becomes 24.50.
                    InstrTB.Text += System.Environment.NewLine + System.Environment.NewLine;
                    InstrTB.Text += "First Point Data:" + System.Environment.NewLine;
                    InstrTB.Text += "Temperature = " + FirstTemp.ToString("0.00" + ((char)176) + "C") + System.Environment.NewLine;
                    InstrTB.Text += "Position = " + FirstPosition.ToString("0 Steps");
                    break;
                case 4: 
                    TitleLBL.Text = Step4_Title;
                    InstrTB.Text = Step4_InstrText;

                    button1.Visible = true;
                    button1.Text = Step4_Button1_Text;
                    button1.Enabled = true;

                    button2.Text = "Next";
                    button2.Visible = true;
                    button2.Enabled = false;
                    break;
                case 5:
                    TitleLBL.Text = Step5_Title;
                    InstrTB.Text = Step5_InstrText;

                    button1.Visible = true;
                    button1.Text = Step5_Button1_Text;
                    button1.Enabled = true;

                    button2.Text = Step5_Button2_Text;
                    button2.Visible = true;
                    // Finish stays disabled until the coefficient has been saved successfully.
                    button2.Enabled = false;

                    ModeLBL.Visible = true;
                    ModeCB.Visible = true;
                    ModeNicknameLBL.Visible = true;
                    ModeNicknameTB.Visible = true;

                    InstrTB.Text += System.Environment.NewLine + System.Environment.NewLine;
                    InstrTB.Text += "Temperature Coefficient Calculation:" + System.Environment.NewLine;
                    // The inputs use default formatting, so temperatures appear at full precision.
                    // With the starting values the line reads (2850 - 3500) / (35 - 25) = 65
                    // Steps/Degree, because Coefficient holds the negated slope.
                    InstrTB.Text += "(" + FirstPosition.ToString() + " - " + SecondPosition.ToString() +
                                    ") / (" + FirstTemp.ToString() + " - " + SecondTemp.ToString() + ") = " + Coefficient.ToString() + " Steps/Degree";
                    break;
                // Any out-of-range step resets to 1 and redraws. The recursion ends because step 1
                // is handled.
                default:
                    CurrentStep = 1;
                    CurrentStepChanged();
                    break;
            }
        }

        /// <summary>
        /// Performs the current page's action; steps 1 and 3 have none. On success it disables
        /// itself, so each capture or save happens once per visit, and it enables Next.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            switch (CurrentStep)
            {
                case 2: //need to save first point
                    if (SaveFirstPoint())
                    {
                        button1.Enabled = false;

                        button2.Enabled = true;
                        button2.Visible = true;
                    }
                    break;
                case 4: //need to save second point
                    // The connection is checked here because SaveSecondPoint reads Position and
                    // Temperature without its own connection check.
                    if (!myFocuser.Connected)
                    {
                        MessageBox.Show("Please connect backup to the focuser in FocusLynx Commander window.", "Not Connected");
                        break;
                    }

                    if (SaveSecondPoint())
                    {
                        button1.Enabled = false;

                        button2.Enabled = true;
                        button2.Visible = true;

                        // This text is appended only after success, so step 4 shows the second
                        // point that produced the coefficient.
                        InstrTB.Text += System.Environment.NewLine + System.Environment.NewLine;
                        InstrTB.Text += "Second Point Data:" + System.Environment.NewLine;
                        InstrTB.Text += "Temperature = " + SecondTemp.ToString("0.00" + ((char)176) + "C") + System.Environment.NewLine;
                        InstrTB.Text += "Position = " + SecondPosition.ToString("0 Steps");
                    }
                    break;
                case 5: //need to save coefficient
                    if (SaveCoefficient())
                    {
                        button1.Enabled = false;

                        button2.Enabled = true;

                        ModeCB.Enabled = false;
                        ModeNicknameTB.Enabled = false;

                        // Moves the bar from 5 to 6 to show completion. It runs once, since
                        // button1 was disabled just before.
                        progressBar1.Value++;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Reads position, then temperature, from the driver. When the focuser is disconnected it
        /// returns false before assigning, leaving the stored values unchanged. Any driver
        /// exception is rethrown as InvalidOperationException with the original as the inner
        /// exception, not shown in a message box.
        /// </summary>
        private bool SaveFirstPoint()
        {
            try
            {
                if (!myFocuser.Connected)
                {
                    MessageBox.Show("Focuser " +FocuserNameLBL.Text+ " is no longer connected. Please reconnect and try again.", "Not Connected!");
                    return false;
                }

                FirstPosition = myFocuser.Position;
                FirstTemp = myFocuser.Temperature;
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException("First Point Save Error", ex);
            }

            return true;
        }

        /// <summary>
        /// Captures the second point and computes the coefficient and intercept. It returns false
        /// when the user declines a small temperature change, or when no coefficient that can be
        /// saved follows from the two points; the user then captures the second point again.
        /// </summary>
        private bool SaveSecondPoint()
        {
            // Both values are stored before validation, so a declined or failed attempt still
            // overwrites them until the next capture.
            SecondPosition = myFocuser.Position;
            SecondTemp = myFocuser.Temperature;

            // Example: 35 then 31 degrees gives 4, below the 5-degree minimum, so the user is
            // asked. 35 then 25 gives 10 and skips the prompt. Math.Abs makes falling and rising
            // temperatures count the same.
            if ( Math.Abs(SecondTemp - FirstTemp) < MIN_TEMP_CHANGE )
            {
                if (MessageBox.Show("It is recommended that there be at least 5 degrees difference between Temp1 and Temp 2. The current" +
                                    " difference is " + Math.Abs(SecondTemp - FirstTemp).ToString() + ". Are you sure you want to continue?",
                                    "Continue?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
                {
                    return false;
                }
            }
            
            string errorMessage = "";
            if (!CalculateCoefficient(out errorMessage))
            {
                MessageBox.Show(errorMessage, "Coefficient Calculation Error");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Fits a line through the two captured points and sets Offset and Coefficient. It reports
        /// through errorString, which is empty on success.
        /// </summary>
        private bool CalculateCoefficient(out string errorString)
        {
            double slope = 0; //storage for the linear solve slope calculation
            // The slope is measured focuser steps per degree between the two captured points.
            // Example: points (35, 2850) and (25, 3500) give (3500 - 2850) / (25 - 35) = -65 steps
            // per degree. Equal temperatures give no slope.
            if (SecondTemp == FirstTemp)
            {
                errorString = "Both points were captured at the same temperature, so no coefficient can be calculated. Capture the second point at another temperature.";
                return false;
            }
            slope = ((SecondPosition - (double)FirstPosition) / (SecondTemp - FirstTemp));

            //Calculate the offset while we have the slope available
            //so we are now computing b = y - m * x in two different ways and then averaging the results
            double dblStartPoint = FirstPosition + -FirstTemp * slope;
            double dblEndPoint = SecondPosition + -SecondTemp* slope;

            Offset = Convert.ToInt32((dblStartPoint + dblEndPoint) / 2);  //average them

            // The cast binds before the negation, so the slope is truncated toward zero first. A
            // slope of -65.7 becomes -65 and then 65; a slope of 0.4 gives 0.
            Coefficient = (int)slope * (-1);

            // A value outside this range can not be saved, so the method returns false.
            if (Coefficient < -9999 || Coefficient > 9999)
            {
                errorString = "The temperature coefficient must be in the range of -9999 to 9999. The calculated coefficient is "
                                + Coefficient.ToString() + ". Coefficient can not be saved.";
                return false;
            }

            errorString = "";
           return true;
        }

        /// <summary>
        /// Writes to the focuser in order: coefficient, intercept, nickname, then optionally
        /// activates the mode. A failure on the coefficient or intercept returns false, so Save
        /// stays enabled for a retry. A nickname or activation failure is only reported, and the
        /// method still returns true.
        /// </summary>
        private bool SaveCoefficient()
        {

            if (!myFocuser.Connected)
            {
                MessageBox.Show("The Focuser is no longer connected. Please reconnect to the focuser and try again.", "Connection Lost");
                return false;
            }

            // ModeCB's text is editable, so it is checked here. Only the first character counts:
            // "Ab" is accepted as mode A, and lowercase letters fail.
            if (ModeCB.Text.Length < 1 || ModeCB.Text[0] < 'A' || ModeCB.Text[0] > 'E')
            {
                MessageBox.Show("One of the temperature compensation modes must be selected.", "No Mode Selected");
                return false;
            }

            // Whitespace counts as a character; the designer caps the nickname at 16 characters.
            if (ModeNicknameTB.Text.Length < 1)
            {
                MessageBox.Show("Please enter a nickname of at least one character for this mode.", "Nickname Required");
                return false;
            }

            try
            {
                // The payload is the mode letter, a bar, then the coefficient padded to at least
                // two digits, e.g. "A|65" or "C|-07".
                myFocuser.Action("SetTempCoeffValue", ModeCB.Text[0].ToString() + "|" + Coefficient.ToString("00"));
            }
            catch(Exception ex)
            {
                MessageBox.Show("An error occurred while attempting to save the temperature coefficient. " + ex.Message, "Coefficient Not Saved");
                return false;
            }

            try
            {
                // An intercept beyond ±32766 is reported but not sent, and saving continues, so
                // the coefficient written above stays in place.
                if (Math.Abs(Offset) > 32766)
                {
                    MessageBox.Show("In order for Temperature Compensation at Start auto focus feature to function the intercept (the focuser position at 0C) must fall between -32766 and 32766. Regular temperature compensation is unaffected. The intercept value of " + Offset + " was received.");
                }
                else
                    myFocuser.Action("SetTempCompIntercept", ModeCB.Text[0].ToString() + "|" + Offset.ToString("00"));               
            }
            catch(Exception ex)
            {
                MessageBox.Show("An error occurred while attempting to save the temperature compensation intercept. " + ex.Message, "Coefficient Not Saved");
                return false;
            }

            //set the nickname
            try
            {
                myFocuser.Action("SetTempCoeffName", ModeCB.Text[0].ToString() + "|" + ModeNicknameTB.Text);
            }
            catch(Exception ex)
            {
                MessageBox.Show("An error occurred while attempting to save the temperature coefficient nickname. " + ex.Message, "Nickname Not Saved");
            }

            // This point is reached even when the nickname failed to save.
            InstrTB.Text += System.Environment.NewLine + System.Environment.NewLine +
                            "Temperature Coefficient Saved!";
            MessageBox.Show("Temperature Coefficient Successfully Saved!", "Save Successful");


            try
            {
                // Takes the first character of the reply as the active mode letter. An empty reply
                // throws, and that is shown below like any other activation error.
                char cMode = myFocuser.Action("GetSelectedTempCompMode", "")[0];

                // The question is skipped when the saved mode is already the active one.
                if (cMode != ModeCB.Text[0])
                {
                    if ( MessageBox.Show("Would you like to make mode " + ModeCB.Text[0].ToString() + " the active temp comp mode for this focuser?", 
                                         "Set Mode Active?", 
                                         MessageBoxButtons.YesNo,
                                         MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                    {
                            myFocuser.Action("SetTempCompMode", ModeCB.Text.Substring(0, 1));
                    }
                }
            }
            catch (Exception ex)
            {
                // The coefficient is already saved, so the wizard can still finish.
                MessageBox.Show("An error occurred while attempting to make mode " + ModeCB.Text[0].ToString() + " the active temp comp mode. " + ex.Message, "Mode Activation Error");
            }

            return true;

        }

        /// <summary>
        /// Next and Finish share this handler. It increments before the check, so Finish on step 5
        /// sets 6 and closes the form; any other step draws the new page.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            CurrentStep++;
            if (CurrentStep == 6)
            {
                Close();
                return;
            }

            CurrentStepChanged();
        }

        private void TempCompWizard_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Prompts on every close except the one from Finish, including a title-bar close after
            // a successful save on step 5. Answering No cancels the close.
            if (CurrentStep != 6 &&
                MessageBox.Show("The wizard process is not complete. Are you sure you want to Exit now?",
                                "Exit?", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.No) 
            {
                e.Cancel = true;
            }

        }
    }
}
