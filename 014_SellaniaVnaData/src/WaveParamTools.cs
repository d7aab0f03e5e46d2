/*
 * Transforms wave-parameter data, which holds per-frequency matrices of A and B waves indexed
 * [frequency][row][column], with the help of S-parameter data. Cascade2NPNP and Decascade2NPNP
 * first re-reference a 2N-port with SParamTools.ChangeZr, then split it into four N×N blocks at
 * each frequency and map the A and B matrices through those blocks. ChangeZr builds an ideal
 * 2N-port out of line junctions and decascades the data through it. The element-wise
 * Add/Subtract/Multiply/Divide variants call ChangeZr first so that both operands share the first
 * operand's port impedances. Every Parallel.For body writes only its own frequency index of a
 * fresh result object.
 */
using System;
using System.Linq;

using Sellania.UncLib;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Special;

using System.Threading.Tasks;

namespace Sellania.Vna.Data
{
    public static class WaveParamTools
    {
        /// <summary>
        /// Cascades a Switch-Terms corrected 2NPort S-Parameter Data with wave parameter data.
        /// </summary>
        /// <param name="x">S-Parameter Data (2NPort with ports in VnaPortDescription ordering)</param>
        /// <param name="y">Wave Parameter Data (NPort with ports in VnaPortDescription ordering)</param>
        public static WaveParamData<T> Cascade2NPNP<T>(SParamData<T> x, WaveParamData<T> y)
            where T : IRealNumber<T>, new()
        {
            // The wave data fixes N, and x must have exactly twice as many ports. Its first N
            // ports face the result and its last N face y.
            int n = y.NPorts;
            if (x.NPorts != 2 * n)
                throw new Exception("S-Parameter data X must be a 2N-Port");

            if (x.NFreq != y.NFreq)
                throw new Exception("Number of frequency points must agree");

            // The last N impedances come from y because y's waves are referred to y.PortZr. The
            // side of x that joins y must use the same reference, or the block algebra below would
            // mix normalisations.
            Complex<T>[] portzrs = new Complex<T>[2 * n];        // temporary port impedances for creating the 2N-Port network
            Complex<T>[] xyPortzrs = new Complex<T>[n];        // Wave parameter port impedances (port 1 impedance)
            for (int i = 0; i < n; i++)
            {
                portzrs[i] = x.PortZr[i];        // port impedances from x
                portzrs[n + i] = y.PortZr[i];        // port impedances from y
                // The result is referred to the impedances of x's outward-facing first N ports.
                xyPortzrs[i] = x.PortZr[i];        // port 1 impedances (S-Params) define the DUT wave parameter port impedances
            }

            SParamData <T>x2 = SParamTools.ChangeZr<T>(x, portzrs); 
            WaveParamData<T> xy = new WaveParamData<T>(y.Frequency, y.Ports, xyPortzrs);  // new wave parameter data

            // Frequency points are independent, so they are processed in parallel. An exception
            // thrown inside the body reaches the caller wrapped in an AggregateException.
            Parallel.For(0, xy.NFreq, (i0) =>
            {
                // The NFreq check above only proves equal lengths, so each point is also compared,
                // within DoubleHelper's tolerance.
                if (!DoubleHelper.IsApproximatelyEqual(x.Frequency[i0], xy.Frequency[i0]))
                    throw new Exception("Frequency points must be the same");

                // The 2N×2N matrix is split into N×N blocks: s11 is rows 0..N-1 and columns
                // 0..N-1, s21 is rows N..2N-1 and columns 0..N-1, and so on. For N=2, s21[1][0] is
                // x2[i0,3,0].
                Complex<T>[][] s11 = new Complex<T>[n][];
                Complex<T>[][] s21 = new Complex<T>[n][];
                Complex<T>[][] s12 = new Complex<T>[n][];
                Complex<T>[][] s22 = new Complex<T>[n][];
                for (int i = 0; i < n; i++)
                {
                    s11[i] = new Complex<T>[n];
                    s21[i] = new Complex<T>[n];
                    s12[i] = new Complex<T>[n];
                    s22[i] = new Complex<T>[n];
                    for (int j = 0; j < n; j++)
                    {
                        s11[i][j] = x2[i0, i, j];
                        s21[i][j] = x2[i0, n + i, j];
                        s12[i][j] = x2[i0, i, n + j];
                        s22[i][j] = x2[i0, n + i, n + j];
                    }
                }

                // s21 must be invertible at every frequency. From b1 = s11·a1 + s12·a2 and b2 =
                // s21·a1 + s22·a2 it follows that a1 = inv·b2 − B·a2 and b1 = A·b2 − C·a2. These
                // are the two lines below, with y.A taken as b2 and y.B as a2.
                var inv = LinAlg.Inv<Complex<T>>(s21);
                var A = LinAlg.Dot<Complex<T>>(s11, inv);
                var B = LinAlg.Dot<Complex<T>>(inv, s22);
                var C = Subtract<T>(LinAlg.Dot<Complex<T>>(A, s22), s12);

                // transfer wave parameters for each frequency point
                xy.A[i0] = Subtract<T>(LinAlg.Dot<Complex<T>>(inv, y.A[i0]), LinAlg.Dot<Complex<T>>(B, y.B[i0]));
                // This line is b1 = A·b2 − C·a2 from the derivation above. The new B is the wave
                // leaving x's outer ports.
                xy.B[i0] = Subtract<T>(LinAlg.Dot<Complex<T>>(A, y.A[i0]), LinAlg.Dot<Complex<T>>(C, y.B[i0]));
            });

            return xy;
        }

        public static WaveParamData<T> Decascade2NPNP<T>(SParamData<T> x, WaveParamData<T> xy)
            where T : IRealNumber<T>, new()
        {
            // The same shape rules apply as in Cascade2NPNP, but here xy is the data seen at x's
            // first N ports.
            int n = xy.NPorts;
            if (x.NPorts != 2 * n)
                throw new Exception("S-Parameter data X must be a 2N-Port");

            if (x.NFreq != xy.NFreq)
                throw new Exception("Number of frequency points must agree");

            // The first N impedances are replaced by xy's, so the measured waves match x2's outer
            // side. The result is referred to x's own last-N impedances.
            Complex<T>[] portzrs = new Complex<T>[2 * n];
            Complex<T>[] yPortzrs = new Complex<T>[n];
            for (int i = 0; i < n; i++)
            {
                portzrs[i] = xy.PortZr[i];
                portzrs[n + i] = x.PortZr[n + i];
                yPortzrs[i] = x.PortZr[n + i];
            }

            SParamData<T> x2 = SParamTools.ChangeZr<T>(x, portzrs);
            WaveParamData<T> y = new WaveParamData<T>(xy.Frequency, xy.Ports, yPortzrs);

            Parallel.For(0, y.NFreq, (i0) =>
            {
                if (!DoubleHelper.IsApproximatelyEqual(x.Frequency[i0], xy.Frequency[i0]))
                    throw new Exception("Frequency points must be the same");

                Complex<T>[][] s11 = new Complex<T>[n][];
                Complex<T>[][] s21 = new Complex<T>[n][];
                Complex<T>[][] s12 = new Complex<T>[n][];
                Complex<T>[][] s22 = new Complex<T>[n][];
                for (int i = 0; i < n; i++)
                {
                    s11[i] = new Complex<T>[n];
                    s21[i] = new Complex<T>[n];
                    s12[i] = new Complex<T>[n];
                    s22[i] = new Complex<T>[n];
                    for (int j = 0; j < n; j++)
                    {
                        s11[i][j] = x2[i0, i, j];
                        s21[i][j] = x2[i0, n + i, j];
                        s12[i][j] = x2[i0, i, n + j];
                        s22[i][j] = x2[i0, n + i, n + j];
                    }
                }

                // This solves the same S-matrix equations the other way round, so s12 must be
                // invertible. From b1 = s11·a1 + s12·a2 it follows that a2 = inv·b1 − B·a1 and b2
                // = A·b1 − C·a1, with a1 = xy.A and b1 = xy.B. The output keeps Cascade2NPNP's
                // convention (y.A = b2, y.B = a2), so cascading y back through the same x returns
                // xy.
                var inv = LinAlg.Inv<Complex<T>>(s12);
                var A = LinAlg.Dot<Complex<T>>(s22, inv);
                var B = LinAlg.Dot<Complex<T>>(inv, s11);
                var C = Subtract<T>(LinAlg.Dot<Complex<T>>(A, s11), s21);

                // transfer wave parameters for each frequency point
                y.A[i0] = Subtract<T>(LinAlg.Dot<Complex<T>>(A, xy.B[i0]), LinAlg.Dot<Complex<T>>(C, xy.A[i0]));
                y.B[i0] = Subtract<T>(LinAlg.Dot<Complex<T>>(inv, xy.B[i0]), LinAlg.Dot<Complex<T>>(B, xy.A[i0]));
            });

            return y;
        }

        /// <summary>
        /// Re-references xy to portZr, one port at a time. Ports whose impedance already matches
        /// get no junction.
        /// </summary>
        public static WaveParamData<T> ChangeZr<T>(WaveParamData<T> xy, Complex<T>[] portZr)
            where T : IRealNumber<T>, new()
        {
            int nports = xy.NPorts;
            if (nports != portZr.Length)
                throw new Exception("Number of ports must agree");

            Complex<T>[] switchedZr = new Complex<T>[2 * nports];
            SParamData<T>[] ideal2np = new SParamData<T>[nports];
            bool anyTrue = false;
            for (int i = 0; i < nports; i++)
            {
                if ((portZr[i] - xy.PortZr[i]).IsNotZero())
                {
                    anyTrue = true;
                    // For a changed port, the 2-port junction runs from the old impedance on its
                    // first side to the new impedance on its second side.
                    ideal2np[i] = SParamTools.TransmissionLineJunction<T>(xy.Frequency, xy.PortZr[i], portZr[i]);
                }
                else
                {
                    ideal2np[i] = null;
                }
                switchedZr[i] = xy.PortZr[i];
                switchedZr[nports + i] = portZr[i];
            }

            if (anyTrue)
            {
                // The synthetic 2N-port has the old impedances on its first N ports and the new
                // ones on its last N. Decascade2NPNP therefore receives the waves on the old
                // reference and returns them on the new reference.
                SParamData<T> sync = SParamTools.Ideal2NPort<T>(xy.Frequency, switchedZr);

                for (int i = 0; i < nports; i++)
                {
                    if (ideal2np[i] != null)
                    {
                        // Junction port 1 maps to 2N-port index i, and junction port 2 maps to
                        // index nports+i. For example, with nports=2, a junction on port 1 fills
                        // sync[1,1], sync[3,1], sync[1,3] and sync[3,3]. Unchanged ports keep the
                        // entries that Ideal2NPort produced.
                        sync[i, i] = ideal2np[i][0, 0];
                        sync[nports + i, i] = ideal2np[i][1, 0];
                        sync[i, nports + i] = ideal2np[i][0, 1];
                        sync[nports + i, nports + i] = ideal2np[i][1, 1];
                    }
                }

                return Decascade2NPNP<T>(sync, xy);
            }
            // When no impedance differs, the input object itself is returned rather than a copy,
            // so callers that change the result also change xy.
            return xy;
        }

        public static WaveParamData<T> RemoveSwitchTerms<T>(WaveParamData<T> x, SParamData<T> swt)
            where T : IRealNumber<T>, new()
        {
            int nports = x.NPorts;
            int nfreq = x.NFreq;
            if (nports != swt.NPorts)
                throw new Exception("Number of ports must agree");
            if (nfreq != swt.NFreq)
                throw new Exception("Number of frequency points must agree");

            // The switch-term reflections are re-referenced to the wave data's impedances before
            // they are used.
            SParamData<T> swt2 = SParamTools.ChangeZr<T>(swt, x.PortZr);
            WaveParamData<T> y = new WaveParamData<T>(x.Frequency, x.Ports, x.PortZr);

            Parallel.For(0, nfreq, (i0) =>              // this allows the computation  to be done in parallel using all available processor threads
            {
                // B is shared by reference with the input rather than copied. Only A is corrected.
                y.B[i0] = x.B[i0];

                Complex<T>[][] b_a = new Complex<T>[nports][];
                for (int i = 0; i < nports; i++)
                {
                    b_a[i] = new Complex<T>[nports];
                    for (int j = 0; j < nports; j++)
                    {
                        // The correction matrix has ones on its diagonal. Each off-diagonal entry
                        // [i][j] equals Γi·B[i][j]/A[j][j], where Γi is the i-th diagonal switch
                        // term, so every A[j][j] must be nonzero. For 2 ports this gives y.A[1][0]
                        // = x.A[1][0] + Γ1·x.B[1][0].
                        if (i == j)
                            b_a[i][j] = 1;
                        else
                            b_a[i][j] = x.B[i0][i][j] / x.A[i0][j][j] * swt2[i0, i, i];
                    }
                }

                y.A[i0] = LinAlg.Dot<Complex<T>>(b_a, x.A[i0]);
            });

            return y;
        }

        public static WaveParamData<T> SubtractNPNP<T>(WaveParamData<T> x, SParamData<T> y)
            where T : IRealNumber<T>, new()
        {
            int yn = y.NPorts;
            if (x.NPorts != yn)
                throw new Exception("Number of ports must agree");
            if (x.NFreq != y.NFreq)
                throw new Exception("Number of frequency points must agree");

            // The S-parameters are re-referenced to x's impedances. gamma[i] is then the N×N
            // matrix at frequency i, used in the product below.
            var gamma = SParamTools.ChangeZr<T>(y, x.PortZr);

            WaveParamData<T> z = new WaveParamData<T>(x.Frequency, x.Ports, x.PortZr);

            for (int i = 0; i < x.NFreq; i++)
            {
                if (!DoubleHelper.IsApproximatelyEqual(x.Frequency[i], y.Frequency[i]))
                    throw new Exception("Frequency points must be the same");

                // Computes b − Γ·a at each frequency. A is passed through by reference.
                z.B[i] = Subtract<T>(x.B[i], LinAlg.Dot<Complex<T>>(gamma[i], x.A[i]));
                z.A[i] = x.A[i];
            }

            return z;
        }

        public static WaveParamData<T> AddNPNP<T>(WaveParamData<T> x, WaveParamData<T> y)
            where T : IRealNumber<T>, new()
        {
            int yn = y.NPorts;
            if (x.NPorts != yn)
                throw new Exception("Number of ports must agree");
            if (x.NFreq != y.NFreq)
                throw new Exception("Number of frequency points must agree");

            // ChangeZr may return y itself when the impedances already match. The additions below
            // only read it.
            var gamma = ChangeZr(y, x.PortZr);

            WaveParamData<T> z = new WaveParamData<T>(x.Frequency, x.Ports, x.PortZr);

            for (int i = 0; i < x.NFreq; i++)
            {
                if (!DoubleHelper.IsApproximatelyEqual(x.Frequency[i], y.Frequency[i]))
                    throw new Exception("Frequency points must be the same");

                // Entries are added one by one. This is not a cascade of networks.
                z.B[i] = Add<T>(x.B[i], gamma.B[i]);
                z.A[i] = Add<T>(x.A[i], gamma.A[i]);
            }

            return z;
        }

        public static WaveParamData<T> SubtractNPNP<T>(WaveParamData<T> x, WaveParamData<T> y)
            where T : IRealNumber<T>, new()
        {
            int yn = y.NPorts;
            if (x.NPorts != yn)
                throw new Exception("Number of ports must agree");
            if (x.NFreq != y.NFreq)
                throw new Exception("Number of frequency points must agree");

            var gamma = ChangeZr(y, x.PortZr);

            WaveParamData<T> z = new WaveParamData<T>(x.Frequency, x.Ports, x.PortZr);

            for (int i = 0; i < x.NFreq; i++)
            {
                if (!DoubleHelper.IsApproximatelyEqual(x.Frequency[i], y.Frequency[i]))
                    throw new Exception("Frequency points must be the same");

                // Element-wise difference of both wave matrices after y has been re-referenced to
                // x's impedances.
                z.B[i] = Subtract<T>(x.B[i], gamma.B[i]);
                z.A[i] = Subtract<T>(x.A[i], gamma.A[i]);
            }

            return z;
        }

        public static WaveParamData<T> MultiplyNPNP<T>(WaveParamData<T> x, WaveParamData<T> y)
            where T : IRealNumber<T>, new()
        {
            int yn = y.NPorts;
            if (x.NPorts != yn)
                throw new Exception("Number of ports must agree");
            if (x.NFreq != y.NFreq)
                throw new Exception("Number of frequency points must agree");

            var gamma = ChangeZr(y, x.PortZr);

            WaveParamData<T> z = new WaveParamData<T>(x.Frequency, x.Ports, x.PortZr);

            for (int i = 0; i < x.NFreq; i++)
            {
                if (!DoubleHelper.IsApproximatelyEqual(x.Frequency[i], y.Frequency[i]))
                    throw new Exception("Frequency points must be the same");

                // Element-wise (Hadamard) product, not a matrix product. Entry [r][c] of the
                // result is x[r][c]·y[r][c].
                z.B[i] = Multiply<T>(x.B[i], gamma.B[i]);
                z.A[i] = Multiply<T>(x.A[i], gamma.A[i]);
            }

            return z;
        }

        public static WaveParamData<T> DivideNPNP<T>(WaveParamData<T> x, WaveParamData<T> y)
            where T : IRealNumber<T>, new()
        {
            int yn = y.NPorts;
            if (x.NPorts != yn)
                throw new Exception("Number of ports must agree");
            if (x.NFreq != y.NFreq)
                throw new Exception("Number of frequency points must agree");

            var gamma = ChangeZr(y, x.PortZr);

            WaveParamData<T> z = new WaveParamData<T>(x.Frequency, x.Ports, x.PortZr);

            for (int i = 0; i < x.NFreq; i++)
            {
                if (!DoubleHelper.IsApproximatelyEqual(x.Frequency[i], y.Frequency[i]))
                    throw new Exception("Frequency points must be the same");

                // Element-wise quotient. Every entry of the re-referenced y must be nonzero.
                z.B[i] = Divide<T>(x.B[i], gamma.B[i]);
                z.A[i] = Divide<T>(x.A[i], gamma.A[i]);
            }

            return z;
        }


        /// <summary>
        /// Applies its own port-based SOLT calibration based on input of S-Parameter data produced from the manufacturer (x) and from the raw raw vna
        /// measurement of the calibrators.
        /// Should work for any number of ports.
        /// </summary>
        /// <param name="x">S-Parameter Data (size NPorts by NPorts * [2-Calibrators]) of port based calibration steps</param>
        /// <param name="xy">Raw VNA RF Data (size NPorts by NPorts * [2-Calibrators]) of port based calibration steps</param>
        /// <returns>New WaveParamData representing the error corrected measurement</returns>
        public static WaveParamData<T> SOLT_ErrorCorrection<T>(SParamData<T>[] x, WaveParamData<T> xy)
            where T : IRealNumber<T>, new()
        {
            // x needs at least `ports` entries, one for each driven port, and each entry must be a
            // 2·ports-port. The formulas index x[i2] up to row and column 2·ports−1.
            int ports = xy.NPorts;
            int nfreq = xy.NFreq;

            // all impedances must be the same
            Complex<T>[] portzrs = new Complex<T>[ports];         
            for (int i = 0; i < ports; i++)
            {
                // The output takes its impedances from the second half of the first calibrator's
                // ports.
                portzrs[i] = x[0].PortZr[ports + i];        // port impedances from x
            }
            WaveParamData<T> y = new WaveParamData<T>(xy.Frequency, xy.Ports, portzrs);  // new wave parameter data


            Parallel.For(0, nfreq, (i0) =>              // this allows the computation  to be done in parallel using all available processor threads
            {
                Complex<T>[][] ymult = Sellania.UncLib.Core.Array.Zeros2d<Complex<T>>(ports, ports);
                Complex<T>[][] xmult = Sellania.UncLib.Core.Array.Zeros2d<Complex<T>>(ports, ports);

                for (int i1 = 0; i1 < ports; i1++)
                {
                    for (int i2 = 0; i2 < ports; i2++)
                    {
                        // For receiver i1 and driven port i2, the driven port's incident wave
                        // times x[i2][i1,i2] is subtracted from the raw B, and the remainder is
                        // divided by x[i2][i1,i1+ports], which must be nonzero. For ports=2, i1=1
                        // and i2=0, this is (B[1][0] − A[0][0]·x[0][1,0]) / x[0][1,3]. Only the
                        // diagonal of the raw A enters the calculation.
                        ymult[i1][i2] = (xy.B[i0][i1][i2] - xy.A[i0][i2][i2] * x[i2][i0, i1, i2]) / x[i2][i0, i1, i1 + ports];

                        // The corrected A is the corrected B scaled by x[i2][i1+ports,i1+ports].
                        // Only on the diagonal is the driven incident wave, times
                        // x[i2][i1+ports,i1], added as well.
                        xmult[i1][i2] = ymult[i1][i2] * x[i2][i0, i1 + ports, i1 + ports];

                        if (i1 == i2)
                        {
                            // SOLT_RawData inverts this step algebraically. Given this method's
                            // output and the same x, it rebuilds the raw diagonal A and the whole
                            // raw B.
                            xmult[i1][i2] += xy.A[i0][i2][i2] * x[i2][i0, i1 + ports, i1];
                        }
                    }
                }

                y.B[i0] = ymult;
                y.A[i0] = xmult;
            });

            return y;
        }


        /// <summary>
        /// Generates an SOLT calibration based on input of S-Parameter data produced from the manufacturer (x) and from the raw raw vna
        /// measurement of the calibrators.
        /// </summary>
        /// <param name="x">S-Parameter Data (size NPorts by NPorts * [2-Calibrators]) of port based calibration steps</param>
        /// <param name="y">Raw VNA RF Data (size NPorts by NPorts * [2-Calibrators]) of port based calibration steps</param>
        /// <returns>New WaveParamData that has units in Volts and Amperes</returns>
        public static WaveParamData<T> SOLT_RawData<T>(SParamData<T>[] x, WaveParamData<T> y)
            where T : IRealNumber<T>, new()
        {
            // Runs the inverse of SOLT_ErrorCorrection's formulas. Frequencies are handled one
            // after another here, so the exception below stops the whole run at the first
            // inconsistent point.
            int ports = y.NPorts;
            int nfreq = y.NFreq;
            
            // all impedances must be the same
            Complex<T>[] portzrs = new Complex<T>[ports];         
            for (int i = 0; i < ports; i++)
            {
                // Impedances come from the first half of the first calibrator's ports.
                portzrs[i] = x[0].PortZr[i];        // port impedances from x
            }

            WaveParamData<T> calraw = new WaveParamData<T>(y.Frequency, y.Ports, portzrs);  // new wave parameter data

            for (int i0 = 0; i0 < nfreq; i0++)
            {
                Complex<T>[][] slr = Sellania.UncLib.Core.Array.Zeros2d<Complex<T>>(ports, ports);
                Complex<T>[][] rlr = Sellania.UncLib.Core.Array.Zeros2d<Complex<T>>(ports, ports);

                // for each port, extract error coefficients
                for (int i1 = 0; i1 < ports; i1++)
                {
                    for (int i2 = 0; i2 < ports; i2++)
                    {
                        if (i1 == i2)
                        {
                            // This solves SOLT_ErrorCorrection's diagonal A formula for the raw
                            // incident wave: (A − B·x[i1+p,i1+p]) / x[i1+p,i1]. The divisor must
                            // be nonzero.
                            slr[i1][i2] = (y.A[i0][i1][i2] - y.B[i0][i1][i2] * x[i2][i0, i1 + ports, i1 + ports]) / x[i2][i0, i1 + ports, i1];
                        }
                        else
                        {
                            slr[i1][i2] = 0;

                            // Off the diagonal, SOLT_ErrorCorrection makes A equal
                            // B·x[i2][i1+ports,i1+ports]. Input that breaks this relation cannot
                            // come from that formula, so it is rejected. Real and imaginary parts
                            // are checked separately with a 1.0E-15 tolerance in DoubleHelper.
                            var d = y.B[i0][i1][i2] * x[i2][i0, i1 + ports, i1 + ports];
                            if (!DoubleHelper.IsApproximatelyEqual(d.real.Value, y.A[i0][i1][i2].real.Value, 1.0E-15) ||
                                !DoubleHelper.IsApproximatelyEqual(d.imag.Value, y.A[i0][i1][i2].imag.Value, 1.0E-15))
                            {
                                throw new Exception("a_yx is not equal to b_yx * load_match_yx");
                            }
                        }
                    }
                }

                for (int i1 = 0; i1 < ports; i1++)
                {
                    for (int i2 = 0; i2 < ports; i2++)
                    {
                        // The second pass needs every diagonal slr entry from the first pass, so
                        // the two loops cannot be merged. This line rebuilds the raw B as
                        // slrDiag·x[i2][i1,i2] + B·x[i2][i1,i1+ports].
                        rlr[i1][i2] = slr[i2][i2] * x[i2][i0, i1, i2] + y.B[i0][i1][i2] * x[i2][i0, i1, i1 + ports];
                    }
                }

                calraw.B[i0] = rlr;
                calraw.A[i0] = slr;
            }

            return calraw;
        }


        public static WaveParamData<T> Subset<T>(WaveParamData<T> x, VnaPortDescription[] ports, bool ignoreErrors)
            where T : IRealNumber<T>, new()
        {
            // When the ports already match, x itself is returned rather than a copy.
            if (SParamTools.SamePorts(x.Ports, ports))
                return x;

            int nports = ports.Length;
            int[] indices = new int[nports];
            for (int i = 0; i < nports; i++)
            {
                int index = x.FindPortIndex(ports[i]);
                // With ignoreErrors set, a missing port keeps index −1, and SubsetIndices fills it
                // with a neutral placeholder.
                if (!ignoreErrors && index < 0)
                    throw new Exception("Can't find port " + ports[i].ToString() + " in Wave Parameter Data");

                indices[i] = index;
            }

            var retdata = SubsetIndices<T>(x, indices);
            // The requested descriptors replace the placeholders that SubsetIndices put in for
            // missing ports.
            retdata.Ports = ports;
            return retdata;
        }
        public static WaveParamData<T> SubsetIndices<T>(WaveParamData<T> x, int[] port_indices)
            where T : IRealNumber<T>, new()
        {            
            // Out-of-range slots get port 0's impedance, or 50 when x has no ports at all.
            Complex<T> portzr = 50;
            int oldnports = x.NPorts;
            int nports = port_indices.Length;
            if (oldnports > 0)
                portzr = x.PortZr[0];

            VnaPortDescription[] retports = new VnaPortDescription[nports];
            Complex<T>[] retportzrs = new Complex<T>[nports];
            for (int i = 0; i < nports; i++)
            {
                // An index counts only if it lies in 0..oldnports−1. Any other value, such as −1,
                // makes a placeholder port.
                if (0 <= port_indices[i] && port_indices[i] < oldnports)
                {
                    retports[i] = x.Ports[port_indices[i]];
                    retportzrs[i] = x.PortZr[port_indices[i]];
                }
                else
                {
                    retports[i] = 0;
                    retportzrs[i] = portzr;
                }
            }

            var retdata = new WaveParamData<T>(x.Frequency, retports, retportzrs);

            for (int f = 0; f < retdata.NFreq; f++)
            {
                for (int i = 0; i < nports; i++)
                {
                    for (int j = 0; j < nports; j++)
                    {
                        // An entry is copied only when both its row and its column map to real
                        // ports. Otherwise A is set to the identity and B to zero. For example,
                        // with indices [2,−1], A[f][0][0] = x.A[f][2][2], A[f][1][1] = 1,
                        // A[f][0][1] = 0, and B is nonzero only at [0][0].
                        if (0 <= port_indices[i] && port_indices[i] < oldnports &&
                            0 <= port_indices[j] && port_indices[j] < oldnports)
                        {
                            retdata.A[f][i][j] = x.A[f][port_indices[i]][port_indices[j]];
                            retdata.B[f][i][j] = x.B[f][port_indices[i]][port_indices[j]];
                        }
                        else
                        {
                            retdata.A[f][i][j] = (i == j ? 1.0 : 0.0);
                            retdata.B[f][i][j] = (0.0);
                        }
                    }
                }
            }

            return retdata;
        }

        /// <summary>
        /// Interpolation of wave parameter data using a linear model
        /// </summary>
        public static WaveParamData<T> Interpolation<T>(WaveParamData<T> x, double[] freq)
            where T : IRealNumber<T>, new()
        {
            var ret = new WaveParamData<T>(freq, x.Ports, x.PortZr);
            int nports = x.NPorts;
            int xnfreq = x.NFreq;
            int retnfreq = ret.NFreq;

            // Each matrix element is interpolated over frequency on its own, with A and B handled
            // separately. Ports and impedances carry over unchanged and only the frequency grid
            // changes.
            for (int j = 0; j < nports; j++)
            {
                for (int i = 0; i < nports; i++)
                {
                    var aSeries = new Complex<T>[xnfreq];
                    var bSeries = new Complex<T>[xnfreq];
                    for (int f = 0; f < xnfreq; f++)
                    {
                        aSeries[f] = x.A[f][j][i];
                        bSeries[f] = x.B[f][j][i];
                    }

                    var aResult = NumLib.Interpolation2<T>(x.Frequency, aSeries, 2, freq);
                    var bResult = NumLib.Interpolation2<T>(x.Frequency, bSeries, 2, freq);

                    for (int f = 0; f < retnfreq; f++)
                    {
                        ret.A[f][j][i] = aResult[f];
                        ret.B[f][j][i] = bResult[f];
                    }
                }
            }

            return ret;
        }

        public static bool ContainsValidWaveParameterData<T>(object data)
            where T : IRealNumber<T>, new()
        {
            // A null argument fails both type tests and returns false. Any WaveParamData counts as
            // valid without looking at its contents.
            if (data is VnaData<T>)
            {
                return ContainsValidWaveParameterData<T>(data as VnaData<T>);
            }
            else if (data is WaveParamData<T>)
            {
                return true;
            }
            return false;
        }

        public static bool ContainsValidWaveParameterData<T>(VnaData<T> vdata)
            where T : IRealNumber<T>, new()
        {
            if (vdata == null)
                return false;

            int n = vdata.Ports.Length;
            // When power-sensor measurements are present, the last entry in Ports is left out of
            // the check.
            if (VnaDataTools.ContainsPowerSensorMeasurements<T>(vdata))
                n--;
            for (int i = 0; i < n; i++)
            {
                // Every driven port i needs its own a-receiver reading. The first missing
                // parameter returns false.
                VnaParameter outReceiver = VnaParameter.Receiver(VnaReceiverType.a, vdata.Ports[i], vdata.Ports[i]);
                if (vdata.FindParameterIndex(outReceiver) < 0)
                    return false;

                for (int j = 0; j < n; j++)
                {
                    // For each response port j, either the b-receiver reading or the matching
                    // S-parameter is enough.
                    VnaParameter inResponse = VnaParameter.Receiver(VnaReceiverType.b, vdata.Ports[j], vdata.Ports[i]);
                    if (vdata.FindParameterIndex(inResponse) < 0)
                    {
                        VnaParameter sParam = VnaParameter.SParameter(vdata.Ports[j], vdata.Ports[i]);
                        if (vdata.FindParameterIndex(sParam) < 0)
                            return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Power absorbed by each port while it drives, Re(V I*) at that port: with V = sqrt(Zr)
        /// (a + b) and I = (a - b) / sqrt(Zr) this is |a|^2 - |b|^2 for a real Zr. The result is
        /// [frequency][driven port]; sourcePorts lists the driven ports.
        /// </summary>
        public static T[][] Power<T>(WaveParamData<T> x, out VnaPortDescription[] sourcePorts)
            where T : IRealNumber<T>, new()
        {
            int nports = x.NPorts;
            // sourcePorts is the same array as x.Ports, not a copy.
            sourcePorts = x.Ports;
            T[][] power = new T[x.NFreq][];
            for (int f = 0; f < x.NFreq; f++)
            {
                power[f] = new T[nports];
                for (int j = 0; j < nports; j++)
                {
                    Complex<T> a = x.A[f][j][j];
                    Complex<T> b = x.B[f][j][j];
                    Complex<T> sz = x.PortZr[j].Sqrt();
                    // The factor sz/sz.Conj() equals 1 for a real positive Zr, which reduces the
                    // expression to |a|² − |b|². For example, a = 1, b = 0.5 and Zr = 50 give
                    // 1.5·0.5 = 0.75 = 1 − 0.25. Only the diagonal, where a port drives itself, is
                    // used.
                    power[f][j] = (sz / sz.Conj() * (a + b) * (a - b).Conj()).real;
                }
            }
            return power;
        }

        #region PRIVATE METHODS

        private static Complex<T>[][] Add<T>(Complex<T>[][] a, Complex<T>[][] b)
            where T : IRealNumber<T>, new()
        {
            // The dimension check looks only at the first row of each operand. Two empty matrices
            // pass and give an empty result.
            int r0 = a.Length;
            int c0 = 0;
            if (r0 > 0)
                c0 = a[0].Length;
            int r1 = b.Length;
            int c1 = 0;
            if (r1 > 0)
                c1 = b[0].Length;

            if (r0 != r1 || c0 != c1)
                throw new Exception("Matrix dimensions must agree.");

            Complex<T>[][] ret = new Complex<T>[r0][];
            for (int i = 0; i < r0; i++)
            {
                ret[i] = new Complex<T>[c0];
                for (int j = 0; j < c0; j++)
                {
                    ret[i][j] = a[i][j] + b[i][j];
                }
            }
            return ret;
        }

        private static Complex<T>[][] Subtract<T>(Complex<T>[][] a, Complex<T>[][] b)
            where T : IRealNumber<T>, new()
        {
            int r0 = a.Length;
            int c0 = 0;
            if (r0 > 0)
                c0 = a[0].Length;
            int r1 = b.Length;
            int c1 = 0;
            if (r1 > 0)
                c1 = b[0].Length;

            if (r0 != r1 || c0 != c1)
                throw new Exception("Matrix dimensions must agree.");

            // Element-wise difference, with the same first-row dimension check as Add.
            Complex<T>[][] ret = new Complex<T>[r0][];
            for (int i = 0; i < r0; i++)
            {
                ret[i] = new Complex<T>[c0];
                for (int j = 0; j < c0; j++)
                {
                    ret[i][j] = a[i][j] - b[i][j];
                }
            }
            return ret;
        }

        private static Complex<T>[][] Multiply<T>(Complex<T>[][] a, Complex<T>[][] b)
            where T : IRealNumber<T>, new()
        {
            int r0 = a.Length;
            int c0 = 0;
            if (r0 > 0)
                c0 = a[0].Length;
            int r1 = b.Length;
            int c1 = 0;
            if (r1 > 0)
                c1 = b[0].Length;

            if (r0 != r1 || c0 != c1)
                throw new Exception("Matrix dimensions must agree.");

            // Element-wise product, used by MultiplyNPNP. It is not a matrix product.
            Complex<T>[][] ret = new Complex<T>[r0][];
            for (int i = 0; i < r0; i++)
            {
                ret[i] = new Complex<T>[c0];
                for (int j = 0; j < c0; j++)
                {
                    ret[i][j] = a[i][j] * b[i][j];
                }
            }
            return ret;
        }

        private static Complex<T>[][] Divide<T>(Complex<T>[][] a, Complex<T>[][] b)
            where T : IRealNumber<T>, new()
        {
            int r0 = a.Length;
            int c0 = 0;
            if (r0 > 0)
                c0 = a[0].Length;
            int r1 = b.Length;
            int c1 = 0;
            if (r1 > 0)
                c1 = b[0].Length;

            if (r0 != r1 || c0 != c1)
                throw new Exception("Matrix dimensions must agree.");

            // Element-wise quotient. Every entry of b must be nonzero.
            Complex<T>[][] ret = new Complex<T>[r0][];
            for (int i = 0; i < r0; i++)
            {
                ret[i] = new Complex<T>[c0];
                for (int j = 0; j < c0; j++)
                {
                    ret[i][j] = a[i][j] / b[i][j];
                }
            }
            return ret;
        }

        #endregion
    }
}
