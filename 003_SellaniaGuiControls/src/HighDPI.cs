using System;
using System.Drawing;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// Scales pixel sizes laid out for 96 DPI to the screen's resolution. The resolution is read
    /// once; without a screen to ask, 96 DPI is assumed and nothing is scaled.
    /// </summary>
    public static class HighDPI
    {
        private static float dpiX = 96;
        private static float dpiY = 96;

        static HighDPI()
        {
            try
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    dpiX = g.DpiX;
                    dpiY = g.DpiY;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The horizontal resolution of the screen in dots per inch.
        /// </summary>
        public static float DpiX
        {
            get { return dpiX; }
        }

        /// <summary>
        /// A width in 96-DPI pixels, in screen pixels.
        /// </summary>
        public static int ScaleValueX(int value)
        {
            return (int)Math.Round(value * dpiX / 96);
        }

        /// <summary>
        /// A height in 96-DPI pixels, in screen pixels.
        /// </summary>
        public static int ScaleValueY(int value)
        {
            return (int)Math.Round(value * dpiY / 96);
        }

        /// <summary>
        /// A width laid out for the 8.25 pt default font at 96 DPI, in screen pixels for the
        /// default font this system has.
        /// </summary>
        public static int ScaleValueXFontSize(int value)
        {
            return (int)Math.Round(value * dpiX / 96 * Control.DefaultFont.SizeInPoints / 8.25f);
        }
    }
}
