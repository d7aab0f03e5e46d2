namespace Sellania.Vna.Data.Gui
{
    using Sellania.GuiControls;
    using System;
    using System.Collections.Generic;

    public partial class GuiMaterialParamDataTable<T>
    {
        /// <summary>
        /// Fills the table: the frequency in the selected unit, then the real and imaginary parts
        /// of the relative permittivity and permeability, each followed by its uncertainty when
        /// an uncertainty mode is selected. Without complete data only the header is shown.
        /// </summary>
        private void UpdateTable()
        {
            bool unc = UncFormat == VnaDataUncFormat.Standard || UncFormat == VnaDataUncFormat.U95;
            int freqFormat = Math.Max(0, (int)FreqFormat);
            string[] names = GuiMaterialParamDataGraph<T>.PartNames;

            header_text = new List<string> { "Frequency\n(" + (VnaDataFreqFormat)freqFormat + ")" };
            round_modes = new List<RoundMode> { RoundMode.Round };
            for (int i = 0; i < names.Length; i++)
            {
                header_text.Add(names[i] + "\nValue");
                round_modes.Add(RoundMode.Round);
                if (unc)
                {
                    // uncertainties are rounded up
                    header_text.Add(names[i] + "\n" + (UncFormat == VnaDataUncFormat.U95 ? "U95 (k=2)" : "Std. Unc. (k=1)"));
                    round_modes.Add(RoundMode.Ceiling);
                }
            }

            int n = ExportEnabled ? data.Frequency.Length : 0;
            formatted_data = new T[n][];
            double[,] table = new double[n, header_text.Count];
            double scale = Math.Pow(1000.0, freqFormat);
            for (int f = 0; f < n; f++)
            {
                formatted_data[f] = new T[] { data.RelativePermittivity[f].Real(), data.RelativePermittivity[f].Imag(),
                    data.RelativePermeability[f].Real(), data.RelativePermeability[f].Imag() };
                int c = 0;
                table[f, c++] = data.Frequency[f] / scale;
                foreach (T d in formatted_data[f])
                {
                    table[f, c++] = d.Value;
                    if (unc)
                    {
                        table[f, c++] = GetUncertainty(d);
                    }
                }
            }
            numericTable1.Header = header_text.ToArray();
            numericTable1.RoundModes = round_modes.ToArray();
            numericTable1.Data = table;
        }
    }
}
