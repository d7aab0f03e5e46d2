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
