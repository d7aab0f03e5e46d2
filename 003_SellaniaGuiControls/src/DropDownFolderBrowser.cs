using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Sellania.GuiControls
{
    /// <summary>
    /// Raised with event data describing the folder chosen in the drop-down.
    /// </summary>
    public delegate void DropDownFolderBrowserEventHandler(object sender, DropDownFolderBrowserEventArgs e);

    /// <summary>
    /// Supplies the folder path on demand, so the current value is read when needed.
    /// </summary>
    public delegate string DropDownFolderBrowserPathDelegate();
}
