using Sellania.UncLib.Core;
using Sellania.Vna.Data;
using Xunit;

namespace Sellania.Tests.VnaData
{
    /// <summary>S to Z and Y, renormalisation and wave parameters.</summary>
    public class ConversionTests
    {
        private static readonly double[] Freq = { 1e9 };

        private static void Near(Complex<Number> expected, Complex<Number> actual, int digits = 9)
        {
            Assert.Equal(expected.real.Value, actual.real.Value, digits);
            Assert.Equal(expected.imag.Value, actual.imag.Value, digits);
        }

        private static void Near(SParamData<Number> expected, SParamData<Number> actual)
        {
            for (int i = 0; i < expected.NPorts; i++)
                for (int j = 0; j < expected.NPorts; j++)
                    Near(expected[0, i, j], actual[0, i, j]);
        }

        /// <summary>S = (Z - Z0)(Z + Z0)^-1 of a 2x2 Z matrix for a real Z0.</summary>
        private static SParamData<Number> FromZ(Complex<Number>[][] z, double z0)
        {
            var num = new Complex<Number>[2][];
            var den = new Complex<Number>[2][];
            for (int i = 0; i < 2; i++)
            {
                num[i] = new Complex<Number>[2];
                den[i] = new Complex<Number>[2];
                for (int j = 0; j < 2; j++)
                {
                    num[i][j] = z[i][j] - (i == j ? z0 : 0.0);
                    den[i][j] = z[i][j] + (i == j ? z0 : 0.0);
                }
            }
            var s = new SParamData<Number>(Freq, 2, z0);
            s[0] = LinAlg.Dot(num, LinAlg.Inv(den));
            return s;
        }

        /// <summary>T network: 25 Ohm series, 100 Ohm shunt, 25 Ohm series.</summary>
        private static readonly Complex<Number>[][] TNetwork = {
            new Complex<Number>[] { 125.0, 100.0 },
            new Complex<Number>[] { 100.0, 125.0 } };

        [Fact]
        public void SToZAndYAgainstHandComputedCases()
        {
            // 1-port: S = 0.2 + 0.1i at 50 Ohm gives Z = 50 (1.2 + 0.1i)/(0.8 - 0.1i) = 73.0769 + 15.3846i.
            var s1 = new SParamData<Number>(Freq, 1, 50.0);
            s1[0, 0, 0] = new Complex<Number>(0.2, 0.1);
            Near(new Complex<Number>(950.0 / 13, 200.0 / 13), new ZParamData<Number>(s1)[0, 0, 0]);
            Near(1.0 / new Complex<Number>(950.0 / 13, 200.0 / 13), new YParamData<Number>(s1)[0, 0, 0]);

            // 2-port: the T network back from its S-parameters; Y = Z^-1 = [125 -100; -100 125] / 5625.
            var s2 = FromZ(TNetwork, 50);
            var z = new ZParamData<Number>(s2);
            var y = new YParamData<Number>(s2);
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 2; j++)
                {
                    Near(TNetwork[i][j], z[0, i, j]);
                    Near((i == j ? 125.0 : -100.0) / 5625, y[0, i, j]);
                }

            // A series 50 Ohm resistor has no Z matrix, but Y = [1 -1; -1 1] / 50:
            // S11 = S22 = 1/3, S21 = S12 = 2/3 at 50 Ohm.
            var r = new SParamData<Number>(Freq, 2, 50.0);
            r[0, 0, 0] = r[0, 1, 1] = 1.0 / 3;
            r[0, 1, 0] = r[0, 0, 1] = 2.0 / 3;
            var yr = new YParamData<Number>(r);
            Near(0.02, yr[0, 0, 0]);
            Near(-0.02, yr[0, 1, 0]);
        }

        [Fact]
        public void ReciprocityAndPassivityChecks()
        {
            // The T network: S11 = S22 = a = 5/33, S21 = S12 = b = 16/33; I - S^H S has the
            // eigenvalues 1 - (a + b)^2 and 1 - (a - b)^2.
            var s = FromZ(TNetwork, 50);
            var r = SParamTools.ReciprocityCheck(s);
            Near(1.0, r[0, 1, 0]);
            Near(1.0, r[0, 0, 1]);
            double a = 5.0 / 33, b = 16.0 / 33;
            var p = SParamTools.PassivityCheck(s);
            Near(1 - (a + b) * (a + b), p[0, 0, 0]);
            Near(1 - (a - b) * (a - b), p[0, 1, 1]);
            Near(0.0, p[0, 1, 0]);

            // An amplifier (S21 = 2) is neither reciprocal nor passive.
            s[0, 1, 0] = 2.0;
            Near(2.0 / b, SParamTools.ReciprocityCheck(s)[0, 1, 0]);
            Assert.True(SParamTools.PassivityCheck(s)[0, 0, 0].real.Value < 0);
        }

        [Fact]
        public void RenormalisationOfSAndWaveParameters()
        {
            var s50 = FromZ(TNetwork, 50);
            var s75 = FromZ(TNetwork, 75);
            Complex<Number>[] zr75 = { 75.0, 75.0 };
            Near(s75, SParamTools.ChangeZr(s50, zr75));

            // Waves measured with A = I and B = S at 50 Ohm, renormalised to 75 Ohm.
            var w = new WaveParamData<Number>(Freq, s50.Ports, s50.PortZr);
            w.A[0] = new Complex<Number>[][] { new Complex<Number>[] { 1.0, 0.0 }, new Complex<Number>[] { 0.0, 1.0 } };
            w.B[0] = s50[0];
            Near(s75, WaveParamTools.ChangeZr(w, zr75).ConvertToSParamData());
        }

        [Fact]
        public void WaveParametersFromReceiverReadings()
        {
            // Receivers of a 2-port driven from each port: a waves with some leakage, b = S a.
            var s = FromZ(TNetwork, 50);
            Complex<Number>[][] a = { new Complex<Number>[] { new Complex<Number>(1.0, 0.2), 0.05 }, new Complex<Number>[] { 0.03, new Complex<Number>(0.8, -0.1) } };
            Complex<Number>[][] b = LinAlg.Dot(s[0], a);
            var v = new VnaData<Number>();
            v.Frequency = Freq;
            v.Ports = s.Ports;
            v.PortZr = s.PortZr;
            v.ParameterData = new VnaParameterData<Number>[8];
            int k = 0;
            for (int j = 0; j < 2; j++)
                for (int i = 0; i < 2; i++)
                {
                    v.ParameterData[k++] = new VnaParameterData<Number>(VnaParameter.Receiver(VnaReceiverType.a, i + 1, j + 1), new[] { a[i][j] });
                    v.ParameterData[k++] = new VnaParameterData<Number>(VnaParameter.Receiver(VnaReceiverType.b, i + 1, j + 1), new[] { b[i][j] });
                }
            Assert.True(WaveParamTools.ContainsValidWaveParameterData(v));
            var w = new WaveParamData<Number>(v, false);
            Near(s, w.ConvertToSParamData());
            Near(s, Sellania.Vna.Data.Convert.VnaData2SParamData(w.ConvertToVnaData(true)));

            // The receiver names a and b come back unchanged from a covariance text file.
            string path = System.IO.Path.Combine(TestTools.NewTempDir(), "w.vdatcv");
            Sellania.Vna.Data.FileIO.VnaDataCovarText.Save(new System.IO.FileStream(path, System.IO.FileMode.Create), v);
            Near(s, new WaveParamData<Number>(Sellania.Vna.Data.FileIO.Generic.LoadVnaData<Number>(path), false).ConvertToSParamData());

            // Absorbed power at the driven port: |a|^2 - |b|^2 for real Zr.
            VnaPortDescription[] src;
            Number[][] p = WaveParamTools.Power(w, out src);
            double expected = a[0][0].Abs().Value * a[0][0].Abs().Value - b[0][0].Abs().Value * b[0][0].Abs().Value;
            Assert.Equal(expected, p[0][0].Value, 12);
        }
    }
}
