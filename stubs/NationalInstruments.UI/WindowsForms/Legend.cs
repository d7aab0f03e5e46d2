// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): the legend
// control, a line sample in each source plot's colour beside the item's text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.UI.WindowsForms
{
    /// <summary>A legend of plots, its items in a row or a column.</summary>
    public class Legend : Control, ISupportInitialize
    {
        public Legend()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                | ControlStyles.UserPaint, true);
            Items = new ItemCollection<LegendItem>(null, Invalidate);
        }

        public ItemCollection<LegendItem> Items { get; }

        public Border Border { get; set; } = Border.Solid;

        public LegendItemLayoutMode ItemLayoutMode { get; set; } = LegendItemLayoutMode.TopToBottom;

        /// <summary>The size of an item's line sample.</summary>
        public Size ItemSize { get; set; } = new Size(32, 14);

        /// <summary>
        /// This stub stores the mode but never reads it, so items past the control's edge are cut
        /// off rather than scrolled as in Measurement Studio.
        /// </summary>
        public ScrollMode VerticalScrollMode { get; set; }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>Where item <paramref name="i"/> goes; the items' widths follow their texts.</summary>
        private Rectangle ItemBounds(Graphics g, int i)
        {
            int height = Math.Max(ItemSize.Height, Font.Height) + 4;
            if (ItemLayoutMode == LegendItemLayoutMode.TopToBottom)
            {
                return new Rectangle(2, 2 + i * height, ItemWidth(g, i), height);
            }
            int x = 2;
            for (int k = 0; k < i; k++)
            {
                x += ItemWidth(g, k);
            }
            return new Rectangle(x, 2, ItemWidth(g, i), height);
        }

        private int ItemWidth(Graphics g, int i)
        {
            return ItemSize.Width + 12 + (int)Math.Ceiling(g.MeasureString(Items[i].Text, Font).Width);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            var size = new Size(4, 4);
            using (Graphics g = CreateGraphics())
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    Rectangle b = ItemBounds(g, i);
                    size = new Size(Math.Max(size.Width, b.Right + 2), Math.Max(size.Height, b.Bottom + 2));
                }
            }
            return size;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (int i = 0; i < Items.Count; i++)
            {
                Rectangle b = ItemBounds(e.Graphics, i);
                // This stub draws only a scatter plot's line in the entry and leaves out its point
                // markers, which Measurement Studio shows with the line.
                var plot = Items[i].Source as ScatterPlot;
                using (var pen = new Pen(plot?.LineColor ?? ForeColor, plot?.LineWidth ?? 1))
                {
                    int y = b.Top + b.Height / 2;
                    e.Graphics.DrawLine(pen, b.Left + 4, y, b.Left + 4 + ItemSize.Width, y);
                }
                e.Graphics.DrawString(Items[i].Text, Font, Brushes.Black, b.Left + ItemSize.Width + 8, b.Top + 2);
            }
            if (Border != Border.None)
            {
                e.Graphics.DrawRectangle(Pens.Gray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            }
        }
    }
}
