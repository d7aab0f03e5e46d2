/*
 * Exposes a list of shortcut keys and a method that processes one.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    public interface IShortCuts
    {
        List<Keys> ShortCuts { get; }
        bool ProcessShortCut(ref Message msg, Keys keyData);
    }
}
