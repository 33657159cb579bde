using System.Windows.Forms;
using ADReportsLib;

namespace CommonForms
{
    /// <summary>A server offered for a report: a check box named after the server its path points at.</summary>
    public class NodeTextBox : CheckBox
    {
        public class NodeFlags
        {
            public string Name { get; set; }
            public UnclearedServerPath RootPath { get; set; } = new UnclearedServerPath();
        }

        public NodeFlags flags { get; } = new NodeFlags();

        public override string Text
        {
            get { return string.IsNullOrEmpty(flags.RootPath.RelativeName) ? base.Text : flags.RootPath.RelativeName.Substring(flags.RootPath.RelativeName.IndexOf('=') + 1); }
            set { base.Text = value; }
        }
    }
}
