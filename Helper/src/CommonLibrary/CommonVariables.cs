using System;
using System.Configuration;
using System.IO;

namespace CommonLibrary
{
    public static class CommonVariables
    {
        public const string ApplicationName = "AD Account Tracker";

        private static string dataFolder;

        /// <summary>
        /// The folder of the program's settings and data files: App.config's DataFolder (environment
        /// variables expanded), else the user's application data folder.
        /// </summary>
        public static string DataFolder
        {
            get
            {
                if (dataFolder == null)
                {
                    string configured = ConfigurationManager.AppSettings["DataFolder"];
                    dataFolder = string.IsNullOrEmpty(configured) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ADAccountTracker") : Environment.ExpandEnvironmentVariables(configured);
                }
                Directory.CreateDirectory(dataFolder);
                return dataFolder;
            }
            set { dataFolder = value; }
        }

        /// <summary>The name of a scope's settings file or folder; no scope is "Global".</summary>
        public static string ScopeFileName(string scope)
        {
            return string.Join("_", (string.IsNullOrEmpty(scope) ? "Global" : scope).Split(Path.GetInvalidFileNameChars()));
        }

        /// <summary>The licence file, in the data folder.</summary>
        public static string GetLicenseFilePath
        {
            get { return Path.Combine(DataFolder, "License.xml"); }
        }
    }
}
