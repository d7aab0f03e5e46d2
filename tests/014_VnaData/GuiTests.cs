/*
 * Drives the VNA data dialogs, plots and viewers inside Gui.Run, fills them with small data sets
 * whose results can be worked out by hand, and checks what they show or return. Private controls
 * and fields are reached through reflection with Field, and private handlers are invoked with
 * GetMethod. Modal windows block the test's thread, so each of those tests first starts a WinForms
 * Timer that polls every 50 ms for the window, acts on it once it is visible, and then closes it
 * with its OK button or Close. OnePort supplies the one-port data set whose input names re1, im1
 * and re2 appear in the budget assertions. ViewerPlot loads that set into a data viewer and
 * returns the viewer's single plot.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Sellania.GuiControls;
using Sellania.Tests.GuiControls;
using Sellania.Tests.LinProp;
using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Gui;
using Sellania.Vna.Data;
using Sellania.Vna.Data.Debug;
using Sellania.Vna.Data.Gui;
using Sellania.Vna.Data.MaterialParameters;
using Xunit;

namespace Sellania.Tests.VnaData
{
    /// <summary>The dialogs, plots and viewers of 014, under Xvfb.</summary>
    [Collection("GuiControls")]
    public class GuiTests
    {
        /// <summary>
        /// Reads a non-public instance field by name through reflection. A private field declared
        /// only on a base class is not found this way. A name that does not exist makes GetField
        /// return null, so GetValue then throws. A field of another type makes the cast throw.
        /// </summary>
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        /// <summary>
        /// Shows the dialog modally; once it is up, does the action and clicks its OK button.
        /// </summary>
        private static DialogResult ShowAndOk(Form dialog, Action action)
        {
            // ShowDialog blocks until the dialog closes, so the action cannot follow it in line.
            // Instead the timer's ticks are raised by the message loop that ShowDialog runs, and
            // they act while the dialog is open.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // Ticks can arrive before the form is shown. Stopping the timer first makes the
                // action and the click run exactly once.
                if (dialog.Visible)
                {
                    timer.Stop();
                    action();
                    // Clicking the dialog's private OK button closes it, and ShowDialog returns
                    // the resulting DialogResult to the caller.
                    Field<Button>(dialog, "buttonOK").PerformClick();
                }
            };
            timer.Start();
            return dialog.ShowDialog();
        }

        /// <summary>
        /// A 1-port data set at 1 and 2 GHz: S11 = 0.3 + 0.4i from two inputs, then 0.6 from one.
        /// </summary>
        private static VnaData<UncNumber> OnePort()
        {
            // Holds two frequency points, one port and a 50 Ohm reference. Index order is
            // frequency, then row, then column.
            var s = new SParamData<UncNumber>(new[] { 1e9, 2e9 }, 1, 50.0);
            // At 1 GHz both parts come from named inputs. The covariance test below relies on im1
            // having 0.02 as its second argument, since that gives a variance of 4e-4.
            s[0, 0, 0] = new Complex<UncNumber>(GuiUncBudgetTests.Input(0.3, 0.01, "re1"), GuiUncBudgetTests.Input(0.4, 0.02, "im1"));
            // The imaginary part at 2 GHz is a plain zero with no input, so only re2 appears in
            // the budget at that frequency.
            s[1, 0, 0] = new Complex<UncNumber>(GuiUncBudgetTests.Input(0.6, 0.01, "re2"), new UncNumber(0.0));
            return Sellania.Vna.Data.Convert.SParamData2VnaData(s);
        }

        [Fact]
        public void PortAssignmentDialogReturnsTheReversedPortsAfterOk()
        {
            Gui.Run(() =>
            {
                using (var d = new GuiVnaChangePortAssignmentDialog { MixedModeVisible = false })
                {
                    d.Ports = new VnaPortDescription[] { 1, 2, 3 };
                    // The action clicks the private toolbar button bReverse while the dialog is
                    // up. OK then returns the reversed order through Ports.
                    Assert.Equal(DialogResult.OK, ShowAndOk(d, () => Field<ToolStripButton>(d, "bReverse").PerformClick()));
                    Assert.Equal(new[] { "3", "2", "1" }, d.Ports.Select(p => p.ToString()));
                }
            });
        }

        [Fact]
        public void PortZrDialogReturns75OhmAfterOk()
        {
            Gui.Run(() =>
            {
                using (var d = new GuiVnaChangePortZrDialog { Ports = new VnaPortDescription[] { 1, 2 } })
                {
                    // The second port has an imaginary part of 1 Ohm. The assertion below
                    // therefore also shows that b75Ohm clears the imaginary part, not just the
                    // real one.
                    d.PortZr = new[] { new Complex<Number>(50.0, 0.0), new Complex<Number>(50.0, 1.0) };
                    Assert.Equal(DialogResult.OK, ShowAndOk(d, () => Field<ToolStripButton>(d, "b75Ohm").PerformClick()));
                    // Each impedance is flattened to its real and imaginary values, giving 75, 0
                    // for each of the two ports.
                    Assert.Equal(new[] { 75.0, 0.0, 75.0, 0.0 }, d.PortZr.SelectMany(z => new[] { z.real.Value, z.imag.Value }));
                }
            });
        }

        [Fact]
        public void MergeFrequencyDialogKeepsTheUpperStartInsideTheOverlap()
        {
            Gui.Run(() =>
            {
                using (var d = new GuiVnaMergeFrequencyDialog { LowerName = "low", LowerStartFrequency = 1e9, LowerMaxFrequency = 3e9,
                    UpperName = "high", UpperMinFrequency = 2e9, UpperStopFrequency = 6e9, UpperStartFrequency = 2.5e9 })
                {
                    // The action asks for an upper start of 5 GHz. That is above the lower set's
                    // maximum of 3 GHz, and the dialog must pull the value back before OK.
                    Assert.Equal(DialogResult.OK, ShowAndOk(d, () => d.UpperStartFrequency = 5e9));
                    // the overlap is 2..3 GHz; the lower data set stops where the upper starts
                    Assert.Equal(3e9, d.UpperStartFrequency);
                    // The private lower stop field follows the clamped upper start, so it also
                    // reads 3 GHz.
                    Assert.Equal(3e9, Field<MyNumericEdit>(d, "nLowerStopFreq").Value);
                }
            });
        }

        [Fact]
        public void PlotXYHandsTheTraceAndItsBandToTheGraph()
        {
            Gui.Run(() =>
            {
                var plot = new GuiXYPlot();
                using (Gui.Show(plot))
                {
                    // The third array is the uncertainty. With y values 10, 20 and 15 and an
                    // uncertainty of 1 each, the band runs from 9 to 21, and the y scale widens it
                    // to 8 and 22.
                    plot.PlotXY(new[] { 1.0, 2.0, 3.0 }, new[] { 10.0, 20.0, 15.0 }, new[] { 1.0, 1.0, 1.0 });
                    var plots = plot.PlotControl.Plots;
                    // The band's upper and lower bounds are added before the trace itself, so the
                    // trace sits at index 2. The cursor assertion uses that same index.
                    Assert.Equal(new object[] { "Trace 1 + Unc", "Trace 1 - Unc", "Trace 1" }, plots.Select(p => p.Tag));
                    Assert.Equal(new[] { 1.0, 2.0, 3.0 }, plots[2].GetXData());
                    // x scales exactly, y loosely to round numbers around the band
                    Assert.Equal(new[] { 1.0, 3.0, 8.0, 22.0 }, new[] { plot.XScaleMin, plot.XScaleMax, plot.YScaleMin, plot.YScaleMax });
                    // the cursors sit on the trace's first and last point
                    Assert.Equal(new[] { 2, 0, 2, 2 }, new[] { plot.Cursor1TraceIndex, plot.Cursor1Index, plot.Cursor2TraceIndex, plot.Cursor2Index });
                }
            });
        }

        [Fact]
        public void CovarianceViewerShowsACovarianceAsCorrelation()
        {
            Gui.Run(() =>
            {
                var viewer = new GuiCovarianceViewer();
                using (Gui.Show(viewer))
                {
                    viewer.Mode = VnaDataCovarianceMode.Correlation;
                    // The correlation is the covariance divided by the square root of the product
                    // of the two variances. For a and b that is 3 / sqrt(4 * 9) = 0.5, and for b
                    // and c it is -2.4 / sqrt(9 * 16) = -0.2.
                    viewer.ShowCovariance(new[] { "a", "b", "c" }, new double[,] { { 4, 3, 0 }, { 3, 9, -2.4 }, { 0, -2.4, 16 } });
                    double[,] shown = Field<NumericTable>(viewer, "numericTable1").Data;
                    // Cast flattens the matrix row by row. Rounding to 12 digits absorbs
                    // floating-point error from the square roots.
                    Assert.Equal(new[] { 1, 0.5, 0, 0.5, 1, -0.2, 0, -0.2, 1 }, shown.Cast<double>().Select(x => System.Math.Round(x, 12)));
                    // Switching Mode after the data are in redraws from the kept matrix, so [1, 1]
                    // shows the raw variance 9.
                    viewer.Mode = VnaDataCovarianceMode.Covariance;
                    Assert.Equal(9.0, Field<NumericTable>(viewer, "numericTable1").Data[1, 1]);
                }
            });
        }

        [Fact]
        public void VnaPointShowsTheBudgetAtTheChosenPoint()
        {
            Gui.Run(() =>
            {
                var point = new GuiVnaPoint<UncNumber>();
                using (Gui.Show(point))
                {
                    point.Data = OnePort();
                    // OnePort has one parameter, so index 0 is S1,1. The budget control is read
                    // only after a parameter and frequency are picked.
                    Field<ToolStripComboBox>(point, "cParameter").SelectedIndex = 0;
                    var budget = Field<GuiUncBudget>(point, "guiUncBudget1");
                    Field<ToolStripComboBox>(point, "cFreq").SelectedIndex = 0;
                    // |S11| = 0.5: the sensitivities are 0.3 / 0.5 and 0.4 / 0.5
                    Assert.Equal(new[] { new[] { "re1", "0.6" }, new[] { "im1", "0.8" } },
                        GuiUncBudgetTests.Rows(budget).Select(r => new[] { r[0], r[4] }));
                    // Index 1 is 2 GHz. There the imaginary part has no input, so re2 is the only
                    // row.
                    Field<ToolStripComboBox>(point, "cFreq").SelectedIndex = 1;
                    Assert.Equal(new[] { "re2" }, GuiUncBudgetTests.Rows(budget).Select(r => r[0]));
                }
            });
        }

        /// <summary>The viewer's one plot of S1,1 of <see cref="OnePort"/> in the given format.</summary>
        private static GuiXYPlotAdvanced<UncNumber> ViewerPlot(GuiVnaData<UncNumber> viewer, VnaDataFormat format)
        {
            // A 1 by 1 S-parameter matrix gives the graph one plot. If the table held any other
            // number of plots, Single would throw.
            viewer.Graph.ParameterMatrix = VnaParameter.SParameterMatrix(1);
            viewer.Data = new[] { OnePort() };
            viewer.Graph.Format = format;
            return Field<TableLayoutPanel>(viewer.Graph, "table").Controls.Cast<GuiXYPlotAdvanced<UncNumber>>().Single();
        }

        [Fact]
        public void RealAndImagAreShownInTheViewerAndThePointBudgetAndThePassivityCheckIsReal()
        {
            Gui.Run(() =>
            {
                var viewer = new GuiVnaData<UncNumber>();
                var point = new GuiVnaPoint<UncNumber>();
                using (Gui.Show(viewer))
                using (Gui.Show(point))
                {
                    // In Imag format the first trace holds the imaginary parts at 1 and 2 GHz,
                    // which are 0.4 and 0.
                    var plot = ViewerPlot(viewer, VnaDataFormat.Imag);
                    Assert.Equal("Imag S1,1 ", plot.YLabel);
                    Assert.Equal(new[] { 0.4, 0.0 }, Field<UncNumber[][]>(plot, "_yNormalized")[0].Select(v => v.Value));

                    point.Data = OnePort();
                    Field<ToolStripComboBox>(point, "cParameter").SelectedIndex = 0;
                    Field<ToolStripComboBox>(point, "cFreq").SelectedIndex = 0;
                    // The real part at 1 GHz depends only on re1, so the budget has that single
                    // row.
                    point.Format = VnaDataFormat.Real;
                    var budget = Field<GuiUncBudget>(point, "guiUncBudget1");
                    Assert.Equal(new[] { "re1" }, GuiUncBudgetTests.Rows(budget).Select(r => r[0]));
                    // the eigenvalue 1 - |S11|^2: sensitivities -2 Re and -2 Im
                    point.Conv = VnaDataConv.PassivityCheck;
                    // Worked through, -2 * 0.3 = -0.6 and -2 * 0.4 = -0.8.
                    Assert.Equal(new[] { new[] { "re1", "-0.6" }, new[] { "im1", "-0.8" } },
                        GuiUncBudgetTests.Rows(budget).Select(r => new[] { r[0], r[4] }));
                }
            });
        }

        [Fact]
        public void CartesianPlotsImagOverRealWithEllipses()
        {
            Gui.Run(() =>
            {
                var viewer = new GuiVnaData<UncNumber>();
                using (Gui.Show(viewer))
                {
                    // The Standard uncertainty format is what adds the band plots that the last
                    // assertion finds by their tag.
                    viewer.Graph.UncFormat = VnaDataUncFormat.Standard;
                    var plot = ViewerPlot(viewer, VnaDataFormat.Cartesian);
                    Assert.Equal(new[] { "Real S1,1 ", "Imag S1,1 " }, new[] { plot.XLabel, plot.YLabel });
                    // The Cartesian trace is the one plot tagged with a string array, one label
                    // per frequency point. Its x data are the real parts, 0.3 and 0.6.
                    var trace = plot.PlotControl.Plots.Single(p => p.Tag is string[]);
                    Assert.Equal(new[] { 0.3, 0.6 }, trace.GetXData());
                    Assert.Equal(new[] { "Trace 1; 1.000 GHz", "Trace 1; 2.000 GHz" }, (string[])trace.Tag);
                    Assert.Contains(plot.PlotControl.Plots, p => "Trace 1 + Unc".Equals(p.Tag));
                }
            });
        }

        [Fact]
        public void VisualizerVnaDataShowsGuiVnaDataWithAPlotPerSParameter()
        {
            Gui.Run(() =>
            {
                // Builds a two-port set at three frequencies. S1,1 rises as 0, 0.1 and 0.2, S2,1
                // equals S1,2, and S2,2 is constant.
                var s = new SParamData<UncNumber>(new[] { 1e9, 2e9, 3e9 }, 2, 50.0);
                for (int f = 0; f < 3; f++)
                {
                    s[f, 0, 0] = new Complex<UncNumber>(new UncNumber(0.1 * f, 0.01), new UncNumber(0.0));
                    s[f, 1, 0] = s[f, 0, 1] = new Complex<UncNumber>(new UncNumber(0.9, 0.01), new UncNumber(0.1));
                    s[f, 1, 1] = new Complex<UncNumber>(new UncNumber(0.2, 0.01), new UncNumber(0.0));
                }
                VnaData<UncNumber> data = Sellania.Vna.Data.Convert.SParamData2VnaData(s);
                string title = null;
                Control shown = null;
                int[] points = null;
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    // Takes the first open form, so the visualizer's window must be the only one
                    // open when the tick finds it.
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault();
                    if (form != null && form.Visible)
                    {
                        timer.Stop();
                        title = form.Text;
                        // The window's first control must be the data viewer, or the cast on the
                        // next line throws.
                        shown = form.Controls[0];
                        var table = Field<TableLayoutPanel>(((GuiVnaData<UncNumber>)shown).Graph, "table");
                        // Each plot in the viewer's table should carry one trace of three points.
                        // The four entries expected below are S1,1, S1,2, S2,1 and S2,2.
                        points = table.Controls.Cast<GuiXYPlotAdvanced<UncNumber>>().Select(p => p.PlotControl.Plots.Single().GetXData().Length).ToArray();
                        form.Close();
                    }
                };
                timer.Start();
                // The assertions after this call read values set by the tick handler, so they hold
                // only once the window has been seen and closed.
                VisualizerVnaData.TestShowVisualizer(data);
                Assert.Equal("VNA Data Debugger Visualizier", title);
                Assert.IsType<GuiVnaData<UncNumber>>(shown);
                Assert.Equal(new[] { 3, 3, 3, 3 }, points);
            });
        }

        [Fact]
        public void MaterialParamDialogShowsTheExtractedParametersInTableAndGraph()
        {
            Gui.Run(() =>
            {
                // er = 4, 3.5 and 3 - 0.1i, ur = 1, 30 mm long, at 1, 1.5 and 2 GHz
                var m = new MaterialParamData<Number>(new[] { 1e9, 1.5e9, 2e9 });
                for (int i = 0; i < 3; i++)
                {
                    // Over i = 0, 1 and 2 the real part steps down by 0.5, from 4 through 3.5 to
                    // 3.
                    m.RelativePermittivity[i] = new Complex<Number>(4.0 - 0.5 * i, -0.1);
                    m.RelativePermeability[i] = 1.0;
                }
                // The dialog works on uncertain numbers, so the synthetic S-parameters are
                // converted to UncNumber.
                SParamData<UncNumber> s = MaterialParamTools.MaterialParamDataToSParamData(m, 0.0, 0.03, 0.0, 0.0, 1.0).ConvertTo<UncNumber>();
                using (var d = new GuiMaterialParamDataDialog { Algorithm = new[] { false, false, false, true } })
                {
                    d.Data = new[] { s };
                    // Show is not modal, so the test can go on to inspect the dialog while it is
                    // open.
                    d.Show();
                    var table = Field<GuiMaterialParamDataTable<UncNumber>>(d, "table");
                    double[,] shown = Field<NumericTable>(table, "numericTable1").Data;
                    // frequency in MHz, then Re and Im of er and ur
                    Assert.Equal(new[] { 1500, 3.5, -0.1, 1, 0 }, Enumerable.Range(0, 5).Select(c => System.Math.Round(shown[1, c], 9)));
                    table.UncFormat = VnaDataUncFormat.U95;
                    var grid = Field<NumericTable>(table, "numericTable1");
                    // With U95 uncertainties the table grows from five columns to nine.
                    Assert.Equal(9, grid.Data.GetLength(1));

                    // Sorted by frequency downwards, a double-click on the top row shows the budget
                    // of Re(er) at 2 GHz.
                    grid.Sort(grid.Columns[0], System.ComponentModel.ListSortDirection.Descending);
                    Form budget = null;
                    UncNumber budgetValue = default(UncNumber);
                    Timer timer = new Timer { Interval = 50 };
                    timer.Tick += delegate
                    {
                        // The budget window is recognized only by its title, which starts with the
                        // point's frequency.
                        budget = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text.StartsWith("Frequency"));
                        if (budget != null)
                        {
                            timer.Stop();
                            budgetValue = budget.Controls.OfType<GuiUncBudget>().Single().Value;
                            budget.Close();
                        }
                    };
                    timer.Start();
                    // The private double-click handler is invoked directly with column 1, Re(er),
                    // and row 0. After the descending sort, row 0 is 2 GHz.
                    table.GetType().GetMethod("numericTable1_CellDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(table, new object[] { grid, new DataGridViewCellEventArgs(1, 0) });
                    Assert.StartsWith("Frequency: 2000.000 MHz", budget.Text);
                    // At 2 GHz the model's er is 3 - 0.1i, so the budget's value is 3 to 9 digits.
                    Assert.Equal(3.0, budgetValue.Value, 9);
                    var graph = Field<GuiMaterialParamDataGraph<UncNumber>>(d, "graph");
                    var plots = Field<GuiXYPlotAdvanced<UncNumber>[]>(graph, "plots");
                    // Each of the graph's four plots holds one trace over the three frequencies.
                    Assert.Equal(new[] { 3, 3, 3, 3 }, plots.Select(p => p.PlotControl.Plots.Single().GetXData().Length));
                }
            });
        }

        [Fact]
        public void VnaCovarianceShowsAParameterOverFrequencyOrAllParametersAtAPoint()
        {
            Gui.Run(() =>
            {
                var cov = new GuiVnaCovariance<UncNumber>();
                using (Gui.Show(cov))
                {
                    cov.Data = OnePort();
                    // Format is set before the parameter and frequency are picked. The table shown
                    // below is the one built once those selections are made.
                    cov.Format = VnaDataCovarianceFormat.Imag;
                    var viewer = Field<GuiCovarianceViewer>(cov, "guiCovarianceViewer1");
                    viewer.Mode = VnaDataCovarianceMode.Covariance;
                    Field<ToolStripComboBox>(cov, "cParameter").SelectedIndex = 0;
                    Field<ToolStripComboBox>(cov, "cFreq").SelectedIndex = 0;
                    // All: Im S11 at 1 and 2 GHz, u = 0.02 and 0 (independent)
                    double[,] shown = Field<NumericTable>(viewer, "numericTable1").Data;
                    // The variance of im1 is 0.02^2 = 4e-4. The 2 GHz imaginary part has no
                    // uncertainty, so its variance and both covariances are zero.
                    Assert.Equal(new[] { 4e-4, 0, 0, 0 }, shown.Cast<double>().Select(x => System.Math.Round(x, 12)));
                    // one point: every parameter there, here S11 at 1 GHz
                    Field<ToolStripComboBox>(cov, "cFreq").SelectedIndex = 1;
                    cov.Format = VnaDataCovarianceFormat.Real;
                    // At one frequency the table covers every parameter there. That is only S1,1,
                    // so Real format gives the 1 by 1 variance of re1, 0.01^2 = 1e-4.
                    Assert.Equal(new[] { 1e-4 }, Field<NumericTable>(viewer, "numericTable1").Data.Cast<double>().Select(x => System.Math.Round(x, 12)));
                }
            });
        }

        [Fact]
        public void CustomSetUpSetsTheParameterMatrixAfterOk()
        {
            Gui.Run(() =>
            {
                var setUp = new GuiSplitButtonVnaParameterSetUp { ParameterMatrix = VnaParameter.SParameterMatrix(1) };
                int changes = 0;
                // Counts change notifications, so the test can check that OK raises exactly one.
                setUp.ParameterMatrixChanged += delegate { changes++; };
                Timer timer = new Timer { Interval = 50 };
                timer.Tick += delegate
                {
                    var dialog = Application.OpenForms.OfType<GuiVnaGraphCustomSetUp>().FirstOrDefault();
                    if (dialog != null && dialog.Visible)
                    {
                        timer.Stop();
                        // two columns: the new entry is S1,2
                        Field<MyNumericEdit>(dialog, "nColumns").Value = 2;
                        Field<Button>(dialog, "bOK").PerformClick();
                    }
                };
                timer.Start();
                // Clicking the private Custom menu item opens the set-up dialog, which the timer
                // then fills and confirms. The assertions below read what that OK produced.
                Field<ToolStripMenuItem>(setUp, "mCustom").PerformClick();
                Assert.Equal(1, changes);
                Assert.Equal(new[] { "S1,1", "S1,2" }, setUp.ParameterMatrix.Cast<VnaParameter>().Select(p => p.Name));
            });
        }
    }
}
