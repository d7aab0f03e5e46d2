/*
 * Checks the frequency-to-time transform, time gating and the window functions against inputs
 * whose results follow from a formula. A pure delay must peak at its delay time. A gate around one
 * of two reflections must leave a nearly constant magnitude. Each window applied to all-ones data
 * must reproduce its textbook coefficients.
 */
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.Vna.Data.SignalProcessing;
using Xunit;

namespace Sellania.Tests.VnaData
{
    /// <summary>Frequency to time domain and the window functions.</summary>
    public class TimeDomainTests
    {
        [Theory]
        [InlineData(Mode.Band_Pass_Impulse, true)]
        [InlineData(Mode.Band_Pass_Impulse, false)]
        [InlineData(Mode.Low_Pass_Impulse, true)]
        public void ADelayPeaksAtTheDelay(Mode mode, bool withoutUnc)
        {
            // exp(-j 2 pi f tau) from 10 MHz to 1 GHz in 10 MHz steps, tau = 2 ns.
            double tau = 2e-9;
            // Builds 100 points, from 10 MHz to 1 GHz.
            double[] freq = Enumerable.Range(1, 100).Select(i => i * 1e7).ToArray();
            // exp of a purely imaginary argument gives a unit-magnitude phase ramp, whose
            // transform should be a pulse at tau.
            Complex<Number>[] data = freq.Select(f => new Complex<Number>(0.0, -2 * System.Math.PI * f * tau).Exp()).ToArray();
            double[] time;
            Number[] td = Transforms.ComputeTimeDomain(freq, data, mode, new HannWindow(), out time, withoutUnc);
            Assert.Equal(time.Length, td.Length);
            // Finds the index of the largest transformed value.
            int peak = System.Array.IndexOf(td, td.OrderByDescending(x => x.Value).First());
            double dt = time[1] - time[0];
            // Because the time axis is sampled, the peak may lie up to half a step from 2 ns.
            Assert.InRange(time[peak], tau - dt / 2, tau + dt / 2);
        }

        [Fact]
        public void GatingKeepsTheReflectionInsideTheGate()
        {
            // Two reflections, 0.5 at 2 ns and 0.2 at 6 ns; a 2 ns gate around 2 ns keeps the first.
            double[] freq = Enumerable.Range(1, 200).Select(i => i * 1e7).ToArray();
            var v = new Sellania.Vna.Data.VnaData<Number>();
            v.Frequency = freq;
            v.Ports = new Sellania.Vna.Data.VnaPortDescription[] { 1 };
            v.PortZr = new Complex<Number>[] { 50.0 };
            v.ParameterData = new[] { new Sellania.Vna.Data.VnaParameterData<Number>(Sellania.Vna.Data.VnaParameter.SParameter(1, 1),
                freq.Select(f => 0.5 * new Complex<Number>(0.0, -2 * System.Math.PI * f * 2e-9).Exp() + 0.2 * new Complex<Number>(0.0, -2 * System.Math.PI * f * 6e-9).Exp()).ToArray()) };
            // The gate spans 1 to 3 ns around its 2 ns centre, so the 6 ns reflection falls
            // outside it.
            var settings = new TimeGatingSettings { TimeDomainMode = Mode.Band_Pass_Impulse, CenterTime = 2e-9, TimeSpan = 2e-9, DeltaTime = 0.5e-9, GateType = GateType.Band_Pass };
            // The checked indices 40 to 159 skip the band edges, where the gate's ripple is
            // larger.
            var g = Sellania.Vna.Data.VnaDataTools.TimeGating(v, settings, System.Guid.NewGuid(), true);
            // Ungated, |S11| swings between 0.3 and 0.7; gated, only the ripple of the gate edges stays.
            for (int i = 40; i < 160; i++)
                Assert.InRange(g.ParameterData[0].Data[i].Abs().Value, 0.46, 0.54);
        }

        private static void Near(double[] expected, double[] actual)
        {
            // Checks the length first, then each element to 12 decimal places.
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++)
                Assert.Equal(expected[i], actual[i], 12);
        }

        private static double[] Ones(int n)
        {
            return Enumerable.Repeat(1.0, n).ToArray();
        }

        [Fact]
        public void EachWindowFollowsItsFormula()
        {
            // With five points k runs from 0 to 4, and N - 1 = 4. Hann is 0.5 - 0.5 cos(2 pi k /
            // 4), which is 0.5 at k = 1.
            Near(new double[] { 0, 0.5, 1, 0.5, 0 }, new TriangleWindow().Apply(Ones(5)));
            Near(new double[] { 0, 0.5, 1, 0.5, 0 }, new HannWindow().Apply(Ones(5)));
            // Hamming is 0.54 - 0.46 cos, which is 0.08 at the ends.
            Near(new double[] { 0.08, 0.54, 1, 0.54, 0.08 }, new HammingWindow().Apply(Ones(5)));
            // Blackman at k = 1 is 0.42 - 0.5 * 0 + 0.08 * (-1) = 0.34.
            Near(new double[] { 0, 0.34, 1, 0.34, 0 }, new BlackmanWindow().Apply(Ones(5)));
            // Four terms: the sign of the last one alternates too.
            var bh = new BlackmanHarrisWindow();
            // The expectation is built from the window's own coefficients over seven points: the
            // m-th term is multiplied by cos(2 pi m k / 6), and odd terms are negated.
            Near(Enumerable.Range(0, 7).Select(k => bh.Coefficients.Select((a, m) => (m % 2 == 0 ? a : -a) * System.Math.Cos(2 * System.Math.PI * m * k / 6)).Sum()).ToArray(), bh.Apply(Ones(7)));
            // Kaiser, beta = 6: I0(6 sqrt(1 - x^2)) / I0(6) at x = -1, -0.5, 0, 0.5, 1.
            Near(new double[] { 0.01487333710476321, 0.4829556064106269, 1, 0.4829556064106269, 0.01487333710476321 }, new NormalKaiserWindow().Apply(Ones(5)));
            Near(Ones(5), new MinimumKaiserWindow().Apply(Ones(5)));

            // Complex data are scaled in both parts; one value takes the window's middle.
            Complex<Number>[] c = new HannWindow().Apply(new[] { new Complex<Number>(2.0, 4.0), new Complex<Number>(2.0, 4.0), new Complex<Number>(2.0, 4.0) });
            Assert.Equal(0.0, c[0].imag.Value, 12);
            // Three points give Hann weights 0, 1 and 0, so the middle value keeps both its parts.
            Assert.Equal(2.0, c[1].real.Value, 12);
            Assert.Equal(4.0, c[1].imag.Value, 12);
            Near(new[] { 3.0 }, new TriangleWindow().Apply(new[] { 3.0 }));
        }
    }
}
