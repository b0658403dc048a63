/*
 * A NumericUpDown that stores a position counted in steps and shows it in the unit named by the
 * PosDisplayUnits setting: steps, microns (steps times step size) or millimetres (microns divided
 * by 1000, one decimal). The postion field keeps the last step count set through Position, and
 * UpdateUnits redraws it in the current unit. UpdateSteps and the Position getter convert the
 * shown Value back to steps.
 */
using System;
using System.Windows.Forms;

namespace FocusLynx_Commander
{
    public partial class NUDWithUnits : NumericUpDown
    {
        #region variables
            /// <summary>
            /// Multiplier from steps to microns; until UpdateUnits or UpdateSteps sets it, both
            /// Position accessors treat one step as one micron.
            /// </summary>
            private double stepsize = 1;
            /// <summary>
            /// Only the Position setter writes this, and UpdateUnits redraws from it rather than
            /// from Value.
            /// </summary>
            private int postion;
        #endregion

        #region "Constructor"
        public NUDWithUnits()
        {
            InitializeComponent();
        }
        #endregion
        #region "Methods"
        /// <summary>
        /// Sets the decimal places from the display-unit setting and rewrites the stored position
        /// in that unit.
        /// </summary>
        public void UpdateUnits(double StepSize)
        {
            stepsize = StepSize;
            // A setting other than the three listed changes only stepsize.
            if (Properties.Settings.Default.PosDisplayUnits == "Steps")
            {
                DecimalPlaces = 0;
                Value = postion;
            }
            else if (Properties.Settings.Default.PosDisplayUnits == "Microns")
            {
                DecimalPlaces = 0;
                // Position 1000 at step size 0.5 shows 500; Convert.ToInt32 rounds halves to the
                // nearest even number.
                Value = Convert.ToInt32(postion * StepSize);
            }
            else if (Properties.Settings.Default.PosDisplayUnits == "mm")
            {
                DecimalPlaces = 1;
                // The same example shows 0.5, since decimal division keeps the fraction that one
                // decimal place displays.
                Value = Convert.ToDecimal(postion * StepSize) / 1000;
            }
        }
        /// <summary>
        /// Reads the shown Value as steps and stores it through the Position setter, which also
        /// rewrites Value in the current unit.
        /// </summary>
        public void UpdateSteps(double StepSize)
        {
            stepsize = StepSize;
            if (Properties.Settings.Default.PosDisplayUnits == "Steps")
            {
                Position = Convert.ToInt32(Value);
            }
            else if (Properties.Settings.Default.PosDisplayUnits == "Microns")
            {
                // Value is rounded to whole microns before dividing, then truncated: 500 at step
                // size 0.3 gives 1666.
                Position = (int)(Convert.ToInt32(Value) / StepSize);
            }
            else if (Properties.Settings.Default.PosDisplayUnits == "mm")
            {
                Position = (int)(Convert.ToDouble(Value*1000) / StepSize);
            }
        }
        #endregion

        #region "Properties"
        public int Position
        {
            // Converts with the stepsize field without storing anything; for an unknown unit
            // setting it truncates Value.
            get
            {
                if ((Properties.Settings.Default.PosDisplayUnits == "Steps"))
                {
                    return Convert.ToInt32(Value);
                }
                else switch (Properties.Settings.Default.PosDisplayUnits)
                    {
                        case "Microns":
                            return (int)(Convert.ToInt32(Value) / stepsize);
                        case "mm":
                            return (int)(Convert.ToDouble(Value * 1000) / stepsize);
                        default:
                            return (int)Value;
                    }
            }
            set {
                postion = value;
                // Shows the position in the current units, as UpdateUnits does.
                if (Properties.Settings.Default.PosDisplayUnits == "Microns")
                    Value = Convert.ToInt32(value * stepsize);
                else if (Properties.Settings.Default.PosDisplayUnits == "mm")
                    Value = Convert.ToDecimal(value * stepsize) / 1000;
                else
                    Value = value;
            }
        }
        #endregion
    }
}
