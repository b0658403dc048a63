/*
 * Holds a focuser's configuration, either as defaults or as values parsed from response lines that
 * DataParser looks up by key. The parsing constructor reads each field by its label, converts
 * numbers with a fixed number format and records when parsing happened. A value that Int32.Parse
 * or UInt32.Parse can't read makes the constructor throw, so no partly filled instance is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ASCOM.FocusLynx;

namespace TorriTor
{
    public class FocuserConfig : IFocuserData
    {
        #region Internal Properties
        internal String Nickname { get; set; }
        internal String DeviceType { get; set; }
        internal bool TempCompEnabled { get; set; }
        internal int TempCompA { get; set; }
        internal int TempCompB { get; set; }
        internal int TempCompC { get; set; }
        internal int TempCompD { get; set; }
        internal int TempCompE { get; set; }
        internal bool BacklashCompEnabled { get; set; }
        internal UInt32 BacklashCompSteps { get; set; }
        internal int LedBrightness { get; set; }
        internal bool TempCompAtStart { get; set; }
        internal string TempCompMode { get; set; }
        public DateTime DataRevievedTime { get; set; }
        internal int MaxPosition { get; set; }
        #endregion
        /// <summary>
        /// DeviceType "OA" matches an entry in FocuserProfiles, and TempCompMode starts empty
        /// rather than null. All numbers and flags keep their zero and false values.
        /// </summary>
        internal FocuserConfig()
            : base()
        {
            Nickname = "Unknown";
            DeviceType = "OA";
            TempCompMode = "";
            DataRevievedTime = DateTime.Now;
        }

        internal FocuserConfig(List<String> data)
        {
            DataParser parser = new DataParser(data);
            // A fresh NumberFormatInfo ignores the machine's regional settings, so "-1500" parses
            // as -1500 on any PC.
            var numberFormat = new NumberFormatInfo();
            numberFormat.NegativeSign = "-";
            numberFormat.PositiveSign = "+";
            numberFormat.NumberDecimalSeparator = ".";
            numberFormat.NumberGroupSeparator = ",";

            // Every key is exactly eight characters, padded with trailing spaces as in "BLC En  ",
            // so removing the padding would look up a different label.
            Nickname = parser.GetDataFromKey("Nickname");
            MaxPosition = Int32.Parse(parser.GetDataFromKey("Max Pos "), numberFormat);
            DeviceType = parser.GetDataFromKey("Dev Typ ");
            // Only the exact value "1" turns a flag on, so "01" leaves it false.
            TempCompEnabled = parser.GetDataFromKey("TComp ON") == "1";
            TempCompA = Int32.Parse(parser.GetDataFromKey("TempCo A"), numberFormat);
            TempCompB = Int32.Parse(parser.GetDataFromKey("TempCo B"), numberFormat);
            TempCompC = Int32.Parse(parser.GetDataFromKey("TempCo C"), numberFormat);
            TempCompD = Int32.Parse(parser.GetDataFromKey("TempCo D"), numberFormat);
            TempCompE = Int32.Parse(parser.GetDataFromKey("TempCo E"), numberFormat);
            TempCompMode = parser.GetDataFromKey("TC Mode ");
            BacklashCompEnabled = parser.GetDataFromKey("BLC En  ") == "1";
            BacklashCompSteps = UInt32.Parse(parser.GetDataFromKey("BLC Stps"), numberFormat);
            LedBrightness = Int32.Parse(parser.GetDataFromKey("LED Brt "), numberFormat);
            TempCompAtStart = parser.GetDataFromKey("TC@Start") == "1";
            DataRevievedTime = DateTime.Now;
        }
    }
}
