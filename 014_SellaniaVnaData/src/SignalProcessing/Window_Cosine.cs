namespace Sellania.Vna.Data.SignalProcessing {
    /// <summary>
    /// The Triangle i.e. Bartlett window
    /// </summary>
    public class TriangleWindow : Window {
        public TriangleWindow() { }

        /// <summary>Applies the window w[k] = 1 - |2k/(N-1) - 1| to an array of N values</summary>
        /// <param name="data">data values</param>
        /// <returns>windowed data</returns>
        public override T[] Apply<T>(T[] data) {
            return Scale(data, x => 1.0 - System.Math.Abs(x));
        }
    }

    /// <summary>
    /// The general cosine window
    /// </summary>
    public class GeneralCosineWindow : Window {
        /// <summary>
        /// An array containing the coefficients
        /// </summary>
        public double[] Coefficients { get; internal set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public GeneralCosineWindow() {
            // A single coefficient of 1 gives a constant weight of 1, so the default cosine window
            // leaves data unscaled.
            Coefficients = new double[] { 1 };
        }

        /// <summary>
        /// Constructor with coefficients as the parameter
        /// </summary>
        public GeneralCosineWindow(double[] coefficients) {
            // The array is stored as given, not copied, so later changes by the caller show
            // through.
            Coefficients = coefficients;
        }

        /// <summary>Applies the window w[k] = sum_m (-1)^m a_m cos(2 pi m k/(N-1)) to an array of N values</summary>
        /// <param name="data">data values</param>
        /// <returns>windowed data</returns>
        public override T[] Apply<T>(T[] data) {
            return Scale(data, x => {
                // x = 2k/(N-1) - 1, so 2 pi m k/(N-1) = pi m (x + 1).
                double w = 0;
                for (int m = 0; m < Coefficients.Length; m++)
                    w += (m % 2 == 0 ? 1 : -1) * Coefficients[m] * System.Math.Cos(System.Math.PI * m * (x + 1));
                return w;
            });
        }
    }

    /// <summary>
    /// The Hann window
    /// </summary>
    public class HannWindow : GeneralCosineWindow {
        public HannWindow() {
            // Coefficients sum to 1, so the window peaks at 1 in the middle and falls to 0 at the
            // ends.
            Coefficients = new double[] { 0.5, 0.5 };
        }
    }

    /// <summary>
    /// The Hamming window
    /// </summary>
    public class HammingWindow : GeneralCosineWindow {
        public HammingWindow() {
            // Coefficients sum to 1 but do not cancel, so the ends stay at 0.54 - 0.46 = 0.08
            // rather than 0.
            Coefficients = new double[] { 0.54, 0.46 };
        }
    }

    /// <summary>
    /// The Blackman window
    /// </summary>
    public class BlackmanWindow : GeneralCosineWindow {
        public BlackmanWindow() {
            // Coefficients sum to 1, and 0.42 - 0.50 + 0.08 = 0, so the window reaches zero at the
            // edges.
            Coefficients = new double[] { 0.42, 0.50, 0.08 };
        }
    }

    /// <summary>
    /// The Blackman-Harris window
    /// </summary>
    public class BlackmanHarrisWindow : GeneralCosineWindow {
        public BlackmanHarrisWindow() {
            Coefficients = new double[] { 0.35875, 0.48829, 0.14128, 0.01168 };
        }
    }

    /// <summary>
    /// The Blackman-Nuttall window
    /// </summary>
    public class BlackmanNuttallWindow : GeneralCosineWindow {
        public BlackmanNuttallWindow() {
            Coefficients = new double[] { 0.3635819, 0.4891775, 0.1365995, 0.0106411 };
        }
    }

    /// <summary>
    /// The Exact-Blackman window
    /// </summary>
    public class ExactBlackmanWindow : GeneralCosineWindow {
        public ExactBlackmanWindow() {
            Coefficients = new double[] { 0.4265907136715391, 0.4965606190885641, 0.07684866723989682 };
        }
    }

    /// <summary>
    /// The Flat-Top window
    /// </summary>
    public class FlatTopWindow : GeneralCosineWindow {
        public FlatTopWindow() {
			// These five terms sum to about 1.0, so the peak weight stays near unity.
			Coefficients = new double[] { 0.21557895, 0.41663158, 0.277263158, 0.083578947, 0.006947368 };
        }
    }
}
