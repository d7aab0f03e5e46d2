/*
 * Converts sampled frequency-domain data to a time-domain response and applies time gating, with
 * optional uncertainty propagation. PreProcessFreqList builds a uniform grid from the largest
 * input step. PreProcessFreqDomainData interpolates data onto that grid, adding conjugated
 * negative frequencies in low-pass modes. ComputeTimeDomainSub and ComputeFreqDomainSub transform
 * between domains on centered axes from ComputeScale. ComputeGating chains these steps: a
 * group-delay shift, an extended grid whose added points carry uncertainty, a gate multiplied in
 * the time domain, then the way back, trimming and resampling. The class is static and keeps no
 * state between calls.
 */
using System;
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.LinProp;



namespace Sellania.Vna.Data.SignalProcessing {
    public static class Transforms {
        #region Conversion between a frequency-domain signal and a time-domain signal
        /// <summary>
        /// Computes the time scale corresponding to a frequency list
        /// </summary>
        /// <param name="freq">A frequency list</param>
        /// <param name="mode">Transform modes ( Low_Pass_Step / Low_Pass_Impulse / Band_Pass_Impulse )</param>
        /// <returns>A time list</returns>
        public static double[] ComputeTimeScale(double[] freq, Mode mode) {
            int n;
            double df;
            PreProcessFreqList(freq, mode, out n, out df);
            // dt is the reciprocal of the grid's total span n*df; for 0..10 Hz in 1 Hz steps a
            // low-pass grid has n = 21, so dt = 1/21 s.
            double dt = 1.0 / (n * df);
            return ComputeScale(n, dt);
        }

        /// <summary>
        /// Compute a scale of an axis with a given step
        /// </summary>
        /// <param name="n">Size</param>
        /// <param name="dd">Step</param>
        /// <returns>Scale list of an axis with the given step</returns>
        public static double[] ComputeScale(int n, double dd) {
            double[] scale = new double[n];
            // Index n/2 maps to zero: n = 5 gives -2,-1,0,1,2 times dd, while an even n = 4 gives
            // -2,-1,0,1, with one extra negative point.
            int midpoint = n / 2;

            for (int i = 0; i < n; i++) {
                scale[i] = (i - midpoint) * dd;
            }

            return scale;
        }

        /// <summary>
        /// Converts a frequency-domain signal to a time-domain signal using the IDFT algorithm
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="freq">A frequency list</param>
        /// <param name="data">A data list corresponding to the frequency list</param>
        /// <param name="mode">Transform modes ( Low_Pass_Step / Low_Pass_Impulse / Band_Pass_Impulse )</param>
        /// <param name="window">A window function to be applied to the input signal. If no window function is desired to be applied, pass null.</param>
        /// <param name="time">A time list for the resulting time-domain signal</param>
        /// <returns>A time-domain signal</returns>
        public static T[] ComputeTimeDomain<T>(double[] freq, Complex<T>[] data, Mode mode, Window window, out double[] time, bool withoutUnc) where T : IRealNumber<T>, new() {
            double[] freq2;
            int n;
            double df;
            Complex<T>[] data2 = PreProcessFreqDomainData<T>(freq, data, mode, out freq2, out n, out df);
            double dt;
            // withoutUnc selects the plain inverse FFT instead of the uncertainty-aware inverse
            // DFT; the time axis reuses the grid's n with the returned dt.
            Complex<T>[] res1 = ComputeTimeDomainSub<T>(data2, mode, window, df, out dt, withoutUnc);
            T[] res2 = PostProcessTimeDomainData<T>(res1, mode);
            time = ComputeScale(n, dt);
            return res2;
        }

        public static double[] PreProcessFreqList(double[] freq, Mode mode, out int n, out double df) {
            n = 0;
            df = 0; // The largest frequency step
            
            int freqSize = freq == null ? 0 : freq.Length;
            // A null or empty list returns an empty grid with n and df left at 0; a single point
            // cannot define a step and throws.
            if (freqSize == 0) return new double[0];
            if (freqSize < 2) throw new Exception("At least 2 frequency points needed.");

            // df becomes the widest gap between neighbours, so uneven input is sampled no finer
            // than that gap; a list that never increases leaves df at 0 or below and throws.
            for (int i = 0; i < freqSize - 1; i++) {
				df = Math.Max(df, freq[i + 1] - freq[i]);
            }

			if (df <= 0) {
				throw new Exception("Frequency span must be larger than 0 Hz.");
			}
			double freqMin = freq[0];
            double freqMax = freq[freqSize - 1];
            // Any relative mismatch beyond 1e-15 adds one to the rounded index, e.g. freqMin = 2.4
            // with df = 1 rounds to 2 and becomes 3. For freqMin = 0 the test computes 0/0 = NaN,
            // compares false, and the index stays 0.
            int freqMinId = (int)Math.Round(freqMin / df);
            if (Math.Abs((freqMin / df / freqMinId - 1) / freqMinId) > 1e-15) {
                freqMinId = freqMinId + 1;
            }
            int freqMaxId = (int)Math.Round(freqMax / df);
            if (Math.Abs((freqMax / df / freqMaxId - 1) / freqMaxId) > 1e-15) {
                throw new Exception("Maximum frequency must be a multiple of the largest frequency step.");
            }
            // Recomputing df from freqMax makes the last grid point equal freqMax exactly.
            df = freqMax / freqMaxId;
            double[] freq2 = null;
            if (mode != Mode.Band_Pass_Impulse) {
                if (freqMin > df) {
                    throw new Exception("Low pass mode is not supported when the minimum frequency is larger than the largest frequency step.");
                }
                // Low-pass grids run symmetrically from -freqMax to +freqMax with 0 Hz at the
                // centre: input 1..10 in steps of 1 gives freqMaxId = 10 and n = 21.
                n = 2 * freqMaxId + 1;
                freq2 = ComputeScale(n, df);
            } else {
                // Band-pass grids cover only freqMinId*df to freqMax: input 2,4,...,10 gives df =
                // 2, freqMinId = 1, freqMaxId = 5 and n = 5.
                n = (freqMaxId - freqMinId) + 1;
                freq2 = new double[n];
                for (int idx = 0; idx < n; idx++) {
                    freq2[idx] = (idx + freqMinId) * df;
                }
            }
            return freq2;
        }

        public static Complex<T>[] PreProcessFreqDomainData<T>(double[] freq, Complex<T>[] data, Mode mode, out double[] freq_out, out int n, out double df) where T : IRealNumber<T>, new() {
            freq_out = PreProcessFreqList(freq, mode, out n, out df);
            Complex<T>[] data2 = null;
            if (mode != Mode.Band_Pass_Impulse) {
                int freqSize = freq == null ? 0 : freq.Length;
			    // Low-pass data are made conjugate-symmetric about 0 Hz. When the list starts at 0
			    // Hz that point is shared, giving 2N-1 entries, otherwise 2N.
			    bool include0Hz = freq[0] == 0;
				int freqSize2 = include0Hz ? freqSize * 2 - 1 : freqSize * 2;
				double[] freq1 = new double[freqSize2];
				Complex<T>[] data1 = new Complex<T>[freqSize2];
				// Negative half in reverse order with conjugated data, e.g. {1,2,3} becomes
				// -3,-2,-1.
				for (int idx = 0; idx < freqSize; idx++) { // "negative" frequency
					freq1[idx] = -freq[freqSize - 1 - idx];
					data1[idx] = data[freqSize - 1 - idx].Conj();
				}

				// With 0 Hz included the positive half starts on the last negative slot,
				// overwriting the conjugate of data[0] with data[0] itself.
				int start_idx = include0Hz ? freqSize - 1 : freqSize;
				for (int idx = 0; idx < freqSize; idx++) { // positive frequency
					freq1[start_idx + idx] = freq[idx];
					data1[start_idx + idx] = data[idx];
				}
				// Interpolates onto the symmetric grid, which for {1,2,3} is -3..3, so 0 Hz is
				// filled between -1 and 1.
				data2 = NumLib.Interpolation2<T>(freq1, data1, 2, freq_out);
                int midpoint = (n - 1) / 2;
                // Index (n-1)/2 is the 0 Hz point; only its real part is kept, as a
                // conjugate-symmetric spectrum is real there.
                data2[midpoint] = (Complex<T>)data2[midpoint].real;
            } else {
                data2 = NumLib.Interpolation2<T>(freq, data, 2, freq_out);
            }
            return data2;
        }

        public static Complex<T>[] ComputeTimeDomainSub<T>(Complex<T>[] data, Mode mode, Window window, double df, out double dt, bool withoutUnc = false) where T : IRealNumber<T>, new() {
            int n = data == null ? 0 : data.Length;
            // The time step is the reciprocal of the full bandwidth n*df covered by the data.
            dt = 1.0 / (n * df);

            // Any window is applied while the data are still in centered order, before IfftShift.
            Complex<T>[] orgData = NumLib.IfftShift(window == null ? data : window.Apply<Complex<T>>(data));
            bool onlyRealParts = mode != Mode.Band_Pass_Impulse;
            Complex<T>[] converted;
            // withoutUnc uses NumLib.Ifft; otherwise UncNumLib.Idft runs with onlyRealParts set in
            // the low-pass modes.
            if (withoutUnc) {
                converted = NumLib.Ifft<T>(orgData, withoutUnc);
            } else {
                converted = UncNumLib.Idft<T>(orgData, onlyRealParts);
            }
            return NumLib.FftShift(converted);
        }

        public static Complex<T>[] ComputeFreqDomainSub<T>(Complex<T>[] data, Mode mode, Window window, double dt, out double df, bool withoutUnc = false) where T : IRealNumber<T>, new() {
            int n = data == null ? 0 : data.Length;
            // df = 1/(n*dt) inverts the step relation of ComputeTimeDomainSub, so a round trip on
            // the same n returns the original df.
            df = 1.0 / (n * dt);

            Complex<T>[] orgData = NumLib.IfftShift(window == null ? data : window.Apply<Complex<T>>(data));
            bool onlyRealParts = mode != Mode.Band_Pass_Impulse;
            Complex<T>[] converted;
            if (withoutUnc) {
                converted = NumLib.Fft<T>(orgData, withoutUnc);
            } else {
                converted = UncNumLib.Dft<T>(orgData, onlyRealParts);
            }
            return NumLib.FftShift(converted);
        }

        public static T[] PostProcessTimeDomainData<T>(Complex<T>[] data, Mode mode) where T : IRealNumber<T>, new() {
            int n = data == null ? 0 : data.Length;
            T[] res = new T[n];
            // Band-pass keeps each sample's magnitude, low-pass impulse its real part.
            if (mode == Mode.Band_Pass_Impulse) {
                for (int idx = 0; idx < n; idx++) {
                    res[idx] = data[idx].Abs();
                }
            } else if (mode == Mode.Low_Pass_Impulse) {
                for (int idx = 0; idx < n; idx++) {
                    res[idx] = data[idx].real;
                }
            } else {
                // Low_Pass_Step and any other mode integrate the real part over an axis with step
                // 1, the sample index, rather than dt.
                var time = ComputeScale(n, 1.0);
                T[] orgData = new T[n];
                for (int idx = 0; idx < n; idx++) {
                    orgData[idx] = data[idx].real;
                }
                res = NumLib.Integrate(time, orgData, 1);
            }
            return res;
        }

        public static T[] PostProcessFreqDomainData<T>(T[] data, Mode mode) where T : new() {
            if (mode == Mode.Band_Pass_Impulse) {
                // Band-pass data come back as the same array, not a copy.
                return data;
            }
            int n = data == null ? 0 : data.Length;
            if (n % 2 != 1) throw new Exception("The number of data points must be an odd number");

            // Take only positive freqs or 0~fmax
            int lower_idx = (n - 1) / 2;
            // From a symmetric list of n = 7, lower_idx = 3 and size = 4, keeping 0 Hz through
            // fmax.
            int size = n - lower_idx;
            T[] res = new T[size];
            System.Array.Copy(data, lower_idx, res, 0, size);
            return res;
        }
        #endregion

        #region Time-gating
        /// <summary>
        /// Compute the result of time-gating according to a given frequency-domain data and time-gating settings
        /// </summary>
        /// <typeparam name="T">Real number type</typeparam>
        /// <param name="freq">A frequency list</param>
        /// <param name="data">A frequency-domain data list</param>
        /// <param name="settings">Time-gating settings: transform mode, center, span, delta and gate type</param>
        /// <param name="id">ID to be used for uncertainty computation</param>
        /// <param name="withoutUnc">Compute without uncertainties</param>
        /// <returns>data result of a time-gating process </returns>
        public static Complex<T>[] ComputeGating<T>(double[] freq, Complex<T>[] data, TimeGatingSettings settings, Guid id, bool withoutUnc) where T : IRealNumber<T>, new() {
            return ComputeGating<T>(freq, data, 
                settings.TimeDomainMode, settings.CenterTime, settings.TimeSpan, settings.DeltaTime, settings.GateType, id, withoutUnc);
        }

        public static Complex<T>[] ComputeGating<T>(double[] freq, Complex<T>[] data, 
            Mode mode, double center, double span, double delta, GateType gateType,
            Guid id, bool withoutUnc) where T : IRealNumber<T>, new() {
            // With withoutUnc the data pass through Complex<Number> and back before processing;
            // otherwise the caller's array is used directly.
            Complex<T>[] newData = withoutUnc ? Convert.ToComplex<T>(Convert.ToComplexNumber(data)) : data;

            // compute group-delay and its standard deviation
            double stdGroupDelay;
            double groupDelay = MeanGroupDelay(freq, newData, out stdGroupDelay);
            // The mean group delay is used only when its magnitude exceeds twice its standard
            // deviation, otherwise the offset is 0. Shifting by -offset moves the response towards
            // t = 0, e.g. a 5 ns mean with a 1 ns deviation shifts by 5 ns.
            double gate_center_offset = Math.Abs(groupDelay) > 2.0 * stdGroupDelay ? groupDelay : 0;
            // shift freq-domain-data to the center
            Complex<T>[] newData2 = ShiftFreqDomainData(freq, newData, -gate_center_offset);

            // pre-process freq-data for time-gating
            double[] freq2;
            int n1;
            double df1;
            Complex<T>[] newData3 = PreProcessFreqDomainData(freq, newData2, mode, out freq2, out n1, out df1);
            // The extension adds points beyond the grid, so the time axis gets more and finer
            // samples while df1 stays the grid step.
            Complex<T>[] newData4 = PreProcessFreqDomainDataForTimeGating(freq2, newData3, mode, id, withoutUnc);

            // time-domain
            int n = newData4 == null ? 0 : newData4.Length;
            double dt;
            // No window is applied here, so the gate is the only shaping of the time-domain data.
            Complex<T>[] td = ComputeTimeDomainSub(newData4, mode, null, df1, out dt, withoutUnc);
            double[] time = ComputeScale(n, dt);
            
            // adding a gate (Hann windows) 
            double[] hann = ComputeGateShape(time, center - gate_center_offset, span, delta, gateType);
            // The gate centre is moved by the same offset as the data, so it stays on the shifted
            // response.
            Complex<T>[] gated_td = new Complex<T>[n];
            for (var i = 0; i < n; i++) {
                gated_td[i] = (td[i] * (Complex<T>)hann[i]);
            }

            // back to freq-domain
            double df;
            // The recovered df equals df1, since dt was derived from the same n.
            Complex<T>[] gated_fd = ComputeFreqDomainSub<T>(gated_td, mode, null, dt, out df, withoutUnc);

            // post-process for freq-data
            var gated_fd2 = PostProcessFreqDomainDataAfterTimeGating(gated_fd, mode);
            // The extension points are trimmed first, then in low-pass modes grid and data are
            // both cut to 0 Hz..fmax: 4M+1 points become 2M+1, then M+1.
            var freq3 = PostProcessFreqDomainData(freq2, mode);
            // The gated data are then resampled back onto the caller's frequencies, and the
            // group-delay shift is undone.
            var gated_fd3 = PostProcessFreqDomainData(gated_fd2, mode);

            // frequency re-sampling
            var data_resampled = NumLib.Interpolation2<T>(freq3, gated_fd3, 2, freq);

            // shifting back
            return ShiftFreqDomainData(freq, data_resampled, gate_center_offset);
        }

        public static double MeanGroupDelay<T>(double[] freq, Complex<T>[] data, out double stdGroupDelay) where T : IRealNumber<T>, new() {
            Complex<Number>[] data2 = Convert.ToComplexNumber<T>(data);
            int n = data2.Length;

            Number[] phase = new Number[n];
            for (int idx = 0; idx < n; idx++) {
                phase[idx] = data2[idx].Angle();
            }
            // Only the nominal values of the group delays enter the mean and deviation.
            Number[] groupDelay = PhaseTools.GroupDelay(freq, phase, true);

            // calculate mean
            double sum = 0;
            for (int idx = 0; idx < n; idx++) {
                sum += groupDelay[idx].Value;
            }
            double mean = sum / n;

            // calculate standard deviation
            double sumSq = 0;
            for (int idx = 0; idx < n; idx++) {
                sumSq += Math.Pow(groupDelay[idx].Value - mean, 2);
            }
            // Sample deviation with n-1; a single point gives 0/0 = NaN, which makes the
            // comparison in ComputeGating false and the offset 0.
            stdGroupDelay = Math.Sqrt(sumSq / (n - 1));

            return mean;
        }

        public static Complex<T>[] ShiftFreqDomainData<T>(double[] freq, Complex<T>[] data, double center) where T : IRealNumber<T>, new() {
            // A zero shift returns the input array itself.
            if (center == 0) return data;

            Complex<T>[] shifted = new Complex<T>[data.Length];
            double omega = (-2 * Math.PI) * center;
            Complex<T> twf = new Complex<T>();
            for (var i = 0; i < data.Length; i++) {
                double phi = omega * freq[i];
                // Each point is multiplied by cos(phi) + j sin(phi) with phi = -2*pi*center*f,
                // delaying the time response by center.
                twf.InitDblReIm(Math.Cos(phi), Math.Sin(phi));
                shifted[i] = data[i] * twf;
            }
            return shifted;
        }

        public static Complex<T>[] PreProcessFreqDomainDataForTimeGating<T>(double[] freq, Complex<T>[] data, Mode mode, Guid id, bool withoutUnc) where T : IRealNumber<T>, new() {
            int n = data?.Length ?? 0;
            double f1 = n > 0 ? freq[0] : Double.NaN;
            double f2 = n > 0 ? freq[n - 1] : Double.NaN;
            // df is taken from the first two points, so the grid must be uniform, as
            // PreProcessFreqList makes it.
            double df = n > 1 ? freq[1] - freq[0] : Double.NaN;

            if (mode == Mode.Band_Pass_Impulse) {
                Complex<T>[] res = new Complex<T>[2 * n];
                for (int i = 0; i < n; i++) {
                    res[i] = data[i];

                    // f0 only labels the added point for its uncertainty ID: the first half lies
                    // above f2, the second half below f1.
                    double f0 = i < n / 2 ? (f2 + (i + 1) * df) : (f1 - (n - i) * df);
                    var uncVal = data[n - i - 1];
                    // (1 + |value|)/sqrt(3) is the standard deviation of a uniform distribution
                    // with half-width 1 + |value|.
                    double real_stdunc = (1 + Math.Abs(uncVal.real.Value)) / Math.Sqrt(3);
                    double imag_stdunc = (1 + Math.Abs(uncVal.imag.Value)) / Math.Sqrt(3);
                    Complex<T> err = withoutUnc ? (Complex<T>)0.0 : UnknownFrequencyError<T>(real_stdunc, imag_stdunc, f0, id);

                    res[n + i] = uncVal + err;
                }
                return res;
            } else {
                if (n % 2 != 1) throw new Exception("The number of data points must be an odd number");

                // 1) preserve the number of freq points
                int offset = (n - 1) / 2;
                // Low-pass input must be odd; the output has 2(n-1)+1 points with the data centred
                // at offset (n-1)/2, e.g. n = 5 gives length 9 with data at 2..6.
                Complex<T>[] res = new Complex<T>[2 * (n - 1) + 1];
                System.Array.Copy(data, 0, res, offset, n);

                // 2) evaluate missing freq data
                for (int i = 0; i < offset; i++) {
                    double f0 = f2 + (i + 1) * df;
                    var uncVal = data[n - i - 1];
                    double real_stdunc = (1 + Math.Abs(uncVal.real.Value)) / Math.Sqrt(3);
                    double imag_stdunc = (1 + Math.Abs(uncVal.imag.Value)) / Math.Sqrt(3);
                    Complex<T> err = withoutUnc ? (Complex<T>)0.0 : UnknownFrequencyError<T>(real_stdunc, imag_stdunc, f0, id);

                    // Indices offset+n+i and offset-i-1 are symmetric about the centre n-1 and get
                    // conjugate errors, so conjugate-symmetric input stays so; for n = 5, i = 0
                    // fills 7 and 1, i = 1 fills 8 and 0.
                    res[offset + n + i] = uncVal + err;
                    res[offset - i - 1] = data[i] + err.Conj();
                }

                return res;
            }
        }

        private static Complex<T> UnknownFrequencyError<T>(double stdunc_real, double stdunc_imag, double freq, Guid id) where T : IRealNumber<T>, new() {
            const byte siPrefxExp = 0;
            unchecked {
                // Doubling keeps the low 32 bits even, so the imaginary ID, freq_unique + 1, is
                // odd and never equals a real-part ID; overflow wraps inside unchecked.
                ulong freq_file = (ulong)(long)(freq * 1000.0) * 2;
                ushort freq_factor = (ushort)(freq_file >> 48);
                byte freq_prefix = (byte)(freq_file >> 40);
                byte freq_prefix_base = (byte)(freq_file >> 32);
                uint freq_unique = (uint)(freq_file >> 0);

                // Both parts have nominal value 0, so the error adds only uncertainty.
                T real_err = UncHelper.CreateUncObject<T>(0, stdunc_real, UncIdDefs.ComputeId(id, UncIdDefs.TimeDomainUnknownFrequencyPoint, siPrefxExp, freq_factor, freq_prefix, freq_prefix_base, freq_unique));
                T image_err = UncHelper.CreateUncObject<T>(0, stdunc_imag, UncIdDefs.ComputeId(id, UncIdDefs.TimeDomainUnknownFrequencyPoint, siPrefxExp, freq_factor, freq_prefix, freq_prefix_base, freq_unique + 1));
                return new Complex<T>(real_err, image_err);
            }
        }

        public static double[] PreProcessFreqDomainDataForTimeGating(double[] freq, double[] data, Mode mode) {
            Complex<Number>[] data0 = new Complex<Number>[data.Length];
            for (int i = 0; i < data.Length; i++) {
                data0[i] = (Complex<Number>)data[i];
            }
            // Runs without uncertainties under a new Guid and returns only real parts.
            var res = PreProcessFreqDomainDataForTimeGating<Number>(freq, data0, mode, Guid.NewGuid(), true);
            double[] resd = new double[res.Length];
            for (int i = 0; i < res.Length; i++) {
                resd[i] = res[i].real.Value;
            }
            return resd;
        }

        public static Complex<T>[] PostProcessFreqDomainDataAfterTimeGating<T>(Complex<T>[] data, Mode mode) where T : IRealNumber<T>, new() {
            int n = data == null ? 0 : data.Length;

            if (mode == Mode.Band_Pass_Impulse) {
                // 1) reduce # of data points
                if (n % 2 != 0) throw new Exception("The number of data points must be an even number");
                int n2 = n / 2;
                Complex<T>[] res = new Complex<T>[n2];
                // Band-pass keeps the first half, where the original points were placed.
                System.Array.Copy(data, res, n2);
                return res;
            } else {
                // 1) reduce # of data points
                if (n % 2 != 1) throw new Exception("The number of data points must be an odd number");
                int n2 = (n - 1) / 2 + 1;

                // 2) retrieve a final data
                int offset = (n2 - 1) / 2;
                var res =  new Complex<T>[n2];
                System.Array.Copy(data, offset, res, 0, n2);

                return res;
            }
        }

        public static double[] PostProcessFreqDomainDataAfterTimeGating(double[] data, Mode mode) {
            Complex<Number>[] data0 = new Complex<Number>[data.Length];
            for (int i = 0; i < data.Length; i++) {
                data0[i] = (Complex<Number>)data[i];
            }
            // Imaginary parts of the result are dropped.
            var res = PostProcessFreqDomainDataAfterTimeGating<Number>(data0, mode);
            double[] resd = new double[res.Length];
            for (int i = 0; i < res.Length; i++) {
                resd[i] = res[i].real.Value;
            }
            return resd;
        }

        public static double[] ComputeGateShape(double[] time, double center, double span, double delta, GateType gateType) {
            int n = time == null ? 0 : time.Length;

            if (span <= 0) {
                throw new Exception("Time span must be positive.");
            }
            if (delta < 0) {
                throw new Exception("Delta time must be zero or positive.");
            }
            // span must reach 2*delta so the two transitions cannot overlap.
            if (span < 2 * delta) {
                throw new Exception("Time span must be larger than two times the delta time.");
            }

            double t1 = center - span / 2;
            double t2 = center + span / 2;

            double[] res = new double[n];

            for (int i = 0; i < n; i++) {
                if (time[i] < t1 - delta) {
                    res[i] = 0;
                } else if (time[i] < t1 + delta) {
                    // Rising edge uses half of a Hann bump from t1-delta to t1+3*delta; with t1 =
                    // -5 and delta = 1 the gate at t1 is (1 + cos(-pi/2))/2 = 0.5.
                    res[i] = ComputeHannFilter(time[i], t1 - delta, t1 + 3 * delta);
                } else if (time[i] <= t2 - delta) {
                    res[i] = 1;
                } else if (time[i] < t2 + delta) {
                    // Falling edge mirrors this; with delta = 0 both transitions are empty and the
                    // gate is 1 exactly on [t1, t2].
                    res[i] = ComputeHannFilter(time[i], t2 - 3 * delta, t2 + delta);
                } else {
                    res[i] = 0;
                }
                if (gateType == GateType.Notch) {
                    // Notch gates are 0 inside and 1 outside.
                    res[i] = 1.0 - res[i]; // reverse the Hann filter
                }
            }

            return res;
        }

        private static double ComputeHannFilter(double t, double t1, double t2) {
            if (t1 < t && t < t2) {
                // Raised cosine, 1 at the midpoint of (t1, t2) and 0 at either end.
                return (1.0 + Math.Cos(2.0 * Math.PI * (t - (t1 + t2) / 2.0) / (t2 - t1))) / 2.0;
            } else {
                return 0;
            }
        }
        #endregion
    }
}
