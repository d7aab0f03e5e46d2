// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): the intensity
// graph control, drawing a plot's grid of values as coloured cells beside its colour scale.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>A graph of intensity plots: one coloured cell per value, with cursors on cells.</summary>
    public class IntensityGraph : Control, ISupportInitialize
    {
        public IntensityGraph()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            BackColor = SystemColors.Control;
            ColorScales = new ItemCollection<ColorScale>(null, Invalidate);
            Cursors = new ItemCollection<IntensityCursor>(c => c.Changed = Invalidate, Invalidate);
            Plots = new ItemCollection<IntensityPlot>(p => p.Changed = Invalidate, Invalidate);
            XAxes = new ItemCollection<IntensityXAxis>(null, Invalidate);
            YAxes = new ItemCollection<IntensityYAxis>(null, Invalidate);
        }

        public ItemCollection<ColorScale> ColorScales { get; }

        public ItemCollection<IntensityCursor> Cursors { get; }

        public ItemCollection<IntensityPlot> Plots { get; }

        public ItemCollection<IntensityXAxis> XAxes { get; }

        public ItemCollection<IntensityYAxis> YAxes { get; }

        public Color PlotAreaColor { get; set; } = Color.Black;

        public void BeginInit()
        {
        }

        public void EndInit()
        {
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            ColorScale scale = ColorScales.Count > 0 ? ColorScales[0] : null;
            bool showScale = scale != null && scale.Visible;
            var r = new Rectangle(5, 5, Math.Max(1, ClientSize.Width - (showScale ? 90 : 10)), Math.Max(1, ClientSize.Height - 10));
            using (var area = new SolidBrush(PlotAreaColor))
            {
                g.FillRectangle(area, r);
            }
            // This stub draws no axes and stretches each plot's grid of values over the whole plot
            // area, so axis ranges and the plot's origin and spacing do not move the cells;
            // Measurement Studio draws the axes and places the cells by their ranges.
            foreach (IntensityPlot p in Plots)
            {
                int nx = p.Z.GetLength(0), ny = p.Z.GetLength(1);
                ColorScale s = p.ColorScale ?? scale;
                if (nx == 0 || ny == 0 || s == null)
                {
                    continue;
                }
                float w = r.Width / (float)nx, h = r.Height / (float)ny;
                bool inverted = p.YAxis != null && p.YAxis.Inverted;
                for (int i = 0; i < nx; i++)
                {
                    for (int j = 0; j < ny; j++)
                    {
                        using (var cell = new SolidBrush(s.ColorOf(p.Z[i, j])))
                        {
                            g.FillRectangle(cell, r.Left + i * w, inverted ? r.Top + j * h : r.Bottom - (j + 1) * h, w, h);
                        }
                    }
                }
                // This stub marks a cursor with a box around its cell and a text label, not with
                // the cross-hair lines that Measurement Studio draws.
                foreach (IntensityCursor c in Cursors)
                {
                    if (c.Visible && c.Plot == p)
                    {
                        int i = (int)Math.Round((c.XPosition - p.X0) / p.Dx), j = (int)Math.Round((c.YPosition - p.Y0) / p.Dy);
                        if (0 <= i && i < nx && 0 <= j && j < ny)
                        {
                            float top = inverted ? r.Top + j * h : r.Bottom - (j + 1) * h;
                            using (var pen = new Pen(c.Color, 2))
                            {
                                g.DrawRectangle(pen, r.Left + i * w, top, w, h);
                            }
                            string label = c.LabelXFormat.FormatDouble(c.XPosition) + ", " + c.LabelYFormat.FormatDouble(c.YPosition) + ": "
                                + c.LabelZFormat.FormatDouble(p.Z[i, j]);
                            g.DrawString(label, Font, Brushes.Black, r.Left + i * w + 2, top + 2);
                        }
                    }
                }
            }
            if (showScale)
            {
                DrawScale(g, scale, new Rectangle(r.Right + 10, r.Top, 20, r.Height));
            }
        }

        /// <summary>Draws the colour scale as a bar from Range.Maximum (top) to Range.Minimum, with its caption.</summary>
        private void DrawScale(Graphics g, ColorScale s, Rectangle bar)
        {
            for (int y = 0; y < bar.Height; y++)
            {
                double v = s.Range.Maximum - (s.Range.Maximum - s.Range.Minimum) * y / Math.Max(1, bar.Height - 1);
                using (var pen = new Pen(s.ColorOf(v)))
                {
                    g.DrawLine(pen, bar.Left, bar.Top + y, bar.Right, bar.Top + y);
                }
            }
            g.DrawRectangle(Pens.Gray, bar);
            Font font = s.CaptionFont ?? Font;
            g.DrawString(s.Range.Maximum.ToString("G3"), Font, Brushes.Black, bar.Right + 2, bar.Top);
            g.DrawString(s.Range.Minimum.ToString("G3"), Font, Brushes.Black, bar.Right + 2, bar.Bottom - Font.Height);
            GraphicsState state = g.Save();
            g.TranslateTransform(bar.Right + 40, bar.Top + bar.Height / 2f);
            g.RotateTransform(-90);
            var center = new StringFormat { Alignment = StringAlignment.Center };
            g.DrawString(s.Caption, font, Brushes.Black, 0, 0, center);
            g.Restore(state);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
        }

        protected override bool IsInputKey(Keys keyData)
        {
            return (keyData & Keys.KeyCode) is Keys.Left or Keys.Right or Keys.Up or Keys.Down || base.IsInputKey(keyData);
        }
    }
}
