using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace BELLARIADesktopControlsLib
{
    public enum FormStyles
    {
        None
    }

    /// <summary>A control handed to a dialog's base, which shows it.</summary>
    public struct IVisible
    {
        public Control Control;

        public static implicit operator IVisible(Control control)
        {
            return new IVisible { Control = control };
        }
    }

    /// <summary>The fonts and colours of the program's dialogs.</summary>
    public static class AppStyles
    {
        public static readonly Font FormLabelMediumBoldFont = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold);
        public static readonly Color SelectedBackColor = Color.FromArgb(38, 59, 86);
    }

    public enum PerfKey { Formnewschedule }
    public enum FormId { FormNewScheduleId }
    public enum FormState { FormLoaded }
    public enum FactoryId { Perfmeterfactory }

    /// <summary>Says that the user changed or confirmed something.</summary>
    public delegate void OKClicked();

    /// <summary>The base of the program's dialogs: the program's icon and the dialog look.</summary>
    public class FormBase : Form
    {
        protected IContainer components;

        /// <summary>The panel that holds a dialog's content; the dialog adds it to its controls.</summary>
        protected Panel pMain = new Panel();

        /// <summary>The controls the dialog shows once it is laid out.</summary>
        protected IVisible[] _pControlsVisibleTrans;

        /// <summary>The dialog's title: its caption.</summary>
        public string Title
        {
            get { return Text; }
            set { Text = value; }
        }

        /// <summary>A rule under the control that fades from the program's blue to its background.</summary>
        protected void DrawGradient(Control control, PaintEventArgs e)
        {
            var rule = new Rectangle(0, control.Height - 3, Math.Max(1, control.Width), 3);
            using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(rule, Color.FromArgb(38, 59, 86), control.BackColor, 0F))
                e.Graphics.FillRectangle(brush, rule);
        }

        /// <summary>The program's icon.</summary>
        public Icon ICON
        {
            get { return Icon.FromHandle(ADAccountTracker.Properties.Resources.adiatlogo.GetHicon()); }
        }

        /// <summary>Places the control in the parent at that point and width, for dialogs laid out in code.</summary>
        protected static T Add<T>(Control parent, T control, int x, int y, int width) where T : Control
        {
            control.Location = new Point(x, y);
            control.Width = width;
            parent.Controls.Add(control);
            return control;
        }

        /// <summary>Records that the form reached that state, with the time, in the trace.</summary>
        protected void PerformanceMeterInvoker(PerfKey key, FormId form, FormState state, FactoryId factory)
        {
            System.Diagnostics.Trace.WriteLine(string.Format("{0:o} {1} {2} {3} {4}", System.DateTime.Now, factory, key, form, state));
        }

        /// <summary>A line of that colour, width and style along the bottom of the control.</summary>
        protected void DrawLine(object control, Graphics graphics, Color color, int width, System.Drawing.Drawing2D.DashStyle style)
        {
            var bounds = ((Control)control).ClientRectangle;
            using (var pen = new Pen(color, width) { DashStyle = style })
                graphics.DrawLine(pen, 0, bounds.Bottom - width, bounds.Right, bounds.Bottom - width);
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
