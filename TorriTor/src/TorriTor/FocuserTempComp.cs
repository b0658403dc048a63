/*
 * Reads the five TempIn values and the step size from a focuser response through DataParser, using
 * a culture-independent number format, and records when the data arrived. The empty constructor
 * leaves the five values at 0 with a step size of 1.0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ASCOM.FocusLynx;

namespace TorriTor
{
    internal class FocuserTempComp : IFocuserData
    {
        #region Internal Properties
        internal int tempIntA { get; private set; }
        internal int tempIntB { get; private set; }
        internal int tempIntC { get; private set; }
        internal int tempIntD { get; private set; }
        internal int tempIntE { get; private set; }
        internal double stepsize { get; private set; }
        public DateTime DataRevievedTime { get; set; }
        #endregion
        internal FocuserTempComp()
            : base()
        {
            stepsize = 1.0;
            DataRevievedTime = DateTime.Now;
        }

        internal FocuserTempComp(List<String> data)
        {
            DataParser parser = new DataParser(data);
            var numberFormat = new NumberFormatInfo();
            numberFormat.NegativeSign = "-";
            numberFormat.PositiveSign = "+";
            numberFormat.NumberDecimalSeparator = ".";
            numberFormat.NumberGroupSeparator = ",";

            // Each value must be an integer, so a decimal such as "1.5" makes Int32.Parse throw.
            tempIntA = Int32.Parse(parser.GetDataFromKey("TempIn A"), numberFormat);
            tempIntB = Int32.Parse(parser.GetDataFromKey("TempIn B"), numberFormat);
            tempIntC = Int32.Parse(parser.GetDataFromKey("TempIn C"), numberFormat);
            tempIntD = Int32.Parse(parser.GetDataFromKey("TempIn D"), numberFormat);
            tempIntE = Int32.Parse(parser.GetDataFromKey("TempIn E"), numberFormat);

            // The reported step size is divided by 10000, so a response value of "12500" gives
            // 1.25.
            stepsize = Double.Parse(parser.GetDataFromKey("StepSize"), numberFormat) / 10000.0;
            DataRevievedTime = DateTime.Now;
        }
    }
}
