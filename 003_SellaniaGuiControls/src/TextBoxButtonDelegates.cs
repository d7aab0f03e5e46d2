/*
 * Declares text-box button callbacks: one takes the split-button control, two turn a string into
 * another.
 */
using System.Drawing.Design;
using System.Windows.Forms;
namespace Sellania.GuiControls
{
    public delegate void TextBoxSplitButtonDropDownAction(TextBoxSplitButton c);

    public delegate string TextBoxButtonAction(string value);

    public delegate string TextBoxSplitButtonAction(string value);
}
