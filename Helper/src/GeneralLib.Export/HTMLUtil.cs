using System;
using System.Data;
using System.Linq;
using System.Net;
using System.Text;

namespace GeneralLib.Export
{
    public static class HTMLUtil
    {
        /// <summary>The table as an HTML table: a header row of the column captions, then one row per data row.</summary>
        public static string GetHtmlTableStrFromDataTable(DataTable table)
        {
            var html = new StringBuilder("<table border=\"1\" cellspacing=\"0\"><tr>");
            foreach (DataColumn column in table.Columns) html.Append("<th>" + WebUtility.HtmlEncode(column.Caption) + "</th>");
            html.Append("</tr>");
            foreach (DataRow row in table.Rows)
            {
                html.Append("<tr>" + string.Concat(row.ItemArray.Select(v => "<td>" + WebUtility.HtmlEncode(Convert.ToString(v)) + "</td>")) + "</tr>");
            }
            return html.Append("</table>").ToString();
        }
    }
}
