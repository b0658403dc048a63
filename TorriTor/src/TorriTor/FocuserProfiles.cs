/*
 * Keeps a fixed table of focuser models and answers step-size lookups by two-letter designator.
 * Each entry holds a designator, a short and a long name, a step size and a maker. A static
 * constructor fills the shared list once before first use. FocuserTypes hands out that same list,
 * and GetStepSizeForType scans it in order. FocuserType is a read-only record whose
 * SupportLevelString turns the maker into display text.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace TorriTor
{
    public static class FocuserProfiles
    {
        /// <summary>
        /// The static constructor builds this list once, and every caller shares it. Any change
        /// made through FocuserTypes is seen by all later lookups.
        /// </summary>
        private static List<FocuserType> focuserTypes;
        /// <summary>
        /// This is the designator of the placeholder entry for when no focuser is present, and its
        /// step size is 0.
        /// </summary>
        internal const string NoDeviceType = "ZZ";

        /// <summary>
        /// Entries are looked up in insertion order, so for a designator listed twice (FA and FB
        /// both appear for Jalrobex and Starlight) the earlier entry wins every lookup.
        /// </summary>
        static FocuserProfiles()
        {
            focuserTypes = new List<FocuserType>();
            focuserTypes.Clear();
            focuserTypes.Add(new FocuserType(FocuserProfiles.NoDeviceType, "No Device", 0d, "No Device", MadeBy.None));
            // GetStepSizeForType returns these step sizes exactly as stored, without converting
            // them.
            focuserTypes.Add(new FocuserType("OA", "TCF-Lynx 2\"", 2.159, "Jalrobex TCF-Lynx 2\"", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("OB", "TCF-Lynx 3\"", 2.454656, "Jalrobex TCF-Lynx 3\"", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("OD", "Fast Focus", 0.1984375, "Jalrobex Fast Focus (SMFS)", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("OG", "TCF-LSI Encoder", 1.0, "Jalrobex TCF-LSI with Encoding", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("OI", "TCF-LEO Hi-Speed", 0.079375, "Jalrobex low profile LEO focuser in Hi-Speed mode", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("OJ", "TCF-LEO Hi-Torque", 0.079375, "Jalrobex low profile LEO focuser in Hi-Torque mode", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("OK", "Sagitta OAG", 1.06, "Jalrobex Sagitta OAG and Focuser", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("FA", "QuickSync Hi-Torque", 1.06985, "Jalrobex QuickSync FT motor in High Torque mode", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("FB", "QuickSync Hi-Speed", 1.06985, "Jalrobex QuickSync FT motor in High Speed mode", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("FC", "StellarVue Focuser", 1.138, "Jalrobex DirectSync motor for StellarVue Focuser", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("FD", "DirectSync TEC", 1.246, "Jalrobex DirectSync motor for TEC Large Focuser", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("FF", "Meade DirectSync ACF", 0.10079, "Jalrobex DirectSync ACF motor for Meade Focusers", MadeBy.Jalrobex));
            focuserTypes.Add(new FocuserType("SO", "Microtouch MSM Hi-Speed", 3.5052, "Starlight Instruments MicroTouch MSM unipolar motor in High Speed mode", MadeBy.Starlight));
            focuserTypes.Add(new FocuserType("SP", "Microtouch MSM Hi-Torque", 3.5052, "Starlight Instruments MicroTouch MSM unipolar motor in High Torque mode", MadeBy.Starlight));
            focuserTypes.Add(new FocuserType("SQ", "FeatherTouch Micro for SCT", 0.24, "Starlight Instruments FeatherTouch Micro for SCT with MicroTouch unipolar motor", MadeBy.Starlight));
            // This Starlight "FA" row and the "FB" row below carry the same 1.06985 step size as
            // the earlier rows. GetStepSizeForType therefore returns 1.06985 for either
            // designator, and both rows still appear in FocuserTypes.
            focuserTypes.Add(new FocuserType("FA", "FocusBoss II HSM Hi-Torque", 1.06985, "Starlight Instruments Handy Stepper Motor in High Torque mode", MadeBy.Starlight));
            focuserTypes.Add(new FocuserType("FB", "FocusBoss II HSM Hi-Speed", 1.06985, "Starlight Instruments Handy Stepper Motor in High Speed mode", MadeBy.Starlight));
            focuserTypes.Add(new FocuserType("FE", "FocusBoss II PDMS", 1.06985, "Starlight Instruments Posi-Drive Motor System", MadeBy.Starlight));
            // Entries marked HubOnly get the "Jalrobex, Hub Only" label from SupportLevelString.
            focuserTypes.Add(new FocuserType("RA", "Moonlite/Robo-Focus Motor", 10, "Moonlite unipolar motor requires Robo-Focus/Moonlite Converter.", MadeBy.HubOnly));
            focuserTypes.Add(new FocuserType("TA", "Televue Focuser", 1.2000156, "Televue Focuser with TVR retrofit and Micro-Touch unipolar motor", MadeBy.HubOnly));
        }

        /// <summary>
        /// This returns the list itself, not a copy, so adding or removing items through it changes
        /// what GetStepSizeForType sees.
        /// </summary>
        public static List<FocuserType> FocuserTypes { get { return focuserTypes; } }

        /// <summary>
        /// The lookup is a linear scan in insertion order using case-sensitive string equality.
        /// "OB" returns 2.454656, while "ob", an unknown code or null matches nothing and returns
        /// 0. That 0 equals the placeholder's step size, so the result alone can't tell an unknown
        /// designator from "ZZ".
        /// </summary>
        public static double GetStepSizeForType(string type)
        {
            foreach (FocuserType f in FocuserProfiles.focuserTypes)
            {
                if (f.Designator == type)
                    return f.StepSize;
            }
            return 0;
        }
    }



    public class FocuserType
    {
        /// <summary>
        /// _level defaults to MadeBy.None, so a caller that omits the maker gets the "None" support
        /// label.
        /// </summary>
        public FocuserType(string _designator, string _description, double _stepSize, string _longDescription, MadeBy _level = MadeBy.None)
        {
            this.Designator = _designator;
            this.Description = _description;
            this.StepSize = _stepSize;
            this.LongDescription = _longDescription;
            this.Support = _level;
        }

        /// <summary>
        /// All properties have private setters assigned only in the constructor, so an entry never
        /// changes after creation.
        /// </summary>
        public string Designator { get; private set; }
        public string Description { get; private set; }
        public double StepSize { get; private set; }
        public string LongDescription { get; private set; }
        public MadeBy Support { get; private set; }
        public String SupportLevelString
        {
            get
            {
                // A MadeBy value not listed here, such as one cast from an integer, falls through
                // to the final return and also reads "None".
                switch (Support)
                {
                    case MadeBy.Jalrobex:
                        return "Jalrobex, Inc.";
                    case MadeBy.Starlight:
                        return "Starlight Instruments";
                    case MadeBy.HubOnly:
                        return "Jalrobex, Hub Only";
                    case MadeBy.None:
                        return "None";
                }
                return "None";
            }
        }
    }
}
