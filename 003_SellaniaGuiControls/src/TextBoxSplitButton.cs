namespace Sellania.GuiControls
{
    /// <summary>
    /// The split-button variant of TextBoxButton, which TextBoxSplitButtonDropDownAction names.
    /// Nothing in the product uses it beyond that name, so it adds no members.
    /// </summary>
    public class TextBoxSplitButton : UserControlEventValueChanged
    {
    }
}
