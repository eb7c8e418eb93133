using System.Configuration;

namespace PELRENIX.STB.Utilities.Properties
{
    /// <summary>
    /// User settings of the Utilities library.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// True when the user chose not to see the FSX/FSX-SE side-by-side warning again.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool SteamCoExistanceWarning
        {
            get { return (bool)this["SteamCoExistanceWarning"]; }
            set { this["SteamCoExistanceWarning"] = value; }
        }
    }
}
