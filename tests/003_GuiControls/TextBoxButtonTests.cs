/*
 * Clicking the button sends the current Value to ButtonAction. The returned string becomes the new
 * Value and raises ValueChanged once.
 */
using System.Linq;
using System.Windows.Forms;
using Sellania.GuiControls;
using Xunit;

namespace Sellania.Tests.GuiControls
{
    [Collection("GuiControls")]
    public class TextBoxButtonTests
    {
        [Fact]
        public void ButtonPassesTheTextToButtonActionAndTakesItsResult()
        {
            Gui.Run(() =>
            {
                TextBoxButton control = new TextBoxButton { Value = "C:/data" };
                string seen = null;
                control.ButtonAction = v => { seen = v; return v + "/run1"; };
                int changes = 0;
                // The handler is attached after the initial Value is set, so only the click's
                // change is counted.
                control.ValueChanged += delegate { changes++; };
                using (Gui.Show(control))
                {
                    // The button shows while the control has the focus.
                    control.Controls.OfType<TextBox>().Single().Focus();
                    // DoEvents processes the focus change first. Button.PerformClick does nothing
                    // on a button that cannot be selected, such as a hidden one.
                    Application.DoEvents();
                    control.Controls.OfType<Button>().Single().PerformClick();

                    Assert.Equal("C:/data", seen);
                    Assert.Equal("C:/data/run1", control.Value);
                    Assert.Equal(1, changes);
                }
            });
        }
    }
}
