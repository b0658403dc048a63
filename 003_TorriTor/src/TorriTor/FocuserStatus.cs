using System;
using System.Collections.Generic;
using System.Globalization;
using ASCOM.FocusLynx;

namespace TorriTor
{
    internal class FocuserStatus : IFocuserData
    {
        #region Internal Properties
        internal Double CurrentTempC { get; set; }
        internal int CurrentPosSteps { get; set; }
        internal int TargetPosSteps { get; set; }
        internal Boolean IsMoving { get; set; }
        internal Boolean IsHoming { get; set; }
        internal Boolean IsHomed { get; set; }
        internal Boolean FfDetected { get; set; }
        internal Boolean TempProbeAttached { get; set; }
        internal Boolean RemoteInOutAttached { get; set; }
        internal Boolean HandControlAttached { get; set; }
        internal Boolean ReverseOn { get; set; }
        public DateTime DataRevievedTime { get; set; }
        #endregion
        internal FocuserStatus()
            : base()
        {
            DataRevievedTime = DateTime.Now;
        }

        /// <summary>
        /// Reads a status reply. Temperature failures are absorbed, but a missing or malformed
        /// position value throws.
        /// </summary>
        internal FocuserStatus(List<String> data)
        {
            DataParser cspar = new DataParser(data);
            String temp = "";

            var cultureinfo = new NumberFormatInfo();
            cultureinfo.NegativeSign = "-";
            cultureinfo.PositiveSign = "+";
            cultureinfo.NumberDecimalSeparator = ".";
            cultureinfo.NumberGroupSeparator = ",";

            // format strings, parse and cull
            temp = cspar.GetDataFromKey("Temp(C) ");
            // "NP" in the temperature text means the controller has no reading. -274 lies below
            // absolute zero (-273.15 C), so it cannot be taken for a real temperature.
            if (temp.Contains("NP"))    // no temperature probe reading
            {
                CurrentTempC = -274d;
                // Probe presence is still read from its own key, because the controller can report
                // a probe as attached while giving no reading.
                TempProbeAttached = ((cspar.GetDataFromKey("TmpProbe") == "1"));
            }
            else
            {
                try
                {
                    CurrentTempC = Double.Parse(temp, cultureinfo);
                    TempProbeAttached = ((cspar.GetDataFromKey("TmpProbe") == "1"));
                }
                catch (Exception)
                {
                    CurrentTempC = -274d;
                    TempProbeAttached = false;
                }
            }

            CurrentPosSteps = Int32.Parse(cspar.GetDataFromKey("Curr Pos"), cultureinfo);
            TargetPosSteps = Int32.Parse(cspar.GetDataFromKey("Targ Pos"), cultureinfo);
            // Contains("1") tolerates padding or extra characters around the flag, so any value
            // holding a 1 reads as true.
            IsMoving = cspar.GetDataFromKey("IsMoving").Contains("1");
            IsHoming = cspar.GetDataFromKey("IsHoming").Contains("1");
            IsHomed = cspar.GetDataFromKey("IsHomed ").Contains("1");             // Space intentional
            FfDetected = cspar.GetDataFromKey("FFDetect").Contains("1");
            RemoteInOutAttached = cspar.GetDataFromKey("RemoteIO").Contains("1");
            HandControlAttached = cspar.GetDataFromKey("Hnd Ctlr").Contains("1");
            ReverseOn = cspar.GetDataFromKey("Reverse ").Contains("1");           // Space intentional
            DataRevievedTime = DateTime.Now;
        }
    }
}
