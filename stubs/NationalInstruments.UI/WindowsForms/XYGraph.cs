// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): the x-y graph
// control, drawing its plots as lines over a grid, with cursors that the mouse can drag.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>A graph of x-y plots on x and y axes; autoscaled axes follow the data.</summary>
    public class XYGraph : Control, ISupportInitialize
    {
        private bool initializing;
        private XYCursor dragged;

        public XYGraph()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Control;
            XAxes = new ItemCollection<XAxis>(a => a.RangeChanged += (s, e) => XAxisRangeChanged?.Invoke(this, new XAxisEventArgs()), DataChanged);
            YAxes = new ItemCollection<YAxis>(null, DataChanged);
            Cursors = new ItemCollection<XYCursor>(c => c.Changed = Invalidate, Invalidate);
        }

        public ItemCollection<XAxis> XAxes { get; }

        public ItemCollection<YAxis> YAxes { get; }

        public ItemCollection<XYCursor> Cursors { get; }

        public GraphInteractionModes InteractionMode { get; set; }

        public Color PlotAreaColor { get; set; } = Color.Black;

        public event XAxisEventHandler XAxisRangeChanged;

        /// <summary>The plots of the graph, drawn in this order.</summary>
        internal virtual IEnumerable<XYPlot> AllPlots => Enumerable.Empty<XYPlot>();

        /// <summary>Removes the data of every plot; the plots stay.</summary>
        public void ClearData()
        {
            foreach (XYPlot p in AllPlots.ToList())
            {
                p.ClearData();
            }
        }

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            DataChanged();
        }

        /// <summary>Rescales the autoscaled axes to the data and redraws.</summary>
        internal void DataChanged()
        {
            if (initializing)
            {
                return;
            }
            foreach (XAxis a in XAxes)
            {
                a.AutoScale(AllPlots.Where(p => XAxisOf(p) == a).SelectMany(p => p.X));
            }
            foreach (YAxis a in YAxes)
            {
                a.AutoScale(AllPlots.Where(p => YAxisOf(p) == a).SelectMany(p => p.Y));
            }
            Invalidate();
        }

        private XAxis XAxisOf(XYPlot p) => p.XAxis ?? (XAxes.Count > 0 ? XAxes[0] : null);

        private YAxis YAxisOf(XYPlot p) => p.YAxis ?? (YAxes.Count > 0 ? YAxes[0] : null);

        /// <summary>The plot area: the control less room for tick labels and captions.</summary>
        private Rectangle PlotArea
        {
            get
            {
                int right = YAxes.Any(a => a.Visible && a.Position == YAxisPosition.Right) ? 60 : 25;
                var r = new Rectangle(75, 10, ClientSize.Width - 75 - right, ClientSize.Height - 10 - 40);
                return r.Width > 0 && r.Height > 0 ? r : new Rectangle(0, 0, 1, 1);
            }
        }

        /// <summary>The pixel of a data point of plot <paramref name="p"/>, or null when it cannot be shown.</summary>
        private PointF? Map(XYPlot p, double x, double y)
        {
            XAxis xa = XAxisOf(p);
            YAxis ya = YAxisOf(p);
            if (xa == null || ya == null || double.IsNaN(x) || double.IsInfinity(x) || double.IsNaN(y) || double.IsInfinity(y)
                || (xa.Log && x <= 0) || (ya.Log && y <= 0))
            {
                return null;
            }
            Rectangle r = PlotArea;
            double fx = Math.Max(-10, Math.Min(11, xa.Fraction(x))), fy = Math.Max(-10, Math.Min(11, ya.Fraction(y)));
            return new PointF((float)(r.Left + fx * r.Width), (float)(r.Bottom - fy * r.Height));
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            Rectangle r = PlotArea;
            using (var area = new SolidBrush(PlotAreaColor))
            {
                g.FillRectangle(area, r);
            }
            // This stub draws only the first x axis, whether or not it is visible, unlike
            // Measurement Studio, which draws each visible x axis.
            if (XAxes.Count > 0)
            {
                XAxis a = XAxes[0];
                foreach (double t in a.Divisions())
                {
                    float px = (float)(r.Left + a.Fraction(t) * r.Width);
                    if (a.MajorDivisions.GridVisible)
                    {
                        using (var pen = new Pen(a.MajorDivisions.GridColor))
                        {
                            g.DrawLine(pen, px, r.Top, px, r.Bottom);
                        }
                    }
                    string s = t.ToString("G4");
                    g.DrawString(s, Font, Brushes.Black, px - g.MeasureString(s, Font).Width / 2, r.Bottom + 3);
                }
                var center = new StringFormat { Alignment = StringAlignment.Center };
                g.DrawString(a.Caption, Font, Brushes.Black, new RectangleF(r.Left, r.Bottom + 20, r.Width, 18), center);
            }
            foreach (YAxis a in YAxes.Where(y => y.Visible))
            {
                bool right = a.Position == YAxisPosition.Right;
                foreach (double t in a.Divisions())
                {
                    float py = (float)(r.Bottom - a.Fraction(t) * r.Height);
                    if (a.MajorDivisions.GridVisible)
                    {
                        using (var pen = new Pen(a.MajorDivisions.GridColor))
                        {
                            g.DrawLine(pen, r.Left, py, r.Right, py);
                        }
                    }
                    string s = t.ToString("G4");
                    SizeF size = g.MeasureString(s, Font);
                    g.DrawString(s, Font, Brushes.Black, right ? r.Right + 3 : r.Left - size.Width - 3, py - size.Height / 2);
                }
                GraphicsState rotated = g.Save();
                g.TranslateTransform(right ? r.Right + 42 : 2, r.Top + r.Height / 2f);
                g.RotateTransform(-90);
                g.DrawString(a.Caption, Font, Brushes.Black, 0, 0, new StringFormat { Alignment = StringAlignment.Center });
                g.Restore(rotated);
            }
            g.DrawRectangle(Pens.Gray, r);
            GraphicsState state = g.Save();
            g.SetClip(r);
            foreach (XYPlot p in AllPlots)
            {
                (p as ScatterPlot)?.Draw(g, Map);
            }
            foreach (XYCursor c in Cursors)
            {
                DrawCursor(g, c, r);
            }
            g.Restore(state);
        }

        /// <summary>Draws a visible cursor on a point as cross-hair lines, with an x, y label when asked.</summary>
        private void DrawCursor(Graphics g, XYCursor c, Rectangle r)
        {
            if (!c.Visible || c.GetCurrentIndex() < 0)
            {
                return;
            }
            PointF? p = Map(c.Plot, c.XPosition, c.YPosition);
            if (!p.HasValue)
            {
                return;
            }
            using (var pen = new Pen(Color.DimGray) { DashStyle = c.LineStyle == LineStyle.Dash ? DashStyle.Dash : DashStyle.Solid })
            {
                g.DrawLine(pen, p.Value.X, r.Top, p.Value.X, r.Bottom);
                g.DrawLine(pen, r.Left, p.Value.Y, r.Right, p.Value.Y);
            }
            if (c.LabelVisible)
            {
                string s = c.LabelXFormat.FormatDouble(c.XPosition) + ", " + c.LabelYFormat.FormatDouble(c.YPosition);
                g.DrawString(s, Font, Brushes.Black, p.Value.X + 3, p.Value.Y - Font.Height - 2);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            if (e.Button == MouseButtons.Left && (InteractionMode & GraphInteractionModes.DragCursor) != 0)
            {
                // In this stub a left click anywhere picks the visible cursor nearest the click in
                // x and jumps it there; Measurement Studio drags only a cursor whose lines are
                // grabbed.
                dragged = Cursors.Where(c => c.Visible && c.GetCurrentIndex() >= 0)
                    .OrderBy(c => Math.Abs((Map(c.Plot, c.XPosition, c.YPosition)?.X ?? float.MaxValue) - e.X)).FirstOrDefault();
                MoveDragged(e);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            MoveDragged(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            dragged = null;
        }

        /// <summary>Moves the dragged cursor to the point nearest the mouse.</summary>
        private void MoveDragged(MouseEventArgs e)
        {
            if (dragged?.Plot == null)
            {
                return;
            }
            Rectangle r = PlotArea;
            dragged.MoveCursor(XAxisOf(dragged.Plot).Value((e.X - r.Left) / (double)r.Width),
                YAxisOf(dragged.Plot).Value((r.Bottom - e.Y) / (double)r.Height));
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return (keyData & Keys.KeyCode) is Keys.Left or Keys.Right or Keys.Up or Keys.Down || base.IsInputKey(keyData);
        }
    }

    /// <summary>An x-y graph of scatter plots.</summary>
    public class ScatterGraph : XYGraph
    {
        public ScatterGraph()
        {
            Plots = new ItemCollection<ScatterPlot>(p => p.Changed = DataChanged, DataChanged);
        }

        public ItemCollection<ScatterPlot> Plots { get; }

        internal override IEnumerable<XYPlot> AllPlots => Plots;
    }
}
