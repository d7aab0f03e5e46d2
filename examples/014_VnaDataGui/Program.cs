using System;
using System.Linq;
using System.Windows.Forms;
using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp;
using Sellania.Vna.Data;
using Sellania.Vna.Data.Gui;

// Shows a 2-port data set in the VNA data viewer (GuiVnaData): a matched line of 0.9 magnitude
// and 10 cm electrical length, with uncertain magnitudes, from 1 to 10 GHz; the graph shows U95
// bands. With "zr" it opens the reference impedance dialog for the data set's ports instead and
// prints what was chosen.
// Usage: mono VnaDataGuiExample.exe [zr]
class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        double[] freq = Enumerable.Range(0, 91).Select(i => 1e9 + i * 1e8).ToArray();
        var s = new SParamData<UncNumber>(freq, 2, 50.0);
        UncNumber reflection = new UncNumber(0.05, 0.01);
        UncNumber transmission = new UncNumber(0.9, 0.02);
        for (int f = 0; f < freq.Length; f++)
        {
            double phase = -2 * System.Math.PI * freq[f] * 0.1 / Const.c0;
            var t = new Complex<UncNumber>(transmission * System.Math.Cos(phase), transmission * System.Math.Sin(phase));
            var r = new Complex<UncNumber>(reflection * System.Math.Cos(2 * phase), reflection * System.Math.Sin(2 * phase));
            s[f, 0, 0] = r;
            s[f, 1, 1] = r;
            s[f, 1, 0] = t;
            s[f, 0, 1] = t;
        }
        VnaData<UncNumber> data = Sellania.Vna.Data.Convert.SParamData2VnaData(s);

        if (args.Length > 0 && args[0] == "zr")
        {
            using (var dialog = new GuiVnaChangePortZrDialog { Ports = data.Ports })
            {
                dialog.PortZr = data.PortZr.Select(z => new Complex<Number>(z.real.Value, z.imag.Value)).ToArray();
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Console.WriteLine("Zr: " + string.Join(", ", dialog.PortZr.Select(z => z.real.Value + " + " + z.imag.Value + "i Ohm")));
                }
            }
            return;
        }
        using (Form form = new Form { Text = "2-port data", Width = 1024, Height = 768 })
        {
            var viewer = new GuiVnaData<UncNumber> { Dock = DockStyle.Fill };
            viewer.Graph.ParameterMatrix = VnaParameter.SParameterMatrix(2);
            viewer.Graph.UncFormat = VnaDataUncFormat.U95;
            viewer.Data = new[] { data };
            form.Controls.Add(viewer);
            Application.Run(form);
        }
    }
}
