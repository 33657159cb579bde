/*
 * Turns a DataTable into a CSV, HTML, Excel, PDF or Word file. An ExportParameter names the table,
 * the target file, the format and the descriptive text; ExportLib keeps it from construction, and
 * Export creates the target folder and then hands the table to the one writer the format picks.
 * Every writer puts the column captions first and each value as Convert.ToString text, so DBNull
 * becomes an empty cell. CSV and HTML are built as strings and saved as UTF-8, Excel and Word go
 * through NPOI, and PDF goes through PDFsharp. Failures come back as false and a message rather
 * than as an exception.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using NPOI.XSSF.UserModel;
using NPOI.XWPF.UserModel;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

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
                // GetFullPath resolves a bare name such as "report.csv" against the current
                // directory, so GetDirectoryName returns a real folder instead of an empty string,
                // which CreateDirectory would reject; an existing folder is left as it is.
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(parameter.FileName)));
                switch (parameter.FileType)
                {
                    case FileFormat.CSV:
                        File.WriteAllText(parameter.FileName, ToCsv(table), Encoding.UTF8);
                        break;
                    case FileFormat.HTML:
                        // Only HTML shows ReportScope; PDF and Word show just the description, and
                        // CSV and Excel neither.
                        File.WriteAllText(parameter.FileName, ToHtml(table, parameter.ReportScope, parameter.Description), Encoding.UTF8);
                        break;
                    case FileFormat.XLS:
                        ToExcel(table, parameter.FileName);
                        break;
                    case FileFormat.PDF:
                        ToPdf(table, parameter.FileName, parameter.Description);
                        break;
                    case FileFormat.Word:
                        ToWord(table, parameter.FileName, parameter.Description);
                        break;
                    default:
                        // Reached only by a FileType cast from a number outside the enum; the
                        // catch below turns it into the returned message.
                        throw new NotSupportedException(parameter.FileType + " export is not supported.");
                }
                message = "Exported " + table.Rows.Count + " rows to " + parameter.FileName;
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a locked file, a missing font file or a null table, ends
                // here with only the exception's message kept.
                message = ex.Message;
                return false;
            }
        }

        /// <summary>The file extension of a format: Excel and Word files are the Open XML kinds.</summary>
        public static string Extension(FileFormat format)
        {
            // For example, XLS gives "xlsx", Word gives "docx", and PDF, CSV and HTML give "pdf",
            // "csv" and "html".
            return format == FileFormat.XLS ? "xlsx" : format == FileFormat.Word ? "docx" : format.ToString().ToLowerInvariant();
        }

        private static void ToExcel(DataTable table, string fileName)
        {
            var book = new XSSFWorkbook();
            // An unnamed table gets a sheet called "Report".
            var sheet = book.CreateSheet(string.IsNullOrEmpty(table.TableName) ? "Report" : table.TableName);
            var header = sheet.CreateRow(0);
            // Row 0 holds the captions, so table row r is written to sheet row r + 1; every cell
            // is text, so numbers and dates are not numeric cells.
            for (int c = 0; c < table.Columns.Count; c++) header.CreateCell(c).SetCellValue(table.Columns[c].Caption);
            for (int r = 0; r < table.Rows.Count; r++)
            {
                var row = sheet.CreateRow(r + 1);
                for (int c = 0; c < table.Columns.Count; c++) row.CreateCell(c).SetCellValue(Convert.ToString(table.Rows[r][c]));
            }
            using (var file = File.Create(fileName)) book.Write(file);
        }

        private static void ToWord(DataTable table, string fileName, string description)
        {
            var document = new XWPFDocument();
            if (!string.IsNullOrEmpty(description)) document.CreateParagraph().CreateRun().SetText(description);
            // One extra row holds the captions, and at least one column is created, so a table
            // without columns still yields a one-column grid.
            var grid = document.CreateTable(table.Rows.Count + 1, Math.Max(1, table.Columns.Count));
            for (int c = 0; c < table.Columns.Count; c++) grid.GetRow(0).GetCell(c).SetText(table.Columns[c].Caption);
            for (int r = 0; r < table.Rows.Count; r++)
            {
                for (int c = 0; c < table.Columns.Count; c++) grid.GetRow(r + 1).GetCell(c).SetText(Convert.ToString(table.Rows[r][c]));
            }
            using (var file = File.Create(fileName)) document.Write(file);
        }

        /// <summary>The table as a PDF: the description, then the rows in columns of equal width, as many pages as they need.</summary>
        private static void ToPdf(DataTable table, string fileName, string description)
        {
            // The resolver is a process-wide setting, so it is set only when none is set yet, and
            // one set elsewhere takes precedence.
            if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new SystemFontResolver();
            var document = new PdfDocument();
            var font = new XFont("DejaVu Sans", 8);
            var bold = new XFont("DejaVu Sans", 8, XFontStyleEx.Bold);
            XGraphics page = null;
            double y = 0, width = 0;
            // newPage and line share page, y and width through the closure; newPage must run once
            // before the first line, since page starts null.
            Action newPage = () =>
            {
                var pdfPage = document.AddPage();
                pdfPage.Orientation = PdfSharp.PageOrientation.Landscape;
                page = XGraphics.FromPdfPage(pdfPage);
                // The 30-point margins on both sides take 60 points; on a page 842 points wide,
                // four columns each get (842 − 60) / 4 = 195.5 points.
                width = (pdfPage.Width.Point - 60) / Math.Max(1, table.Columns.Count);
                y = 30;
            };
            Action<string[], XFont> line = (cells, f) =>
            {
                // Once y passes 40 points above the page bottom, a new page starts at y = 30; the
                // caption row is not repeated on it.
                if (y > page.PageSize.Height - 40) newPage();
                for (int c = 0; c < cells.Length; c++)
                {
                    // Cell c starts at 30 + c × width, and the box is 4 points narrower so that
                    // neighbouring columns keep a gap.
                    page.DrawString(cells[c], f, XBrushes.Black, new XRect(30 + c * width, y, width - 4, 12), XStringFormats.TopLeft);
                }
                y += 14;
            };
            newPage();
            // The description is a one-cell line, so it is drawn in the first column's box.
            if (!string.IsNullOrEmpty(description)) line(new[] { description }, bold);
            line(table.Columns.Cast<DataColumn>().Select(c => c.Caption).ToArray(), bold);
            foreach (DataRow row in table.Rows) line(row.ItemArray.Select(v => Convert.ToString(v)).ToArray(), font);
            document.Save(fileName);
        }

        /// <summary>PDFsharp finds no fonts by itself off Windows: the DejaVu fonts of the system are used for every face.</summary>
        private class SystemFontResolver : IFontResolver
        {
            private const string Folder = "/usr/share/fonts/truetype/dejavu/";

            public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
            {
                // The family name and isItalic are ignored: every request maps to one of two
                // faces.
                return new FontResolverInfo(isBold ? "DejaVuSans-Bold" : "DejaVuSans");
            }

            public byte[] GetFont(string faceName)
            {
                // The face name comes from ResolveTypeface, so "DejaVuSans" reads Folder +
                // "DejaVuSans.ttf"; a missing file throws and Export reports it.
                return File.ReadAllBytes(Folder + faceName + ".ttf");
            }
        }

        private static string ToCsv(DataTable table)
        {
            Func<object, string> field = v =>
            {
                string s = Convert.ToString(v);
                // A field holding a comma, quote, CR or LF is quoted and its quotes doubled: a,"b
                // becomes "a,""b".
                return s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0 ? "\"" + s.Replace("\"", "\"\"") + "\"" : s;
            };
            var text = new StringBuilder();
            text.AppendLine(string.Join(",", table.Columns.Cast<DataColumn>().Select(c => field(c.Caption))));
            foreach (DataRow row in table.Rows)
            {
                // AppendLine ends each record with Environment.NewLine, so the line endings follow
                // the platform.
                text.AppendLine(string.Join(",", row.ItemArray.Select(field)));
            }
            return text.ToString();
        }

        private static string ToHtml(DataTable table, string scope, string description)
        {
            // The title and paragraphs are HTML-encoded here; the table markup from HTMLUtil is
            // appended as it is returned.
            var html = new StringBuilder("<html><head><meta charset=\"utf-8\"><title>" + WebUtility.HtmlEncode(table.TableName) + "</title></head><body>");
            if (!string.IsNullOrEmpty(description)) html.Append("<p>" + WebUtility.HtmlEncode(description) + "</p>");
            if (!string.IsNullOrEmpty(scope)) html.Append("<p>Scope: " + WebUtility.HtmlEncode(scope) + "</p>");
            html.Append(GeneralLib.Export.HTMLUtil.GetHtmlTableStrFromDataTable(table));
            return html.Append("</body></html>").ToString();
        }
    }
}
