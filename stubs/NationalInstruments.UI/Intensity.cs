// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): the parts of
// an intensity graph (a grid of values shown as colours): colour scale, axes, plot and cursor.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace NationalInstruments.UI
{
    /// <summary>Colours at given values; colours between two values are mixed linearly.</summary>
    public class ColorMap
    {
        private readonly SortedList<double, Color> map = new SortedList<double, Color>();

        public void Add(double value, Color color)
        {
            map[value] = color;
        }

        internal int Count => map.Count;

        /// <summary>The colour at <paramref name="value"/>, which lies within the first and last values.</summary>
        internal Color ColorAt(double value)
        {
            IList<double> keys = map.Keys;
            int i = 1;
            while (i < keys.Count - 1 && keys[i] < value)
            {
                i++;
            }
            if (keys.Count == 1)
            {
                return map.Values[0];
            }
            double t = (value - keys[i - 1]) / (keys[i] - keys[i - 1]);
            t = Math.Max(0, Math.Min(1, t));
            Color a = map.Values[i - 1], b = map.Values[i];
            return Color.FromArgb((int)(a.R + t * (b.R - a.R)), (int)(a.G + t * (b.G - a.G)), (int)(a.B + t * (b.B - a.B)));
        }
    }

    /// <summary>Maps values to colours: the colour map inside the map's values, Low and High colours outside.</summary>
    public class ColorScale
    {
        public string Caption { get; set; } = "";

        public Color CaptionBackColor { get; set; } = Color.Transparent;

        public Font CaptionFont { get; set; }

        public ColorMap ColorMap { get; } = new ColorMap();

        public Color HighColor { get; set; } = Color.White;

        public Color LowColor { get; set; } = Color.Black;

        public Range Range { get; set; } = new Range(0, 100);

        public VerticalCaptionOrientation RightCaptionOrientation { get; set; }

        public bool Visible { get; set; } = true;

        internal Color ColorOf(double value)
        {
            if (double.IsNaN(value))
            {
                return Color.Transparent;
            }
            if (ColorMap.Count == 0)
            {
                double t = Math.Max(0, Math.Min(1, (value - Range.Minimum) / (Range.Maximum - Range.Minimum)));
                return Color.FromArgb((int)(LowColor.R + t * (HighColor.R - LowColor.R)), (int)(LowColor.G + t * (HighColor.G - LowColor.G)),
                    (int)(LowColor.B + t * (HighColor.B - LowColor.B)));
            }
            return ColorMap.ColorAt(value);
        }
    }

    public class IntensityXAxis
    {
        public XAxisPosition CaptionPosition { get; set; }

        public NumericFormatMode EditRangeNumericFormatMode { get; set; }

        public XAxisPosition Position { get; set; }

        public bool Visible { get; set; } = true;
    }

    public class IntensityYAxis
    {
        public NumericFormatMode EditRangeNumericFormatMode { get; set; }

        /// <summary>The first row on top rather than at the bottom.</summary>
        public bool Inverted { get; set; }

        public bool Visible { get; set; } = true;
    }

    /// <summary>A grid of values z[x, y] at x = x0 + i dx, y = y0 + j dy.</summary>
    public class IntensityPlot
    {
        public ColorScale ColorScale { get; set; }

        public IntensityXAxis XAxis { get; set; }

        public IntensityYAxis YAxis { get; set; }

        internal double[,] Z { get; private set; } = new double[0, 0];

        internal double X0 { get; private set; }

        internal double Dx { get; private set; } = 1;

        internal double Y0 { get; private set; }

        internal double Dy { get; private set; } = 1;

        /// <summary>The graph the plot was added to; told when the data change.</summary>
        internal Action Changed { get; set; }

        /// <summary>Replaces the data; with <paramref name="transpose"/> the first index of <paramref name="z"/> is y.</summary>
        public void Plot(double[,] z, double xStart, double xIncrement, double yStart, double yIncrement, bool transpose)
        {
            int nx = z.GetLength(transpose ? 1 : 0), ny = z.GetLength(transpose ? 0 : 1);
            var data = new double[nx, ny];
            for (int i = 0; i < nx; i++)
            {
                for (int j = 0; j < ny; j++)
                {
                    data[i, j] = transpose ? z[j, i] : z[i, j];
                }
            }
            Z = data;
            X0 = xStart;
            Dx = xIncrement;
            Y0 = yStart;
            Dy = yIncrement;
            Changed?.Invoke();
        }

        public void ClearData()
        {
            Plot(new double[0, 0], 0, 1, 0, 1, false);
        }
    }

    /// <summary>A cursor on a cell of an intensity plot; every move raises AfterMove.</summary>
    public class IntensityCursor : Component, ISupportInitialize
    {
        private double x, y;

        public event AfterMoveIntensityCursorEventHandler AfterMove;

        public Color Color { get; set; } = Color.Black;

        public IntensityCursorLabelDisplay LabelDisplay { get; set; }

        public FormatString LabelXFormat { get; set; } = new FormatString(FormatStringMode.Numeric, "G5");

        public FormatString LabelYFormat { get; set; } = new FormatString(FormatStringMode.Numeric, "G5");

        public FormatString LabelZFormat { get; set; } = new FormatString(FormatStringMode.Numeric, "G5");

        public IntensityPlot Plot { get; set; }

        public bool Visible { get; set; } = true;

        /// <summary>The graph the cursor was added to; told when it moves.</summary>
        internal Action Changed { get; set; }

        public double XPosition
        {
            get { return x; }
            set { Move(value, y); }
        }

        public double YPosition
        {
            get { return y; }
            set { Move(x, value); }
        }

        public void MoveNextX() => Step(1, 0);

        public void MovePreviousX() => Step(-1, 0);

        public void MoveNextY() => Step(0, 1);

        public void MovePreviousY() => Step(0, -1);

        /// <summary>Moves one cell, staying inside the plot's data.</summary>
        private void Step(int di, int dj)
        {
            if (Plot == null || Plot.Z.Length == 0)
            {
                return;
            }
            int i = (int)Math.Round((x - Plot.X0) / Plot.Dx) + di, j = (int)Math.Round((y - Plot.Y0) / Plot.Dy) + dj;
            i = Math.Max(0, Math.Min(Plot.Z.GetLength(0) - 1, i));
            j = Math.Max(0, Math.Min(Plot.Z.GetLength(1) - 1, j));
            Move(Plot.X0 + i * Plot.Dx, Plot.Y0 + j * Plot.Dy);
        }

        private void Move(double newX, double newY)
        {
            x = newX;
            y = newY;
            Changed?.Invoke();
            AfterMove?.Invoke(this, new AfterMoveIntensityCursorEventArgs());
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
