/*
 * Selects how a value is rounded: down, to nearest, or up.
 */
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    public enum RoundMode
    {
        Floor,
        Round,
        Ceiling
    }
}
