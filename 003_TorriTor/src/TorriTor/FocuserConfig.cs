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
        /// Defaults describe a device that has sent no configuration yet; "OA" is one of the
        /// designators in FocuserProfiles.
        /// </summary>
        internal FocuserConfig()
            : base()
        {
            Nickname = "Unknown";
            DeviceType = "OA";
            TempCompMode = "";
            DataRevievedTime = DateTime.Now;
        }

        /// <summary>
        /// Each value is looked up by its fixed key, including trailing spaces that pad it to eight
        /// characters. Any absent or non-numeric value makes the matching Parse throw, so no
        /// partial object is returned.
        /// </summary>
        internal FocuserConfig(List<String> data)
        {
            DataParser cspar = new DataParser(data);
            // A fixed format keeps parsing independent of the machine's culture, so "-" and "."
            // always mean sign and decimal point.
            var cultureinfo = new NumberFormatInfo();
            cultureinfo.NegativeSign = "-";
            cultureinfo.PositiveSign = "+";
            cultureinfo.NumberDecimalSeparator = ".";
            cultureinfo.NumberGroupSeparator = ",";

            Nickname = cspar.GetDataFromKey("Nickname");
            MaxPosition = Int32.Parse(cspar.GetDataFromKey("Max Pos "), cultureinfo);
            DeviceType = cspar.GetDataFromKey("Dev Typ ");
            // Only the exact text "1" enables a flag here; unlike FocuserStatus, which tests
            // Contains, surrounding whitespace would read as off.
            TempCompEnabled = cspar.GetDataFromKey("TComp ON") == "1" ? true : false;
            TempCompA = Int32.Parse(cspar.GetDataFromKey("TempCo A"), cultureinfo);
            TempCompB = Int32.Parse(cspar.GetDataFromKey("TempCo B"), cultureinfo);
            TempCompC = Int32.Parse(cspar.GetDataFromKey("TempCo C"), cultureinfo);
            TempCompD = Int32.Parse(cspar.GetDataFromKey("TempCo D"), cultureinfo);
            TempCompE = Int32.Parse(cspar.GetDataFromKey("TempCo E"), cultureinfo);
            TempCompMode = cspar.GetDataFromKey("TC Mode ");
            BacklashCompEnabled = cspar.GetDataFromKey("BLC En  ") == "1" ? true : false;
            // UInt32.Parse rejects a negative step count with an exception.
            BacklashCompSteps = UInt32.Parse(cspar.GetDataFromKey("BLC Stps"), cultureinfo);
            LedBrightness = Int32.Parse(cspar.GetDataFromKey("LED Brt "), cultureinfo);
            TempCompAtStart = cspar.GetDataFromKey("TC@Start") == "1" ? true : false;
            DataRevievedTime = DateTime.Now;
        }
    }
}
