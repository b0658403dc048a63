/*
 * Declares the Commander's user-scoped settings. Each property reads and writes the base class's
 * indexer under its own name and, until a value is saved, returns the default written in its
 * DefaultSettingValue attribute. Default is one synchronized instance shared by the whole program.
 * Before every save, each setting is assigned its current value so the store writes all of them.
 * Offsets and presets are StringCollections that the Commander's forms edit in place.
 */
namespace FocusLynx_Commander.Properties
{
    /// <summary>
    /// The Commander's user settings. Offsets and presets are "name|steps" entries.
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so access through its indexer is locked, letting the
        /// whole program share Default.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono writes a setting that was never assigned as blank, so a default or a list changed
        /// in place is lost; each value is given back to its setting before saving.
        /// </summary>
        protected override void OnSettingsSaving(object sender, global::System.ComponentModel.CancelEventArgs e)
        {
            // Reading then writing each property through the indexer marks every setting as
            // assigned without changing its value; a preset list that was only appended to is then
            // written with its entries.
            foreach (global::System.Configuration.SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            // The base call comes after the loop, so the Saving event it raises sees every value
            // already assigned.
            base.OnSettingsSaving(sender, e);
        }

        /// <summary>
        /// Defaults to off; the text "False" is converted to bool on first read.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AlwaysOnTop
        {
            // The cast needs the stored value to be a bool, which the setting's declared type
            // ensures once it is loaded.
            get { return ((bool)(this["AlwaysOnTop"])); }
            set { this["AlwaysOnTop"] = value; }
        }

        /// <summary>
        /// This and the other Display settings below all default to "True", so each starts switched
        /// on in a fresh settings file.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayAbsoluteFocusAdjust
        {
            get { return ((bool)(this["DisplayAbsoluteFocusAdjust"])); }
            set { this["DisplayAbsoluteFocusAdjust"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayAbsoluteFocusPresets
        {
            get { return ((bool)(this["DisplayAbsoluteFocusPresets"])); }
            set { this["DisplayAbsoluteFocusPresets"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayPositionAndTemperature
        {
            get { return ((bool)(this["DisplayPositionAndTemperature"])); }
            set { this["DisplayPositionAndTemperature"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayRelativeFocusAdjust
        {
            get { return ((bool)(this["DisplayRelativeFocusAdjust"])); }
            set { this["DisplayRelativeFocusAdjust"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayRelativeFocusOffsets
        {
            get { return ((bool)(this["DisplayRelativeFocusOffsets"])); }
            set { this["DisplayRelativeFocusOffsets"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplaySyncHomeBtn
        {
            get { return ((bool)(this["DisplaySyncHomeBtn"])); }
            set { this["DisplaySyncHomeBtn"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayTempComp
        {
            get { return ((bool)(this["DisplayTempComp"])); }
            set { this["DisplayTempComp"] = value; }
        }

        /// <summary>
        /// The default is an empty serialized string array, so a fresh F1FocusOffsets is an empty
        /// collection, not null, and Add can be called on it at once.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection F1FocusOffsets
        {
            // Returns the stored collection itself, so changes made through it are what a later
            // Save writes.
            get { return ((global::System.Collections.Specialized.StringCollection)(this["F1FocusOffsets"])); }
            set { this["F1FocusOffsets"] = value; }
        }

        /// <summary>
        /// Same empty default as the offsets; entries are "name|steps" with steps meaning a
        /// position to move to.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection F1FocusPresets
        {
            get { return ((global::System.Collections.Specialized.StringCollection)(this["F1FocusPresets"])); }
            set { this["F1FocusPresets"] = value; }
        }

        /// <summary>
        /// Focuser 2's offsets are kept apart from focuser 1's, and Entries picks between them by
        /// the focuser.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection F2FocusOffsets
        {
            get { return ((global::System.Collections.Specialized.StringCollection)(this["F2FocusOffsets"])); }
            set { this["F2FocusOffsets"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<ArrayOfString xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" />")]
        public global::System.Collections.Specialized.StringCollection F2FocusPresets
        {
            get { return ((global::System.Collections.Specialized.StringCollection)(this["F2FocusPresets"])); }
            set { this["F2FocusPresets"] = value; }
        }

        /// <summary>
        /// FormHeight and FormWidth both default to 0 until the program stores a size.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FormHeight
        {
            get { return ((int)(this["FormHeight"])); }
            set { this["FormHeight"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("0")]
        public int FormWidth
        {
            get { return ((int)(this["FormWidth"])); }
            set { this["FormWidth"] = value; }
        }

        /// <summary>
        /// Defaults to off, so a fresh settings file uses the Default colour scheme.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool NightMode
        {
            get { return ((bool)(this["NightMode"])); }
            set { this["NightMode"] = value; }
        }

        /// <summary>
        /// Held as text and defaults to "Steps".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("Steps")]
        public string PosDisplayUnits
        {
            get { return ((string)(this["PosDisplayUnits"])); }
            set { this["PosDisplayUnits"] = value; }
        }

        /// <summary>
        /// ShowFocuser1 and ShowFocuser2 both default to true.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowFocuser1
        {
            get { return ((bool)(this["ShowFocuser1"])); }
            set { this["ShowFocuser1"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ShowFocuser2
        {
            get { return ((bool)(this["ShowFocuser2"])); }
            set { this["ShowFocuser2"] = value; }
        }

        /// <summary>
        /// Held as text and defaults to "C".
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("C")]
        public string TempDisplayUnits
        {
            get { return ((string)(this["TempDisplayUnits"])); }
            set { this["TempDisplayUnits"] = value; }
        }

        /// <summary>
        /// Defaults to true in a fresh settings file and keeps whatever value the program last
        /// saved.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool UpgradeRequired
        {
            get { return ((bool)(this["UpgradeRequired"])); }
            set { this["UpgradeRequired"] = value; }
        }
    }
}
