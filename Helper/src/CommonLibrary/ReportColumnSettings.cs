/*
 * Stores, for one object type, the columns each report shows as a map from LDAP name to display
 * name, in an XML file under the data folder's Columns directory. LoadFilterColumns reads the
 * scope's file or falls back to the global one, and Save rewrites one file whole.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using GeneralLib.DesktopControls;

namespace CommonLibrary
{
    /// <summary>
    /// The columns each report of one object type shows, in order: LDAP name to display name. They are
    /// saved per scope, or for all scopes (global); a scope without its own columns uses the global ones.
    /// </summary>
    public class ReportColumnSettings
    {
        public ObjectType ObjType { get; set; }
        public Dictionary<AvailableFilters, Dictionary<string, string>> AllFeatureColumns { get; set; } = new Dictionary<AvailableFilters, Dictionary<string, string>>();

        private static string FilePath(ObjectType objType, bool global, string scope)
        {
            return Path.Combine(CommonVariables.DataFolder, "Columns", CommonVariables.ScopeFileName(global ? null : scope), objType + ".xml");
        }

        public static ReportColumnSettings LoadFilterColumns(ObjectType objType, bool global, string scope)
        {
            var settings = new ReportColumnSettings { ObjType = objType };
            string path = FilePath(objType, global, scope);
            // A scope without its own file falls back to the global file; with neither, the
            // settings come back with no reports.
            if (!File.Exists(path)) path = FilePath(objType, true, null);
            if (!File.Exists(path)) return settings;
            foreach (var report in XElement.Load(path).Elements("Report"))
            {
                // Enum.Parse throws when the Filter attribute is missing or names no
                // AvailableFilters member; a later Report with the same Filter replaces an earlier
                // one.
                var filter = (AvailableFilters)System.Enum.Parse(typeof(AvailableFilters), (string)report.Attribute("Filter"));
                // ToDictionary throws on two columns with the same Name in one report; a column
                // without Display gets null.
                settings.AllFeatureColumns[filter] = report.Elements("Column").ToDictionary(c => (string)c.Attribute("Name"), c => (string)c.Attribute("Display"));
            }
            return settings;
        }

        public void Save(bool global, string scope)
        {
            // Writes to the requested file even when loading fell back to the global one, so
            // saving a scope creates its own copy.
            string path = FilePath(ObjType, global, scope);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The whole file is replaced; a null display name is written as an empty string, so it
            // reads back as "" rather than null.
            new XElement("Columns", AllFeatureColumns.Select(r => new XElement("Report", new XAttribute("Filter", r.Key),
                r.Value.Select(c => new XElement("Column", new XAttribute("Name", c.Key), new XAttribute("Display", c.Value ?? string.Empty)))))).Save(path);
        }
    }
}
