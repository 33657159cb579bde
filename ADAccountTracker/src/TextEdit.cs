/*
 * Three small dialogs and helpers for other screens. TextEdit edits one line of text and marks it
 * as a macro line or a text line. It writes nothing back: its caller reads Value and TagInfo after
 * it closes. MacroDialog lists the rows of UCMainMacros.Macros and does not change them. GPO2Xml
 * reads one directory object and returns its attributes as an HTML page.
 */
using System;
using System.Windows.Forms;
using BELLARIADesktopControlsLib;
using GeneralLib.DesktopControls;

namespace ADAccountTracker
{
    /// <summary>Edits one line of a notice's body; the line can be marked as a macro line.</summary>
    public class TextEdit : FormBase
    {
        private readonly TextBox tbValue = new TextBox { Dock = DockStyle.Top };
        private readonly CheckBox cbMacro = new CheckBox { Dock = DockStyle.Top, Text = "Macro line (choose a macro for it)" };

        public TextEdit(string text, ObjectType objType)
        {
            Text = "Edit line - " + objType;
            ClientSize = new System.Drawing.Size(460, 90);
            StartPosition = FormStartPosition.CenterParent;
            tbValue.Text = text;
            // The box starts checked when the text already holds a "%", so "Dear %name%" opens as
            // a macro line; the user can change it before pressing OK.
            cbMacro.Checked = text.Contains("%");
            var btnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            // WinForms docks the last-added control first. So OK takes the bottom, the text box
            // takes the top, and the checkbox sits below the text box.
            Controls.Add(cbMacro);
            Controls.Add(tbValue);
            Controls.Add(btnOK);
            // Enter presses OK, and the button's OK result closes the modal dialog with that
            // result.
            AcceptButton = btnOK;
        }

        public string Value
        {
            // The text is returned as typed, with no trimming.
            get { return tbValue.Text; }
        }

        /// <summary>"macro line" or "text line".</summary>
        public string TagInfo
        {
            get { return cbMacro.Checked ? "macro line" : "text line"; }
        }
    }

    /// <summary>The macros that notices and alert mails resolve.</summary>
    public class MacroDialog : FormBase
    {
        public MacroDialog()
        {
            Text = "Macros";
            ClientSize = new System.Drawing.Size(680, 200);
            StartPosition = FormStartPosition.CenterParent;
            var list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true };
            list.Columns.Add("Macro", 260);
            list.Columns.Add("Resolves to", 400);
            // GetLength(0) is the number of rows. Column 0 of each row is the macro and column 1
            // is what it resolves to.
            for (int i = 0; i < UCMainMacros.Macros.GetLength(0); i++)
                list.Items.Add(new ListViewItem(new[] { UCMainMacros.Macros[i, 0], UCMainMacros.Macros[i, 1] }));
            Controls.Add(list);
            // The Cancel result closes the modal dialog; nothing is chosen or returned.
            Controls.Add(new Button { Text = "Close", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom });
        }
    }

    /// <summary>A group policy object's report: its directory object's attributes as an HTML table.</summary>
    public static class GPO2Xml
    {
        public static string GetReportHtml(string gpoPath)
        {
            using (var gpo = new System.DirectoryServices.DirectoryEntry(gpoPath))
            {
                var rows = new System.Text.StringBuilder();
                // Each attribute becomes one table row. Names and values are HTML-encoded, so
                // markup in a value shows as text.
                foreach (System.DirectoryServices.PropertyValueCollection property in gpo.Properties)
                    rows.Append("<tr><td>" + System.Net.WebUtility.HtmlEncode(property.PropertyName) + "</td><td>" + System.Net.WebUtility.HtmlEncode(Convert.ToString(property.Value)) + "</td></tr>");
                // The title is the object's displayName; a missing one gives an empty title, since
                // Convert.ToString of null is "". The entry is disposed only after the string is
                // built.
                return "<html><head><title>" + System.Net.WebUtility.HtmlEncode(Convert.ToString(gpo.Properties["displayName"].Value)) + "</title></head><body><table>" + rows + "</table></body></html>";
            }
        }
    }
}
