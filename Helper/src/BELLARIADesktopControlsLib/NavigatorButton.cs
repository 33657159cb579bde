using System.Windows.Forms;

namespace BELLARIADesktopControlsLib
{
    /// <summary>A button of a navigation strip: a picture above its text, leading to a screen.</summary>
    public class NavigatorButton : Button
    {
    }
}
