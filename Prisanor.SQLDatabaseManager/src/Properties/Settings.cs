/*
 * Gives typed access to the manager's per-user settings. Each property reads or writes the base
 * class indexer under its own name, so the string key must match the property name. A value
 * missing from user.config falls back to the DefaultSettingValue text, converted to the property's
 * type. Changes stay in memory until Save is called on the instance.
 */
namespace Prisanor.SQLDatabaseManager.Properties
{
    /// <summary>
    /// The manager's user-scoped settings (user.config). Every one of them is set by the program,
    /// so none is application-scoped.
    /// </summary>
    internal sealed partial class Settings : System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized makes the indexer's reads and writes thread-safe; every caller of Default
        /// shares this one instance.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// Stays True until it is set to False and saved; a user.config for another program version
        /// starts from this default again.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("True")]
        public bool UpgradeRequired
        {
            get { return ((bool)(this["UpgradeRequired"])); }
            set { this["UpgradeRequired"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("Localization.mdb")]
        public string LanguageDBFileName
        {
            get { return ((string)(this["LanguageDBFileName"])); }
            set { this["LanguageDBFileName"] = value; }
        }

        /// <summary>
        /// The {0} marks where a data source path goes; the text is not a usable connection string
        /// until that placeholder is filled in.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("Provider=Microsoft.ACE.OLEDB.12.0; Data Source={0};")]
        public string LocalizationConnectionString
        {
            get { return ((string)(this["LocalizationConnectionString"])); }
            set { this["LocalizationConnectionString"] = value; }
        }

        /// <summary>
        /// Kept as text; the empty default names no port.
        /// </summary>
        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string Port
        {
            get { return ((string)(this["Port"])); }
            set { this["Port"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("False")]
        public bool TCPEnabled
        {
            get { return ((bool)(this["TCPEnabled"])); }
            set { this["TCPEnabled"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("")]
        public string SQLPassword
        {
            get { return ((string)(this["SQLPassword"])); }
            set { this["SQLPassword"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("False")]
        public bool Registered
        {
            get { return ((bool)(this["Registered"])); }
            set { this["Registered"] = value; }
        }

        [System.Configuration.UserScopedSetting()]
        [System.Configuration.DefaultSettingValue("False")]
        public bool RunSQLBrowser
        {
            get { return ((bool)(this["RunSQLBrowser"])); }
            set { this["RunSQLBrowser"] = value; }
        }
    }
}
