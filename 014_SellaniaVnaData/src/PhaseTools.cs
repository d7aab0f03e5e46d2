using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    public static partial class PhaseTools
    {
        #region Phase wrapping and unwrapping
        /// <summary>
        /// Unwrap an array of phases by adding multiples of 2*PI.
        /// </summary>
        /// <param name="p">Numeric array of wrapped phase</param>
        /// <returns>New array of unwrapped phase</returns>

        public static T[] Unwrap<T>(T[] p) where T : IRealNumber<T>, new() { return NumLib.UnwrapPhase(p); }
        /// <summary>
        /// Unwrap an array of phases by adding multiples of 2*PI.
        /// </summary>
        /// <param name="p">Numeric array of wrapped phase</param>
        /// <returns>New array of unwrapped phase</returns>
        public static double[] Unwrap(double[] p) { return NumLib.UnwrapPhase(p); }

        /// <summary>
        /// Wrap an array of phases to be restricted in the interval (-PI,PI] by adding multiples of 2*PI.
        /// </summary>
        /// <param name="p">Numeric array of unwrapped phase</param>
        /// <returns>New array of wrapped phase</returns>
        public static T[] Wrap<T>(T[] p) where T : IRealNumber<T>, new() { return NumLib.WrapPhase(p); }

        /// <summary>
        /// Wrap an array of phases to be restricted in the interval (-PI,PI] by adding multiples of 2*PI.
        /// </summary>
        /// <param name="p">Numeric array of unwrapped phase</param>
        /// <returns>New array of wrapped phase</returns>
        public static double[] Wrap(double[] p) { return NumLib.WrapPhase(p); }

        /// <summary>
        /// Wrap a phase to be restricted in the interval (-PI,PI] by adding multiples of 2*PI.
        /// </summary>
        /// <param name="p">Unwrapped phase number</param>
        /// <returns>Wrapped phase number</returns>
        public static T Wrap<T>(T p) where T : IRealNumber<T>, new() { return NumLib.WrapPhase(p); }

        /// <summary>
        /// Wrap a phase to be restricted in the interval (-PI,PI] by adding multiples of 2*PI.
        /// </summary>
        /// <param name="p">Unwrapped phase</param>
        /// <returns>Wrapped phase</returns>
        public static double Wrap(double p) { return NumLib.WrapPhase(p); }
        #endregion

        #region deprecated functions
        /// <summary>
        /// This function is deprecated and will not be supported in coming versions.
        /// Unwrap phase and correct for waveguide cut-off. Unwrapped
        /// phase is preferred over others, e.g. +359 -> -1 or -1357 -> -357.
        /// Correct high pass filter properties by scaling delay times
        /// automatically.
        /// </summary>
        /// <param name="freq">Frequency array of complex number</param>
        /// <param name="phase">Phase array of complex number</param>
        /// <param name="fc">Cut-off frequency of waveguide</param>
        /// <param name="auto_fc">detect cut-off frequency</param>
        /// <returns>result phase array</returns>
        public static T[] Unwrap<T>(double[] freq, T[] phase, double fc = 0, bool auto_fc = false) where T : IRealNumber<T>, new()
        {
            // The detected cut-off and overshoot are discarded. Use the overload with out
            // parameters to get them.
            double new_fc;
            double overshoot;
            return Unwrap(freq, phase, fc, auto_fc, out new_fc, out overshoot);
        }

        /// <summary>
        /// Converts frequency to f·sqrt(1 − fc²/f²), so phase scaled by delay becomes linear near
        /// cut-off. For example, f = 10 and fc = 6 give 10·sqrt(1 − 0.36) = 8.
        /// </summary>
        internal static double[] CutoffCorrectedFrequency(double[] freq, double fc)
        {
            // A null frequency array gives an empty result when fc > 0, and is returned as null
            // otherwise.
            int n = freq != null ? freq.Length : 0;
            double[] qfreq;
            // With fc of zero or below, no correction is applied and the input array itself is
            // returned, not a copy, so writing to the result changes the caller's data.
            if (fc > 0) {
                qfreq = new double[n];
                double fc2 = fc * fc; // fc squared
                // A frequency below fc gives a negative square root argument and so NaN. A
                // frequency equal to fc gives 0.
                for (int i = 0; i < n; i++)
                    qfreq[i] = freq[i] * System.Math.Sqrt(1 - fc2 / (freq[i] * freq[i]));
            } else {
                qfreq = freq;
            }
            return qfreq;
        }
        #endregion
    }
}
