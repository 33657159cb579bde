using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace BELLARIAExportLib
{
    public enum FileFormat { CSV, HTML, XLS, PDF, Word }

    /// <summary>What to export: the table, the file it goes to, its format and the lines that describe it.</summary>
    public class ExportParameter
    {
        public FileFormat FileType { get; set; }
        public string FileName { get; set; }
        public string ReportScope { get; set; }
        public string Description { get; set; }
        public DataTable tableDataSource { get; set; }
    }

    /// <summary>Writes a table to a file in the format its parameter names.</summary>
    public class ExportLib
    {
        private readonly ExportParameter parameter;

        public ExportLib(ExportParameter parameter)
        {
            this.parameter = parameter;
        }

        /// <summary>Writes the file; false with the reason in message when it fails.</summary>
        public bool Export(out string message)
        {
            try
            {
                var table = parameter.tableDataSource;
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(parameter.FileName)));
                switch (parameter.FileType)
                {
                    case FileFormat.CSV:
                        File.WriteAllText(parameter.FileName, ToCsv(table), Encoding.UTF8);
                        break;
                    case FileFormat.HTML:
                        File.WriteAllText(parameter.FileName, ToHtml(table, parameter.ReportScope, parameter.Description), Encoding.UTF8);
                        break;
                    default:
                        throw new NotSupportedException(parameter.FileType + " export is not supported.");
                }
                message = "Exported " + table.Rows.Count + " rows to " + parameter.FileName;
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        private static string ToCsv(DataTable table)
        {
            Func<object, string> field = v =>
            {
                string s = Convert.ToString(v);
                return s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
            };
            var text = new StringBuilder();
            text.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => field(c.Caption))));
            foreach (DataRow row in table.Rows)
            {
                text.AppendLine(string.Join(",", row.ItemArray.Select(field)));
            }
            return text.ToString();
        }

        private static string ToHtml(DataTable table, string scope, string description)
        {
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(table.TableName) + "</title></head><body>");
            if (!string.IsNullOrEmpty(description)) html.Append("<p>" + WebUtility.HtmlEncode(description) + "</p>");
            if (!string.IsNullOrEmpty(scope)) html.Append("<p>Scope: " + WebUtility.HtmlEncode(scope) + "</p>");
            html.Append(GeneralLib.Export.HTMLUtil.GetHtmlTableStrFromDataTable(table));
            return html.Append("</body></html>").ToString();
        }
    }
}
