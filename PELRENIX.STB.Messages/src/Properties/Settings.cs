using System.Configuration;

namespace PELRENIX.STB.Messages.Properties
{
    /// <summary>
    /// User settings of the Messages library (the Trace Settings options).
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// Show each content error in a dialogue as it occurs.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ReportContentErrors
        {
            get { return (bool)this["ReportContentErrors"]; }
            set { this["ReportContentErrors"] = value; }
        }

        /// <summary>
        /// Record each content error in the content error file.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool RecordContentErrors
        {
            get { return (bool)this["RecordContentErrors"]; }
            set { this["RecordContentErrors"] = value; }
        }

        /// <summary>
        /// Trace the schedule compiler in detail.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool ScheduleCompilerTrace
        {
            get { return (bool)this["ScheduleCompilerTrace"]; }
            set { this["ScheduleCompilerTrace"] = value; }
        }
    }
}
