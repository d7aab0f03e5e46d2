// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): the plots of
// an x-y graph; each keeps the data it is given and draws it as a line.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace NationalInstruments.UI
{
    /// <summary>A data series of an x-y graph, on one x and one y axis.</summary>
    public class XYPlot
    {
        private double[] x = new double[0];
        private double[] y = new double[0];

        public object Tag { get; set; }

        public XAxis XAxis { get; set; }

        public YAxis YAxis { get; set; }

        /// <summary>The graph the plot was added to; told when the data change.</summary>
        internal Action Changed { get; set; }

        public double[] GetXData()
        {
            return (double[])x.Clone();
        }

        /// <summary>Replaces the data; pairs up to the shorter array's length.</summary>
        public void PlotXY(double[] xData, double[] yData)
        {
            int n = Math.Min(xData.Length, yData.Length);
            x = new double[n];
            y = new double[n];
            System.Array.Copy(xData, x, n);
            System.Array.Copy(yData, y, n);
            Changed?.Invoke();
        }

        internal void ClearData()
        {
            PlotXY(new double[0], new double[0]);
        }

        internal double[] X => x;

        internal double[] Y => y;
    }

    /// <summary>An x-y plot drawn as a polyline, with plus markers and an optional fill to a base.</summary>
    public class ScatterPlot : XYPlot
    {
        public XYPlot BasePlot { get; set; }

        public double BaseYValue { get; set; }

        public XYPlotFillBase FillBase { get; set; }

        public PlotFillMode FillMode { get; set; }

        public Color FillToBaseColor { get; set; } = Color.Gray;

        public Color LineColor { get; set; } = Color.Red;

        public ColorPrecedence LineColorPrecedence { get; set; }

        public LineStyle LineStyle { get; set; }

        public LineStyle LineToBaseStyle { get; set; }

        public float LineWidth { get; set; } = 1;

        public Color PointColor { get; set; } = Color.Red;

        public PointStyle PointStyle { get; set; }

        /// <summary>Non-finite values break the line; kept for callers, they always do here.</summary>
        public bool ProcessSpecialValues { get; set; }

        /// <summary>Whether cursors may snap to this plot's points.</summary>
        public bool Snappable { get; set; } = true;

        /// <summary>Draws the plot; <paramref name="map"/> turns a data point into pixels, or null when it cannot be shown.</summary>
        internal void Draw(Graphics g, Func<XYPlot, double, double, PointF?> map)
        {
            if (FillMode == PlotFillMode.FillToBase)
            {
                DrawFill(g, map);
            }
            var points = new PointF?[X.Length];
            for (int i = 0; i < X.Length; i++)
            {
                points[i] = map(this, X[i], Y[i]);
            }
            if (LineStyle != LineStyle.None)
            {
                using (var pen = new Pen(LineColor, LineWidth))
                {
                    pen.DashStyle = LineStyle == LineStyle.Dash ? DashStyle.Dash : LineStyle == LineStyle.Dot ? DashStyle.Dot : DashStyle.Solid;
                    var run = new List<PointF>();
                    for (int i = 0; i <= points.Length; i++)
                    {
                        if (i < points.Length && points[i].HasValue)
                        {
                            run.Add(points[i].Value);
                            continue;
                        }
                        if (run.Count > 1)
                        {
                            g.DrawLines(pen, run.ToArray());
                        }
                        run.Clear();
                    }
                }
            }
            if (PointStyle == PointStyle.Plus)
            {
                using (var pen = new Pen(PointColor))
                {
                    foreach (PointF? p in points)
                    {
                        if (p.HasValue)
                        {
                            g.DrawLine(pen, p.Value.X - 4, p.Value.Y, p.Value.X + 4, p.Value.Y);
                            g.DrawLine(pen, p.Value.X, p.Value.Y - 4, p.Value.X, p.Value.Y + 4);
                        }
                    }
                }
            }
        }

        /// <summary>Fills between this plot and its base plot (point by point) or the base y value.</summary>
        private void DrawFill(Graphics g, Func<XYPlot, double, double, PointF?> map)
        {
            bool toPlot = FillBase == XYPlotFillBase.ReferenceLine && BasePlot != null;
            int n = toPlot ? Math.Min(X.Length, BasePlot.X.Length) : X.Length;
            using (var brush = new SolidBrush(FillToBaseColor))
            {
                for (int i = 0; i + 1 < n; i++)
                {
                    PointF? a = map(this, X[i], Y[i]), b = map(this, X[i + 1], Y[i + 1]);
                    PointF? c = toPlot ? map(this, BasePlot.X[i + 1], BasePlot.Y[i + 1]) : map(this, X[i + 1], BaseYValue);
                    PointF? d = toPlot ? map(this, BasePlot.X[i], BasePlot.Y[i]) : map(this, X[i], BaseYValue);
                    if (a.HasValue && b.HasValue && c.HasValue && d.HasValue)
                    {
                        g.FillPolygon(brush, new[] { a.Value, b.Value, c.Value, d.Value });
                    }
                }
            }
        }
    }
}
