using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// The product's split container; it adds nothing to SplitContainer.
    /// </summary>
    public class MySplitContainer : SplitContainer
    {
    }
}
