using System.Drawing;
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

    /// <summary>A panel of the dialogs' flat look.</summary>
    public class MetroPanel : Panel
    {
    }
}
