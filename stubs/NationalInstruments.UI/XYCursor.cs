// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): a cursor of
// an x-y graph that moves over its plot's data points and raises AfterMove.
using System;
using System.ComponentModel;

namespace NationalInstruments.UI
{
    /// <summary>A cross-hair cursor snapped to a data point of <see cref="Plot"/>.</summary>
    public class XYCursor : Component, ISupportInitialize
    {
        private int index = -1;

        public event AfterMoveXYCursorEventHandler AfterMove;

        public bool LabelVisible { get; set; }

        public FormatString LabelXFormat { get; set; } = new FormatString(FormatStringMode.Numeric, "G5");

        public FormatString LabelYFormat { get; set; } = new FormatString(FormatStringMode.Numeric, "G5");

        public LineStyle LineStyle { get; set; }

        private XYPlot plot;

        /// <summary>The plot the cursor moves on; another plot leaves the cursor on no point.</summary>
        public XYPlot Plot
        {
            get { return plot; }
            set
            {
                if (value != plot)
                {
                    plot = value;
                    index = -1;
                }
            }
        }

        public CursorSnapMode SnapMode { get; set; }

        public bool Visible { get; set; } = true;

        public double XPosition { get; private set; } = double.NaN;

        internal double YPosition { get; private set; } = double.NaN;

        /// <summary>The graph the cursor was added to; told when it moves.</summary>
        internal Action Changed { get; set; }

        /// <summary>The index of the data point the cursor is on, or -1.</summary>
        public int GetCurrentIndex()
        {
            return Plot != null && index < Plot.X.Length ? index : -1;
        }

        /// <summary>Moves to the data point at <paramref name="index"/> of <see cref="Plot"/>.</summary>
        /// <exception cref="InvalidOperationException">there is no plot</exception>
        /// <exception cref="ArgumentOutOfRangeException">the plot has no such point</exception>
        public void MoveCursor(int index)
        {
            if (Plot == null)
            {
                throw new InvalidOperationException("The cursor has no plot.");
            }
            if (index < 0 || index >= Plot.X.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            this.index = index;
            XPosition = Plot.X[index];
            YPosition = Plot.Y[index];
            Changed?.Invoke();
            AfterMove?.Invoke(this, new AfterMoveXYCursorEventArgs());
        }

        /// <summary>Moves to the data point nearest in x to <paramref name="x"/> (y only breaks ties).</summary>
        public void MoveCursor(double x, double y)
        {
            if (Plot == null || Plot.X.Length == 0)
            {
                throw new InvalidOperationException("The cursor has no data to move on.");
            }
            int best = 0;
            for (int i = 1; i < Plot.X.Length; i++)
            {
                double d = Math.Abs(Plot.X[i] - x), db = Math.Abs(Plot.X[best] - x);
                if (d < db || (d == db && Math.Abs(Plot.Y[i] - y) < Math.Abs(Plot.Y[best] - y)))
                {
                    best = i;
                }
            }
            MoveCursor(best);
        }

        public void MoveNext()
        {
            if (Plot != null && index + 1 < Plot.X.Length)
            {
                MoveCursor(index + 1);
            }
        }

        public void MovePrevious()
        {
            if (Plot != null && index > 0 && index - 1 < Plot.X.Length)
            {
                MoveCursor(index - 1);
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
