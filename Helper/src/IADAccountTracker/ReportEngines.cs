using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using BELLARIAExportLib;
using CommonLibrary;
using GeneralLib.DesktopControls;

namespace IADAccountTracker
{
    /// <summary>The report chosen on the management screen.</summary>
    public static class SelectedObjFeatureError
    {
        public static ObjectType Obj { get; set; }
        public static AvailableFilters Feature { get; set; }
    }

    /// <summary>The columns of the report grid and the export of its rows.</summary>
    public static class ReportEngines
    {
        public enum SaveType { CSV, HTML, XLS, PDF, Word }

        /// <summary>
        /// The columns a report shows, LDAP name to column name: the report's saved columns, else
        /// the name, the logon name (users) and the DN.
        /// </summary>
        public static Dictionary<string, string> GetReportColumns(ObjectType objType, AvailableFilters filter)
        {
            var saved = ReportColumnSettings.LoadFilterColumns(objType, false, CurrentSettings._currentScope);
            if (saved.AllFeatureColumns.ContainsKey(filter) && saved.AllFeatureColumns[filter].Count > 0) return saved.AllFeatureColumns[filter];
            var columns = new Dictionary<string, string> { { "name", "Name" } };
            if (objType == ObjectType.User) columns["sAMAccountName"] = "Logon Name";
            columns["distinguishedName"] = "dn";
            return columns;
        }

        /// <summary>The column names a report can be searched by, after "[ALL]" when asked.</summary>
        public static List<string> GetAvailCols(ObjectType objType, AvailableFilters filter, bool withAll)
        {
            var names = GetReportColumns(objType, filter).Values.ToList();
            if (withAll) names.Insert(0, "[ALL]");
            return names;
        }

        /// <summary>Gives the table the report's columns, named by their column names; the rows are cleared.</summary>
        public static void PopulateTableHeader(ObjectType objType, AvailableFilters filter, ref DataTable table)
        {
            table.Rows.Clear();
            table.Columns.Clear();
            table.DefaultView.RowFilter = string.Empty;
            table.TableName = CurrentSettings.AvailableTabPages[filter];
            foreach (var column in GetReportColumns(objType, filter))
            {
                table.Columns.Add(column.Value).Caption = column.Value;
            }
        }

        /// <summary>Writes the table to a new file of the Exports folder in the format asked, and gives its path.</summary>
        public static Task<string> SaveToFile(ToolStripDropDownButton button, DataTable table, SaveType type)
        {
            var format = (FileFormat)(int)type;
            string folder = Path.Combine(CommonVariables.DataFolder, "Exports");
            Directory.CreateDirectory(folder);
            string name = string.Join("_", (string.IsNullOrEmpty(table.TableName) ? "Report" : table.TableName).Split(Path.GetInvalidFileNameChars()));
            var parameter = new ExportParameter
            {
                FileType = format,
                FileName = Path.Combine(folder, string.Format("{0} {1:yyyy-MM-dd HH-mm-ss}.{2}", name, DateTime.Now, ExportLib.Extension(format))),
                ReportScope = CurrentSettings._currentScope,
                Description = table.TableName,
                tableDataSource = table.Copy(),
            };
            return Task.Run(() =>
            {
                string message;
                if (!new ExportLib(parameter).Export(out message)) throw new IOException(message);
                return parameter.FileName;
            });
        }
    }
}
