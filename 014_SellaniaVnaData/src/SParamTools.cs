using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    /// <summary>
    /// Tools on S-parameter data. Waves are pseudo-waves in the port's reference impedance Zr:
    /// a = (V + Zr I) / (2 sqrt(Zr)), b = (V - Zr I) / (2 sqrt(Zr)), so V = sqrt(Zr) (a + b) and
    /// I = (a - b) / sqrt(Zr); for real Zr these are the usual power waves.
    /// </summary>
    public static class SParamTools
    {
        /// <summary>
        /// Renormalises S-parameters to new port reference impedances. With P = (Zr + Zr') / (2
        /// sqrt(Zr Zr')) and Q = (Zr - Zr') / (2 sqrt(Zr Zr')) per port, the waves transform as
        /// a' = P a + Q b and b' = Q a + P b, so S' = (Q + P S)(P + Q S)^-1.
        /// </summary>
        public static SParamData<T> ChangeZr<T>(SParamData<T> s, Complex<T>[] portZr)
            where T : IRealNumber<T>, new()
        {
            int n = s.NPorts;
            Complex<T>[] p = new Complex<T>[n];
            Complex<T>[] q = new Complex<T>[n];
            for (int i = 0; i < n; i++)
            {
                Complex<T> d = 2 * (s.PortZr[i] * portZr[i]).Sqrt();
                p[i] = (s.PortZr[i] + portZr[i]) / d;
                q[i] = (s.PortZr[i] - portZr[i]) / d;
            }

            SParamData<T> r = new SParamData<T>(s.Frequency, s.Ports, portZr);
            for (int f = 0; f < s.NFreq; f++)
            {
                Complex<T>[][] num = new Complex<T>[n][];
                Complex<T>[][] den = new Complex<T>[n][];
                for (int i = 0; i < n; i++)
                {
                    num[i] = new Complex<T>[n];
                    den[i] = new Complex<T>[n];
                    for (int j = 0; j < n; j++)
                    {
                        num[i][j] = p[i] * s[f, i, j];
                        den[i][j] = q[i] * s[f, i, j];
                    }
                    num[i][i] += q[i];
                    den[i][i] += p[i];
                }
                r[f] = LinAlg.Dot<Complex<T>>(num, LinAlg.Inv<Complex<T>>(den));
            }
            return r;
        }

        /// <summary>
        /// An ideal 2N-port that connects port i straight through to port N+i (S = 1 between them,
        /// 0 elsewhere), with the given 2N reference impedances.
        /// </summary>
        public static SParamData<T> Ideal2NPort<T>(double[] freq, Complex<T>[] portZr)
            where T : IRealNumber<T>, new()
        {
            int n = portZr.Length / 2;
            SParamData<T> s = new SParamData<T>(freq, portZr, 0.0);
            for (int f = 0; f < s.NFreq; f++)
            {
                for (int i = 0; i < n; i++)
                {
                    s[f, i, n + i] = 1.0;
                    s[f, n + i, i] = 1.0;
                }
            }
            return s;
        }

        /// <summary>
        /// The 2-port of a direct junction between reference impedance z1 (port 1) and z2 (port 2):
        /// S11 = (z2 - z1) / (z1 + z2), S22 = -S11, S21 = S12 = 2 sqrt(z1 z2) / (z1 + z2).
        /// </summary>
        public static SParamData<T> TransmissionLineJunction<T>(double[] freq, Complex<T> z1, Complex<T> z2)
            where T : IRealNumber<T>, new()
        {
            Complex<T> sum = z1 + z2;
            Complex<T> s11 = (z2 - z1) / sum;
            Complex<T> s21 = 2 * (z1 * z2).Sqrt() / sum;
            SParamData<T> s = new SParamData<T>(freq, new Complex<T>[] { z1, z2 });
            for (int f = 0; f < s.NFreq; f++)
            {
                s[f, 0, 0] = s11;
                s[f, 1, 1] = -s11;
                s[f, 1, 0] = s21;
                s[f, 0, 1] = s21;
            }
            return s;
        }

        /// <summary>True when both lists hold the same ports in the same order.</summary>
        public static bool SamePorts(VnaPortDescription[] a, VnaPortDescription[] b)
        {
            return a.SequenceEqual(b);
        }

        /// <summary>
        /// Reciprocity check: element [i,j] is S_ij / S_ji, 1 for a reciprocal network (and on the
        /// diagonal).
        /// </summary>
        public static SParamData<T> ReciprocityCheck<T>(SParamData<T> s)
            where T : IRealNumber<T>, new()
        {
            int n = s.NPorts;
            SParamData<T> r = new SParamData<T>(s.Frequency, s.Ports, s.PortZr);
            for (int f = 0; f < s.NFreq; f++)
                for (int i = 0; i < n; i++)
                    for (int j = 0; j < n; j++)
                        r[f, i, j] = s[f, i, j] / s[f, j, i];
            return r;
        }

        /// <summary>
        /// Passivity check: the eigenvalues of the Hermitian matrix I - S^H S in ascending order on
        /// the diagonal (off-diagonal elements 0). A passive network has none below zero.
        /// </summary>
        public static SParamData<T> PassivityCheck<T>(SParamData<T> s)
            where T : IRealNumber<T>, new()
        {
            int n = s.NPorts;
            SParamData<T> r = new SParamData<T>(s.Frequency, s.Ports, s.PortZr, 0.0);
            for (int f = 0; f < s.NFreq; f++)
            {
                // H = I - S^H S = A + jB; the real symmetric matrix [A -B; B A] has every
                // eigenvalue of H twice.
                T[][] m = new T[2 * n][];
                for (int i = 0; i < 2 * n; i++)
                    m[i] = new T[2 * n];
                for (int i = 0; i < n; i++)
                {
                    for (int j = 0; j < n; j++)
                    {
                        Complex<T> h = i == j ? 1.0 : 0.0;
                        for (int k = 0; k < n; k++)
                            h -= s[f, k, i].Conj() * s[f, k, j];
                        m[i][j] = h.real;
                        m[n + i][n + j] = h.real;
                        m[i][n + j] = h.imag.Negative();
                        m[n + i][j] = h.imag;
                    }
                }
                T[] eig = LinAlg.ComputeJacobiEig(m)[0];
                for (int i = 0; i < n; i++)
                    r[f, i, i] = eig[2 * i];
            }
            return r;
        }

        #region Z and Y parameters
        /// <summary>
        /// Z-parameters of one frequency: Z = sqrt(Zr) (I + S)(I - S)^-1 sqrt(Zr).
        /// </summary>
        internal static Complex<T>[][] ToZ<T>(Complex<T>[][] s, Complex<T>[] portZr)
            where T : IRealNumber<T>, new()
        {
            return Immittance(s, portZr, 1.0);
        }

        /// <summary>
        /// Y-parameters of one frequency: Y = sqrt(Zr)^-1 (I - S)(I + S)^-1 sqrt(Zr)^-1.
        /// </summary>
        internal static Complex<T>[][] ToY<T>(Complex<T>[][] s, Complex<T>[] portZr)
            where T : IRealNumber<T>, new()
        {
            return Immittance(s, portZr, -1.0);
        }

        private static Complex<T>[][] Immittance<T>(Complex<T>[][] s, Complex<T>[] portZr, double sign)
            where T : IRealNumber<T>, new()
        {
            int n = portZr.Length;
            Complex<T>[][] num = new Complex<T>[n][];
            Complex<T>[][] den = new Complex<T>[n][];
            Complex<T>[] w = new Complex<T>[n];
            for (int i = 0; i < n; i++)
            {
                w[i] = sign > 0 ? portZr[i].Sqrt() : 1.0 / portZr[i].Sqrt();
                num[i] = new Complex<T>[n];
                den[i] = new Complex<T>[n];
                for (int j = 0; j < n; j++)
                {
                    num[i][j] = sign * s[i][j];
                    den[i][j] = -sign * s[i][j];
                }
                num[i][i] += 1.0;
                den[i][i] += 1.0;
            }
            Complex<T>[][] r = LinAlg.Dot<Complex<T>>(num, LinAlg.Inv<Complex<T>>(den));
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    r[i][j] = w[i] * r[i][j] * w[j];
            return r;
        }
        #endregion
    }
}
