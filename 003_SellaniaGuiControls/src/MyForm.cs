using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// The product's standard form: the base of its dialogs and the host of its visualizers. It
    /// adds nothing to Form.
    /// </summary>
    public class MyForm : Form
    {
    }
}
