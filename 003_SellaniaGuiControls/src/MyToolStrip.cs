using System.Drawing;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// A tool strip whose image size is the scaled 16 x 16 of HighDPIIcons, so the icons are shown
    /// as they were made and not stretched again.
    /// </summary>
    public class MyToolStrip : ToolStrip
    {
        public MyToolStrip()
        {
            ImageScalingSize = new Size(HighDPI.ScaleValueX(16), HighDPI.ScaleValueY(16));
        }
    }
}
