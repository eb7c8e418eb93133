//------------------------------------------------------------------------------
// The simulator wrapper's per-user settings (user.config): the side the flyby observer
// was last placed on.
//------------------------------------------------------------------------------

namespace PELRENIX.STB.SimConnectWrapper.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        /// <summary>
        /// One instance per process, wrapped by Synchronized so Default can be read and set from
        /// more than one thread.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// A user-scoped value. Until one is stored it reads as True, with the observer on the
        /// right.
        /// </summary>
        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool ObserverToTheRight
        {
            // The key must equal the property name, or the indexer finds no such setting.
            get { return ((bool)(this["ObserverToTheRight"])); }
            set { this["ObserverToTheRight"] = value; }
        }
    }
}
