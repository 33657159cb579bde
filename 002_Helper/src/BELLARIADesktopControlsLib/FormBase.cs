using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELLARIADesktopControlsLib
{
    public enum FormStyles
    {
        None
    }

    /// <summary>Says that the user changed or confirmed something.</summary>
    public delegate void OKClicked();

    /// <summary>The base of the program's dialogs: the program's icon and the dialog look.</summary>
    public class FormBase : Form
    {
        protected IContainer components;

        /// <summary>The panel that holds a dialog's content; the dialog adds it to its controls.</summary>
        protected Panel pMain = new Panel();

        /// <summary>The program's icon.</summary>
        public Icon ICON
        {
            get { return Icon.FromHandle(ADAccountTracker.Properties.Resources.adiatlogo.GetHicon()); }
        }

        /// <summary>The dialog look: white, opened over its owner, not in the task bar; FormStyles.None has no border.</summary>
        protected void InitializeFormStyle(FormStyles style)
        {
            BackColor = Color.White;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            if (style == FormStyles.None) FormBorderStyle = FormBorderStyle.None;
        }
    }
}
