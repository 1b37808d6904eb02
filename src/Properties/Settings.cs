using System.Configuration;

namespace QuickJump.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Mono writes a string setting that still holds its default as empty, so every setting
        /// is set to its value before the save.
        /// </summary>
        public override void Save()
        {
            foreach (SettingsProperty property in Properties)
                this[property.Name] = this[property.Name];
            base.Save();
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool RunOnStartup
        {
            get { return (bool)this["RunOnStartup"]; }
            set { this["RunOnStartup"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool TroubleshootingLog
        {
            get { return (bool)this["TroubleshootingLog"]; }
            set { this["TroubleshootingLog"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool ShowWelcomeWizard
        {
            get { return (bool)this["ShowWelcomeWizard"]; }
            set { this["ShowWelcomeWizard"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool NoDriveCheck
        {
            get { return (bool)this["NoDriveCheck"]; }
            set { this["NoDriveCheck"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LookupPlc
        {
            get { return (string)this["LookupPlc"]; }
            set { this["LookupPlc"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("9")]
        public float LVFontSize
        {
            get { return (float)this["LVFontSize"]; }
            set { this["LVFontSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public decimal FolderLookupFormTransparency
        {
            get { return (decimal)this["FolderLookupFormTransparency"]; }
            set { this["FolderLookupFormTransparency"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string LocationPlc
        {
            get { return (string)this["LocationPlc"]; }
            set { this["LocationPlc"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("400")]
        public int FolderLocationsFormFolderNameWidthP
        {
            get { return (int)this["FolderLocationsFormFolderNameWidthP"]; }
            set { this["FolderLocationsFormFolderNameWidthP"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FolderOpenerName
        {
            get { return (string)this["FolderOpenerName"]; }
            set { this["FolderOpenerName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string FolderOpenerCustomValue
        {
            get { return (string)this["FolderOpenerCustomValue"]; }
            set { this["FolderOpenerCustomValue"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("Q")]
        public string HotKeyQJKey
        {
            get { return (string)this["HotKeyQJKey"]; }
            set { this["HotKeyQJKey"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool HotKeyQJModAlt
        {
            get { return (bool)this["HotKeyQJModAlt"]; }
            set { this["HotKeyQJModAlt"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool HotKeyQJModCtrl
        {
            get { return (bool)this["HotKeyQJModCtrl"]; }
            set { this["HotKeyQJModCtrl"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool HotKeyQJModShift
        {
            get { return (bool)this["HotKeyQJModShift"]; }
            set { this["HotKeyQJModShift"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool HotKeyQJModWin
        {
            get { return (bool)this["HotKeyQJModWin"]; }
            set { this["HotKeyQJModWin"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool GeneralOption
        {
            get { return (bool)this["GeneralOption"]; }
            set { this["GeneralOption"] = value; }
        }
    }
}
