using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace CommonLibrary
{
    /// <summary>Named settings of the program, kept in Settings.xml in the data folder.</summary>
    public static class Settings
    {
        private static string FilePath { get { return Path.Combine(CommonVariables.DataFolder, "Settings.xml"); } }

        /// <summary>The value saved under the key, or "" when there is none.</summary>
        public static string ReadString(string key)
        {
            if (!File.Exists(FilePath)) return string.Empty;
            var setting = XElement.Load(FilePath).Elements("Setting").FirstOrDefault(e => (string)e.Attribute("Key") == key);
            return setting == null ? string.Empty : setting.Value;
        }

        public static void WriteString(string key, string value)
        {
            var root = File.Exists(FilePath) ? XElement.Load(FilePath) : new XElement("Settings");
            root.Elements("Setting").Where(e => (string)e.Attribute("Key") == key).Remove();
            root.Add(new XElement("Setting", new XAttribute("Key", key), value));
            root.Save(FilePath);
        }
    }
}
