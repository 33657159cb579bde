using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace BELLARIADesktopControlsLib
{
    public enum ButtonThemes
    {
        ahvOrage,
        ahvBlue
    }

    public enum Alignment
    {
        Center
    }

    /// <summary>How a property sheet is opened; its attribute editors are told.</summary>
    public enum PropertyWindowMode
    {
    }

    /// <summary>A flat button in one of the program's colour themes.</summary>
    public class ButtonExt : Button
    {
        private ButtonThemes theme;

        /// <summary>A dialog scaled down to a smaller font keeps the height the button's text needs.</summary>
        public ButtonExt()
        {
            MinimumSize = new Size(0, 23);
        }

        private Image imageNormal;

        /// <summary>Whether the button keeps the fore colour it was given rather than its theme's.</summary>
        public bool ForeColorSet { get; set; }
        /// <summary>Where the button's image sits, and its size.</summary>
        public Point Location2 { get; set; }
        public Size Size2 { get; set; }
        public Image ImageHover { get; set; }
        public Image ImagePressed { get; set; }
        public Image ImageSelected { get; set; }
        public Image ImageDisabled { get; set; }

        /// <summary>The image shown while the button is at rest.</summary>
        public Image ImageNormal
        {
            get { return imageNormal; }
            set { imageNormal = value; Image = value; }
        }

        public ContentAlignment TextAlignSet
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            Image = ImageHover ?? imageNormal;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            Image = Focused ? ImageSelected ?? imageNormal : imageNormal;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Image = ImagePressed ?? imageNormal;
            base.OnMouseDown(e);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            Image = Enabled ? imageNormal : ImageDisabled ?? imageNormal;
            base.OnEnabledChanged(e);
        }

        public ButtonThemes Theme
        {
            get { return theme; }
            set
            {
                theme = value;
                FlatStyle = FlatStyle.Flat;
                ForeColor = Color.White;
                BackColor = value == ButtonThemes.ahvBlue ? Color.FromArgb(38, 59, 86) : Color.FromArgb(230, 126, 34);
            }
        }
    }

    /// <summary>A label whose text keeps a margin on the left and is placed vertically as asked.</summary>
    public class LabelExt : Label
    {
        public int TextHorizontalMargin
        {
            get { return Padding.Left; }
            set { Padding = new Padding(value, Padding.Top, Padding.Right, Padding.Bottom); }
        }

        /// <summary>Center keeps the text's horizontal place and moves it to the middle row.</summary>
        public Alignment TextVerticalAlignment
        {
            get { return Alignment.Center; }
            set
            {
                int horizontal = (int)TextAlign;
                while (horizontal > 4) horizontal >>= 4;
                TextAlign = (ContentAlignment)(horizontal << 4);
            }
        }
    }

    /// <summary>
    /// A button drawn as a gradient from one centre colour to the other, split at the centre position, inside its
    /// border colours; while pressed it uses the PC colours and text.
    /// </summary>
    public class ButtonRounded : Button
    {
        private bool pressed;

        public Color BorderColor1 { get; set; }
        public Color BorderColor2 { get; set; }
        public Color CenterColor1 { get; set; }
        public Color CenterColor1PC { get; set; }
        public Color CenterColor2 { get; set; }
        public Color CenterColor2PC { get; set; }
        public float CenterPosition { get; set; } = 0.5F;
        public float CenterPositionPC { get; set; } = 0.5F;
        public string TextAlignCenterPC { get; set; }
        public string TextPC { get; set; }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            pressed = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            pressed = false;
            base.OnMouseUp(e);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var bounds = new Rectangle(0, 0, Width - 1, Height - 1);
            using (var brush = new LinearGradientBrush(bounds, pressed ? CenterColor1PC : CenterColor1, pressed ? CenterColor2PC : CenterColor2, LinearGradientMode.Vertical))
            using (var border = new LinearGradientBrush(bounds, BorderColor1, BorderColor2, LinearGradientMode.Vertical))
            {
                brush.SetBlendTriangularShape(pressed ? CenterPositionPC : CenterPosition);
                e.Graphics.FillRectangle(brush, bounds);
                e.Graphics.DrawRectangle(new Pen(border), bounds);
            }
            TextRenderer.DrawText(e.Graphics, pressed && !string.IsNullOrEmpty(TextPC) ? TextPC : Text, Font, bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    /// <summary>A label that paints without flicker, for labels drawn by their owner.</summary>
    public class PLabel : Label
    {
        public PLabel()
        {
            DoubleBuffered = true;
        }
    }

    /// <summary>The number of the program's windows of one kind that are open.</summary>
    public static class FormCounter
    {
        private static int count;

        public static void Increment()
        {
            System.Threading.Interlocked.Increment(ref count);
        }

        public static void Decrement()
        {
            System.Threading.Interlocked.Decrement(ref count);
        }
    }

    /// <summary>A panel of the dialogs' flat look.</summary>
    public class MetroPanel : Panel
    {
    }
}
