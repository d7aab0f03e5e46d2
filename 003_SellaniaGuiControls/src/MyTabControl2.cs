using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// The product's tab control; it adds nothing to TabControl.
    /// </summary>
    public class MyTabControl2 : TabControl
    {
    }
}
