// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): the x and y
// axes of an x-y graph, mapping values to fractions of the plot area.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace NationalInstruments.UI
{
    /// <summary>The grid lines drawn at an axis' divisions.</summary>
    public class ScaleDivisions
    {
        public Color GridColor { get; set; } = Color.Gray;

        public bool GridVisible { get; set; }
    }

    /// <summary>What the x and y axes share: range, mode, scale type, caption and grid.</summary>
    public abstract class Axis
    {
        private Range range = new Range(0, 10);

        public int AutoMinorDivisionFrequency { get; set; } = 2;

        public string Caption { get; set; } = "";

        public ScaleDivisions MajorDivisions { get; } = new ScaleDivisions();

        public ScaleDivisions MinorDivisions { get; } = new ScaleDivisions();

        /// <summary>Fixed keeps <see cref="Range"/>; the others set it from the data of the plots on this axis.</summary>
        public AxisMode Mode { get; set; } = AxisMode.AutoScaleLoose;

        public ScaleType ScaleType { get; set; }

        public bool Visible { get; set; } = true;

        public Range Range
        {
            get { return range; }
            set
            {
                if (value.Minimum != range.Minimum || value.Maximum != range.Maximum)
                {
                    range = value;
                    RangeChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        public event EventHandler RangeChanged;

        internal bool Log => ScaleType == ScaleType.Logarithmic;

        /// <summary>Where <paramref name="value"/> lies in the range, 0 at Minimum and 1 at Maximum.</summary>
        internal double Fraction(double value)
        {
            double min = range.Minimum, max = range.Maximum;
            if (Log && min > 0)
            {
                return (Math.Log10(value) - Math.Log10(min)) / (Math.Log10(max) - Math.Log10(min));
            }
            return (value - min) / (max - min);
        }

        /// <summary>The value at <paramref name="fraction"/> of the range (the inverse of <see cref="Fraction"/>).</summary>
        internal double Value(double fraction)
        {
            double min = range.Minimum, max = range.Maximum;
            if (Log && min > 0)
            {
                return Math.Pow(10, Math.Log10(min) + fraction * (Math.Log10(max) - Math.Log10(min)));
            }
            return min + fraction * (max - min);
        }

        /// <summary>Sets the range from the data's extent, unless the mode is Fixed or there is no finite value.</summary>
        internal void AutoScale(IEnumerable<double> data)
        {
            if (Mode == AxisMode.Fixed)
            {
                return;
            }
            double min = double.PositiveInfinity, max = double.NegativeInfinity;
            foreach (double v in data)
            {
                if (!double.IsNaN(v) && !double.IsInfinity(v) && (!Log || v > 0))
                {
                    min = Math.Min(min, v);
                    max = Math.Max(max, v);
                }
            }
            if (min > max)
            {
                return;
            }
            if (min == max)
            {
                double d = min == 0 ? 1 : Math.Abs(min) / 2;
                min = Log ? min / 10 : min - d;
                max = Log ? max * 10 : max + d;
            }
            if (Mode != AxisMode.AutoScaleExact)
            {
                if (Log)
                {
                    min = Math.Pow(10, Math.Floor(Math.Log10(min)));
                    max = Math.Pow(10, Math.Ceiling(Math.Log10(max)));
                }
                else
                {
                    double step = Step(min, max);
                    min = Math.Floor(min / step) * step;
                    max = Math.Ceiling(max / step) * step;
                }
            }
            Range = new Range(min, max);
        }

        /// <summary>The values of the major divisions: round steps, or decades on a log scale.</summary>
        internal List<double> Divisions()
        {
            var ticks = new List<double>();
            double min = range.Minimum, max = range.Maximum;
            if (!(max > min))
            {
                return ticks;
            }
            if (Log && min > 0)
            {
                for (double e = Math.Ceiling(Math.Log10(min)); e <= Math.Log10(max) && ticks.Count < 20; e++)
                {
                    ticks.Add(Math.Pow(10, e));
                }
                return ticks;
            }
            double step = Step(min, max);
            for (double t = Math.Ceiling(min / step) * step; t <= max + step * 1e-9; t += step)
            {
                ticks.Add(Math.Abs(t) < step * 1e-9 ? 0 : t);
            }
            return ticks;
        }

        /// <summary>A 1, 2 or 5 times a power of ten step giving about five divisions.</summary>
        private static double Step(double min, double max)
        {
            double raw = (max - min) / 5;
            double p = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double f = raw / p;
            return (f < 1.5 ? 1 : f < 3.5 ? 2 : f < 7.5 ? 5 : 10) * p;
        }
    }

    /// <summary>An x axis of an x-y graph.</summary>
    public class XAxis : Axis
    {
        public XAxis()
        {
            Mode = AxisMode.AutoScaleExact;
        }

        public NumericFormatMode EditRangeNumericFormatMode { get; set; }
    }

    /// <summary>A y axis of an x-y graph, on the left or the right.</summary>
    public class YAxis : Axis
    {
        public ScaleInteractionMode InteractionMode { get; set; }

        public YAxisPosition Position { get; set; }
    }
}
