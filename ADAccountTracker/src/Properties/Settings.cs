using System;
using System.Configuration;
using System.IO;

namespace ADAccountTracker.Properties
{
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default { get { return defaultInstance; } }

        /// <summary>
        /// The folder of the quick-link icons, as a file URL (which also takes the "\" the icon
        /// names are appended with); a relative folder lies beside the program.
        /// </summary>
        [ApplicationScopedSetting]
        [DefaultSettingValue("Icons")]
        public string IconNavigator_LocalPath
        {
            get { return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (string)this["IconNavigator_LocalPath"])).AbsoluteUri; }
        }
    }
}
