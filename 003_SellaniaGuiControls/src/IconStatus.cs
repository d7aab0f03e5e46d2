/*
 * Declares a three-way icon status and a string-and-integer callback.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    public enum IconStatus
    {
        None,
        Good,
        Bad
    }

    public delegate void StatusDelegate(string s,int p);
}
