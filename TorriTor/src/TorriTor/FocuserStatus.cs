/*
 * Turns one block of status lines into a snapshot of focuser state: temperature, current and
 * target positions, and motion and accessory flags. Values are looked up by eight-character key
 * through DataParser and parsed with a culture-independent number format. The snapshot records the
 * time it was built.
 */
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
        /// <summary>
        /// Every number stays 0 and every flag stays false, and only the timestamp is set.
        /// </summary>
        internal FocuserStatus()
            : base()
        {
            DataRevievedTime = DateTime.Now;
        }

        internal FocuserStatus(List<String> data)
        {
            DataParser parser = new DataParser(data);
            String temp = "";

            var numberFormat = new NumberFormatInfo();
            numberFormat.NegativeSign = "-";
            numberFormat.PositiveSign = "+";
            numberFormat.NumberDecimalSeparator = ".";
            numberFormat.NumberGroupSeparator = ",";

            // format strings, parse and cull
            temp = parser.GetDataFromKey("Temp(C) ");
            if (temp.Contains("NP"))    // no temperature probe reading
            {
                // -274 °C lies below absolute zero, so it can't be a real reading and marks the
                // temperature as unavailable.
                CurrentTempC = -274d;
                // The probe flag is still read from the device here, and only a parse failure
                // below forces it to false.
                TempProbeAttached = ((parser.GetDataFromKey("TmpProbe") == "1"));
            }
            else
            {
                // A bad temperature such as "abc" yields the -274 marker instead of aborting the
                // whole status read. The position parses below have no such guard and throw.
                try
                {
                    CurrentTempC = Double.Parse(temp, numberFormat);
                    TempProbeAttached = ((parser.GetDataFromKey("TmpProbe") == "1"));
                }
                catch (Exception)
                {
                    CurrentTempC = -274d;
                    TempProbeAttached = false;
                }
            }

            CurrentPosSteps = Int32.Parse(parser.GetDataFromKey("Curr Pos"), numberFormat);
            TargetPosSteps = Int32.Parse(parser.GetDataFromKey("Targ Pos"), numberFormat);
            // Unlike FocuserConfig, these flags test Contains("1"), so any value holding a 1
            // anywhere, such as "10", counts as true.
            IsMoving = parser.GetDataFromKey("IsMoving").Contains("1");
            IsHoming = parser.GetDataFromKey("IsHoming").Contains("1");
            IsHomed = parser.GetDataFromKey("IsHomed ").Contains("1");             // Space intentional
            FfDetected = parser.GetDataFromKey("FFDetect").Contains("1");
            RemoteInOutAttached = parser.GetDataFromKey("RemoteIO").Contains("1");
            HandControlAttached = parser.GetDataFromKey("Hnd Ctlr").Contains("1");
            ReverseOn = parser.GetDataFromKey("Reverse ").Contains("1");           // Space intentional
            DataRevievedTime = DateTime.Now;
        }
    }
}
