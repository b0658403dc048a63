using System;
using System.Collections.Generic;
using System.Globalization;
using ASCOM.FocusLynx;

namespace TorriTor
{
    /// <summary>
    /// Temperature-compensation data from the controller, including the step size in physical
    /// units.
    /// </summary>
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
            // The default step size is 1 so that code dividing by it before a real reply arrives
            // does not divide by zero.
            stepsize = 1.0;
            DataRevievedTime = DateTime.Now;
        }

        internal FocuserTempComp(List<String> data)
        {
            DataParser cspar = new DataParser(data);
            var cultureinfo = new NumberFormatInfo();
            cultureinfo.NegativeSign = "-";
            cultureinfo.PositiveSign = "+";
            cultureinfo.NumberDecimalSeparator = ".";
            cultureinfo.NumberGroupSeparator = ",";

            tempIntA = Int32.Parse(cspar.GetDataFromKey("TempIn A"), cultureinfo);
            tempIntB = Int32.Parse(cspar.GetDataFromKey("TempIn B"), cultureinfo);
            tempIntC = Int32.Parse(cspar.GetDataFromKey("TempIn C"), cultureinfo);
            tempIntD = Int32.Parse(cspar.GetDataFromKey("TempIn D"), cultureinfo);
            tempIntE = Int32.Parse(cspar.GetDataFromKey("TempIn E"), cultureinfo);

            // The controller sends the step size scaled by 10000. For example, "21590" becomes
            // 2.159, the same scale as the catalogue entry for "OA".
            stepsize = Double.Parse(cspar.GetDataFromKey("StepSize"), cultureinfo) / 10000.0;
            DataRevievedTime = DateTime.Now;
        }
    }
}
