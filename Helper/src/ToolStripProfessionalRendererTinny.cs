using System.Windows.Forms;

namespace Helper
{
    /// <summary>The professional look of a tool strip, without the border around it.</summary>
    public class ToolStripProfessionalRendererTinny : ToolStripProfessionalRenderer
    {
        protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
        {
        }
    }
}
