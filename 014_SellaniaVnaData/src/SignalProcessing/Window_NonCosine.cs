namespace Sellania.Vna.Data.SignalProcessing {
    /// <summary>
    /// The Kaiser window
    /// </summary>
    public class KaiserWindow : Window {
        /// <summary>
        /// Beta value of the window function
        /// </summary>
        public double Beta { get; internal set; }

        public KaiserWindow() {
            // A beta of 0 makes the Kaiser window flat, the same as applying no taper.
            Beta = 0;
        }

        public KaiserWindow(double beta) {
            Beta = beta;
        }

        /// <summary>Applies the window w[k] = I0(beta sqrt(1 - (2k/(N-1) - 1)^2)) / I0(beta) to an array of N values</summary>
        /// <param name="data">data values</param>
        /// <returns>windowed data</returns>
        public override T[] Apply<T>(T[] data) {
            return Scale(data, x => BesselI0(Beta * System.Math.Sqrt(System.Math.Max(0, 1 - x * x))) / BesselI0(Beta));
        }

        /// <summary>Modified Bessel function of the first kind and order 0 (power series)</summary>
        private static double BesselI0(double x) {
            double sum = 1, term = 1, q = x * x / 4;
            for (int k = 1; k < 500 && term > 1e-17 * sum; k++) {
                term *= q / ((double)k * k);
                sum += term;
            }
            return sum;
        }
    }

    /// <summary>
    /// Minimum Kaiser-Bessel window
    /// </summary>
    public class MinimumKaiserWindow : KaiserWindow {
        public MinimumKaiserWindow() {
            Beta = 0;
        }
    }

    /// <summary>
    /// Normal Kaiser-Bessel window
    /// </summary>
    public class NormalKaiserWindow : KaiserWindow {
        public NormalKaiserWindow() {
            // Larger beta narrows the taper and lowers sidelobes at the cost of a wider main lobe.
            Beta = 6;
        }
    }

    /// <summary>
    /// Maximum Kaiser-Bessel window
    /// </summary>
    public class MaximumKaiserWindow : KaiserWindow {
        public MaximumKaiserWindow() {
            // This is the steepest of the three preset tapers in this file.
            Beta = 13;
        }
    }
}
