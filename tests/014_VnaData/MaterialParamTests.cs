using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp;
using Sellania.Vna.Data;
using Sellania.Vna.Data.MaterialParameters;
using Xunit;

namespace Sellania.Tests.VnaData
{
    /// <summary>Material parameters of a synthetic sample from its forward model.</summary>
    public class MaterialParamTests
    {
        [Fact]
        public void DirectAndNicholsonRossWeirRecoverThePermittivity()
        {
            // er = 4 - 0.1i, ur = 1, 30 mm long (several wavelengths at 10 GHz), reference lines in vacuum.
            double[] freq = Enumerable.Range(2, 19).Select(i => i * 0.5e9).ToArray();
            var m = new MaterialParamData<Number>(freq);
            for (int i = 0; i < freq.Length; i++)
            {
                m.RelativePermittivity[i] = new Complex<Number>(4.0, -0.1);
                m.RelativePermeability[i] = 1.0;
            }
            Number length = 0.03;
            SParamData<Number> s = MaterialParamTools.MaterialParamDataToSParamData(m, 0.0, length, 0.0, 0.0, 1.0);

            foreach (var r in new[] { MaterialParamTools.Direct(s), MaterialParamTools.NicholsonRossWeir(s, length), MaterialParamTools.NewNonIterative(s, length) })
            {
                for (int i = 0; i < freq.Length; i++)
                {
                    Assert.Equal(4.0, r.RelativePermittivity[i].real.Value, 9);
                    Assert.Equal(-0.1, r.RelativePermittivity[i].imag.Value, 9);
                    Assert.Equal(1.0, r.RelativePermeability[i].real.Value, 9);
                }
            }

            // The NIST iterative fit (the optimizer runs on uncertain numbers: S-parameters with
            // 1e-4 uncertainty; its model has air of er = 1.000649 in the lines), started at er = 3.5.
            var su = MaterialParamTools.MaterialParamDataToSParamData(m, 0.0, length, 0.0).ConvertTo<UncNumber>();
            for (int i = 0; i < freq.Length; i++)
                for (int j = 0; j < 4; j++)
                    su[i, j / 2, j % 2] += new Complex<UncNumber>(new UncNumber(0, 1e-4), new UncNumber(0, 1e-4));
            var nist = MaterialParamTools.NIST_Iterative(su, new UncNumber(0.03), 0.0, 3.5, true);
            for (int i = 0; i < freq.Length; i++)
            {
                Assert.Equal(4.0, nist.RelativePermittivity[i].real.Value, 6);
                Assert.Equal(-0.1, nist.RelativePermittivity[i].imag.Value, 6);
            }

            // In a waveguide (cut-off 6.557 GHz, X band) with air of er = 1 in the lines.
            double fc = 6.557e9;
            double[] xband = Enumerable.Range(0, 22).Select(i => 8.2e9 + i * 0.2e9).ToArray();
            var mx = new MaterialParamData<Number>(xband);
            for (int i = 0; i < xband.Length; i++)
            {
                mx.RelativePermittivity[i] = new Complex<Number>(4.0, -0.1);
                mx.RelativePermeability[i] = 1.0;
            }
            SParamData<Number> sx = MaterialParamTools.MaterialParamDataToSParamData(mx, 0.0, length, 0.0, fc, 1.0);
            foreach (var r in new[] { MaterialParamTools.NicholsonRossWeir(sx, length, fc), MaterialParamTools.NewNonIterative(sx, length, fc) })
            {
                for (int i = 0; i < xband.Length; i++)
                {
                    Assert.Equal(4.0, r.RelativePermittivity[i].real.Value, 9);
                    Assert.Equal(-0.1, r.RelativePermittivity[i].imag.Value, 9);
                }
            }

            // Reference impedance other than 1 Ohm is refused.
            var s50 = new SParamData<Number>(freq, 2, 50.0);
            Assert.Throws<System.Exception>(() => MaterialParamTools.Direct(s50));
        }
    }
}
