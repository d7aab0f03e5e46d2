/*
 * Drives the LinProp controls GuiUncBudget and GuiUncListBudget through the Gui helpers of the
 * GuiControls collection. The tests read the cell texts of the DataGridView that each control
 * holds as its first child and check values, components and percentages. The tree test expands and
 * collapses groups by calling DataGridView's protected OnCellMouseClick through reflection. Input
 * is also used by the LinProp UncNumberTests.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sellania.Tests.GuiControls;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Gui;
using Xunit;

namespace Sellania.Tests.LinProp
{
    [Collection("GuiControls")]
    public class GuiUncBudgetTests
    {
        /// <summary>
        /// Makes a described input from a normal distribution with a fresh Id. A tab in the
        /// description splits it into levels of the tree view, as the tree test shows.
        /// </summary>
        internal static UncNumber Input(double value, double stdunc, string description)
        {
            var x = new UncNumber();
            x.InitFromDistribution(new NormalDistribution(value, stdunc), InputId.NewInputId(), description);
            return x;
        }

        /// <summary>
        /// The rows the budget control shows, each as the texts of its cells.
        /// </summary>
        internal static string[][] Rows(Control budget)
        {
            // The grid is taken to be the control's first child.
            DataGridView grid = (DataGridView)budget.Controls[0];
            // Each cell's formatted text is trimmed, which leaves texts such as "+  Length".
            return grid.Rows.Cast<DataGridViewRow>()
                .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => Convert.ToString(c.FormattedValue).Trim()).ToArray())
                .ToArray();
        }

        /// <summary>
        /// Clicks the description cell of a row, as the user expands or collapses a node.
        /// </summary>
        private static void ClickDescription(Control budget, int row)
        {
            DataGridView grid = (DataGridView)budget.Controls[0];
            // The event args point at column 0 of the given row, at position (5, 5), as a single
            // left click.
            typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, row, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
        }

        [Fact]
        public void FlatBudgetShowsARowPerInputWithItsComponent()
        {
            Gui.Run(() =>
            {
                UncNumber a = Input(2, 0.1, "a");
                // b gets no description from this constructor. The decoder below supplies "input",
                // a tab and the Id, and the grid shows that tab as ", ".
                UncNumber b = new UncNumber(3, 0.2);
                InputId bId = b.Dependencies[0].Input.Id;
                GuiUncBudget budget = new GuiUncBudget { UnknownIdDecoder = id => "input\t" + id, Value = a * b };
                using (Gui.Show(budget))
                {
                    string[][] rows = Rows(budget);
                    // u(y)² = (3·0.1)² + (2·0.2)² = 0.09 + 0.16
                    Assert.Equal(2, rows.Length);
                    // The Where drops column 4. a's component is 3 · 0.1 = 0.3, which is 0.09 /
                    // 0.25 = 36 %.
                    Assert.Equal(new[] { "a", "NormalDistribution", "2", "0.1", "0.3", "36.00" }, rows[0].Take(7).Where((c, i) => i != 4));
                    // b's component is 2 · 0.2 = 0.4, which is 64 %, and column 8 shows its Id.
                    Assert.Equal(new[] { "input, " + bId, "3", "0.2", "0.4", "64.00", bId.ToString() }, new[] { 0, 2, 3, 5, 6, 8 }.Select(i => rows[1][i]));
                }
            });
        }

        [Fact]
        public void TreeGroupsTheInputsByDescriptionAndExpandsOnClick()
        {
            Gui.Run(() =>
            {
                // Two inputs share "Length" before the tab, so they are grouped under one row.
                UncNumber y = Input(1, 0.3, "Length\ta") + Input(1, 0.4, "Length\tb") + Input(1, 1.2, "c");
                // The group shows the root sum of squares 0.5 and 0.25 / 1.69 = 14.79 %, and c
                // shows 1.44 / 1.69 = 85.21 %.
                GuiUncBudget budget = new GuiUncBudget { Flat = false, Value = y };
                using (Gui.Show(budget))
                {
                    // u(y)² = 0.09 + 0.16 + 1.44 = 1.69
                    Assert.Equal(new[] { new[] { "+  Length", "0.5", "14.79" }, new[] { "c", "1.2", "85.21" } },
                        Rows(budget).Select(r => new[] { r[0], r[5], r[6] }));
                    // Clicking the group row expands it: a and b follow it, and its sign turns to
                    // a minus.
                    ClickDescription(budget, 0);
                    Assert.Equal(new[] { "-  Length", "a", "b", "c" }, Rows(budget).Select(r => r[0]));
                    Assert.Equal("0.3", Rows(budget)[1][5]);
                    // Row 2 is b, which has no children, so clicking it leaves four rows.
                    ClickDescription(budget, 2);
                    Assert.Equal(4, Rows(budget).Length);
                    // Clicking the group again collapses it.
                    ClickDescription(budget, 0);
                    Assert.Equal(new[] { "+  Length", "c" }, Rows(budget).Select(r => r[0]));
                }
            });
        }

        [Fact]
        public void ListBudgetShowsTheValuesSideBySide()
        {
            Gui.Run(() =>
            {
                UncNumber a = Input(2, 0.1, "a");
                UncNumber c = Input(5, 0.5, "c");
                // Each Info ends with a newline, and the column header appends "Unc. Component"
                // after it.
                GuiUncListBudget budget = new GuiUncListBudget { Infos = new[] { "y1\n", "y2\n" }, Values = new[] { a * 3, a + c } };
                using (Gui.Show(budget))
                {
                    // For y1, a's component is 3 · 0.1 = 0.3, or 100 %. For y2, a gives 0.01 /
                    // 0.26 = 3.85 % and c gives 0.25 / 0.26 = 96.15 %.
                    DataGridView grid = (DataGridView)budget.Controls[0];
                    Assert.Equal("y2\nUnc. Component", grid.Columns[3].HeaderText);
                    // c does not reach y1; u(y2)² = 0.01 + 0.25
                    Assert.Equal(new[] { new[] { "a", "0.3", "100.00", "0.1", "3.85" }, new[] { "c", "0", "0.00", "0.5", "96.15" } },
                        Rows(budget).Select(r => r.Take(5)));
                }
            });
        }
    }
}
