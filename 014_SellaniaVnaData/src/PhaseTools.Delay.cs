using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    public static partial class PhaseTools
    {
        #region Phase unwrapping with cut-off and group delay
        /// <summary>
        /// Unwraps the phase, then shifts it by the multiple of 2*PI that brings the straight line
        /// fitted to phase over cut-off corrected frequency closest to 0 at 0 Hz; the remaining
        /// intercept is returned as overshoot. With auto_fc the cut-off frequency (below the first
        /// frequency) for which the phase is most nearly a straight line is searched and returned
        /// as new_fc.
        /// </summary>
        /// <param name="freq">Frequency array of complex number</param>
        /// <param name="phase">Phase array of complex number</param>
        /// <param name="fc">Cut-off frequency of waveguide</param>
        /// <param name="auto_fc">detect cut-off frequency</param>
        /// <param name="new_fc">cut-off frequency used</param>
        /// <param name="overshoot">phase of the fitted line at 0 Hz after the shift</param>
        /// <returns>result phase array</returns>
        public static T[] Unwrap<T>(double[] freq, T[] phase, double fc, bool auto_fc, out double new_fc, out double overshoot) where T : IRealNumber<T>, new()
        {
            T[] p = NumLib.UnwrapPhase(phase);
            int n = p.Length;
            double[] pv = new double[n];
            for (int i = 0; i < n; i++)
                pv[i] = p[i].Value;

            new_fc = fc;
            double rss;
            double offset = Intercept(CutoffCorrectedFrequency(freq, fc), pv, out rss);
            if (auto_fc && n > 2)
            {
                // The phase of a filled waveguide is linear in the cut-off corrected frequency of
                // its effective cut-off, which is searched below the first frequency.
                for (int k = 0; k < 200; k++)
                {
                    double fck = freq[0] * k / 200.0;
                    double rssk;
                    double o = Intercept(CutoffCorrectedFrequency(freq, fck), pv, out rssk);
                    if (rssk < rss)
                    {
                        rss = rssk;
                        new_fc = fck;
                        offset = o;
                    }
                }
            }

            double shift = 2 * System.Math.PI * System.Math.Round(offset / (2 * System.Math.PI));
            overshoot = offset - shift;
            T tshift = Convert.ToReal<T>(shift);
            for (int i = 0; i < n; i++)
                p[i] = p[i].Subtract(tshift);
            return p;
        }

        /// <summary>
        /// Group delay -dphi/domega per frequency point: central differences inside, one-sided
        /// differences at both ends.
        /// </summary>
        /// <param name="freq">Frequency array</param>
        /// <param name="phase">Phase array in rad</param>
        /// <param name="unwrap">unwrap the phase first</param>
        /// <returns>group delay in s</returns>
        public static T[] GroupDelay<T>(double[] freq, T[] phase, bool unwrap) where T : IRealNumber<T>, new()
        {
            T[] p = unwrap ? NumLib.UnwrapPhase(phase) : phase;
            int n = p.Length;
            T[] gd = new T[n];
            for (int i = 0; i < n; i++)
            {
                int i0 = i > 0 ? i - 1 : 0;
                int i1 = i < n - 1 ? i + 1 : n - 1;
                gd[i] = p[i0].Subtract(p[i1]).Divide(Convert.ToReal<T>(2 * System.Math.PI * (freq[i1] - freq[i0])));
            }
            return gd;
        }

        /// <summary>
        /// Value at x = 0 of the least-squares line through (x, y), and the sum of the squared
        /// residuals; y[0] for one point.
        /// </summary>
        private static double Intercept(double[] x, double[] y, out double rss)
        {
            int n = y.Length;
            rss = 0;
            if (n < 2)
                return n == 1 ? y[0] : 0;
            double sx = 0, sy = 0, sxx = 0, sxy = 0;
            for (int i = 0; i < n; i++)
            {
                sx += x[i];
                sy += y[i];
                sxx += x[i] * x[i];
                sxy += x[i] * y[i];
            }
            double slope = (n * sxy - sx * sy) / (n * sxx - sx * sx);
            double intercept = (sy - slope * sx) / n;
            for (int i = 0; i < n; i++)
            {
                double r = y[i] - intercept - slope * x[i];
                rss += r * r;
            }
            return intercept;
        }
        #endregion
    }
}
