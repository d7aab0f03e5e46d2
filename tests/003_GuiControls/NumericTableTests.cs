/*
 * Exercises NumericTable's header, per-column rounding, NaN display, format validation and text
 * export, plus AdvFormatter's engineering and SI-prefix formats. Table work runs on the UI thread
 * of Gui.Run. The saved file is read back only after that thread has finished.
 */
using System.IO;
using Sellania.GuiControls;
using Xunit;

namespace Sellania.Tests.GuiControls
{
    [Collection("GuiControls")]
    public class NumericTableTests
    {
        [Fact]
        public void ShowsDataUnderTheHeaderWithNaNEmptyAndSavesItAsText()
        {
            string file = Path.Combine(TestTools.NewTempDir(), "table.txt");
            Gui.Run(() =>
            {
                NumericTable table = new NumericTable();
                using (Gui.Show(table))
                {
                    table.Header = new[] { "f / GHz", "U" };
                    table.Data = new double[,] { { 1, 0.0231 }, { 2.5, double.NaN } };
                    table.NumericFormat = "f2";
                    // Rounding modes apply per column. Column 1 rounds up, so 0.0231 under f2
                    // shows as 0.03 rather than 0.02.
                    table.RoundModes = new[] { RoundMode.Round, RoundMode.Ceiling };

                    Assert.Equal("f / GHz", table.Columns[0].HeaderText);
                    Assert.Equal("U", table.Columns[1].HeaderText);
                    Assert.Equal("0.03", table.Rows[0].Cells[1].FormattedValue);
                    // NaN is shown as an empty cell, while Data still returns NaN unchanged.
                    Assert.Equal("", table.Rows[1].Cells[1].FormattedValue);
                    Assert.True(double.IsNaN(table.Data[1, 1]));

                    // An invalid format is refused and the last one kept.
                    table.NumericFormat = "x";
                    // An invalid format is rejected without throwing.
                    Assert.Equal("f2", table.NumericFormat);

                    table.SaveTextFile(file);
                }
            });
            // Expected file layout: the header line first, then tab-separated values in the
            // current format. Column 0 rounds normally, giving 1.00 and 2.50. NaN is written as
            // nothing after the tab.
            Assert.Equal(new[] { "f / GHz\tU", "1.00\t0.03", "2.50\t" }, File.ReadAllLines(file));
        }

        [Fact]
        public void EngineeringFormatsScaleByThousands()
        {
            Gui.Run(() =>
            {
                // ee3 keeps exponents at multiples of three, so 12345 becomes 12.345e+03.
                Assert.Equal("12.345e+03", AdvFormatter.Double2String(12345, "ee3"));
                // Floor rounds toward minus infinity: -1.2345678e+03 becomes -1.235, not -1.234.
                Assert.Equal("-1.235e+03", AdvFormatter.Double2String(-1234.5678, "ee3", RoundMode.Floor));
                // Rounding that carries to 1000 moves on to the next exponent.
                Assert.Equal("1.000e+00", AdvFormatter.Double2String(0.9999996, "ee3"));
                // Ceiling takes 999.9991 to 1000.000, which carries over to 1.000e+03.
                Assert.Equal("1.000e+03", AdvFormatter.Double2String(999.9991, "ee3", RoundMode.Ceiling));
                // ff3 picks an SI prefix: 2.45e9 Hz is 2.450 GHz.
                Assert.Equal("2.450 GHz", AdvFormatter.Double2String(2.45e9, "ff3", "Hz"));
                // Value and uncertainty share one prefix: 0.01 m is 10 mm and 1e-4 m is 0.1 mm,
                // each with three decimals.
                Assert.Equal("(10.000 ± 0.100) mm", AdvFormatter.ValueAndUnc2String(0.01, 1e-4, "m", 3));
            });
        }
    }
}
