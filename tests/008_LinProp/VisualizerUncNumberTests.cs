/*
 * Opens the UncNumber debugger visualizer for a product of two named inputs on the GUI thread and
 * reads back what it shows. TestShowVisualizer blocks while its form is open, so a 50 ms timer
 * started beforehand polls for the first visible open form. It copies the title and the budget
 * rows, then closes the form so the call returns and the asserts can run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Sellania.Tests.GuiControls;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Gui;
using Xunit;

namespace Sellania.Tests.LinProp
{
    /// <summary>
    /// Shares the GuiControls collection so these tests run one after another, not in parallel with
    /// the other GUI tests.
    /// </summary>
    [Collection("GuiControls")]
    public class VisualizerUncNumberTests
    {
        [Fact]
        public void TestShowVisualizerShowsTheBudgetUntilClosed()
        {
            Gui.Run(() =>
            {
                UncNumber y = GuiUncBudgetTests.Input(2, 0.1, "a") * GuiUncBudgetTests.Input(3, 0.2, "b");
                string title = null;
                string[][] rows = null;
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault();
                    if (form != null && form.Visible)
                    {
                        timer.Stop();
                        title = form.Text;
                        rows = GuiUncBudgetTests.Rows(form.Controls[0]);
                        form.Close();
                    }
                };
                timer.Start();
                VisualizerUncNumber.TestShowVisualizer(y);
                Assert.Equal("UncNumber Debugger Visualizer", title);
                Assert.Equal(new[] { "a", "b" }, rows.Select(r => r[0]));
                // A boxed double is expected to be rejected with InvalidCastException.
                Assert.Throws<InvalidCastException>(() => VisualizerUncNumber.TestShowVisualizer(2.0));
            });
        }
    }
}
