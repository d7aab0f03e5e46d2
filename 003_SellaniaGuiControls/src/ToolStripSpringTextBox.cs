using System.Drawing;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// A tool strip text box that takes the width its strip leaves over, shared with any other
    /// spring text box on the same strip.
    /// </summary>
    public class ToolStripSpringTextBox : ToolStripTextBox
    {
        public override Size GetPreferredSize(Size constrainingSize)
        {
            // Outside a horizontal strip, or while overflowing, the text box keeps its own size.
            if (IsOnOverflow || Owner == null || Owner.Orientation == Orientation.Vertical)
            {
                return DefaultSize;
            }

            int width = Owner.DisplayRectangle.Width;
            if (Owner.OverflowButton.Visible)
            {
                width = width - Owner.OverflowButton.Width - Owner.OverflowButton.Margin.Horizontal;
            }
            int springs = 0;
            foreach (ToolStripItem item in Owner.Items)
            {
                // Items on the overflow count too, so that they come back when there is room.
                if (!item.Available)
                {
                    continue;
                }
                if (item is ToolStripSpringTextBox)
                {
                    springs++;
                    width -= item.Margin.Horizontal;
                }
                else
                {
                    // The preferred width, as the items may not have been measured yet.
                    int itemWidth = item.AutoSize ? item.GetPreferredSize(Size.Empty).Width : item.Width;
                    width = width - itemWidth - item.Margin.Horizontal;
                }
            }
            if (springs > 1)
            {
                width /= springs;
            }
            // Never narrower than the default width.
            if (width < DefaultSize.Width)
            {
                width = DefaultSize.Width;
            }
            return new Size(width, DefaultSize.Height);
        }
    }
}
