/*
 * Maps a scalar to a jet-style color by sampling one trapezoid curve at offsets −0.5, 0 and +0.5
 * for red, green and blue, so inputs from −1 to 1 run from dark blue through green to dark red.
 */
namespace Sellania.Vna.Data.Gui
{
	using System;
	using System.Linq;
	using System.Drawing;

	public static class Colormap
	{
		public static Color Jet(double value) { return Jet(value,255); }
		public static Color Jet(double value, int alpha)
		{
			return Color.FromArgb(Math.Max(0, Math.Min(255, alpha)), (int)(255d * red(value)), (int)(255d * green(value)), (int)(255d * blue(value)));
		}

		private static double red(double gray)		 { return basecolor(gray - 0.5); }
		private static double green(double gray)	 { return basecolor(gray); }
		private static double blue(double gray)		 { return basecolor(gray + 0.5); }

		/// <summary>
		/// Returns 0 beyond ±0.75, 1 within ±0.25 and a linear ramp between, so Jet(0) gives red
		/// 0.5, green 1 and blue 0.5 before the 255 scaling.
		/// </summary>
		private static double basecolor(double value)
		{
			if (value <= -0.75) { return 0.0; }
			else if (value <= -0.25) { return interpolate(value, 0.0, -0.75, 1.0, -0.25); }
			else if (value <= 0.25) { return 1.0; }
			else if (value <= 0.75) { return interpolate(value, 1.0, 0.25, 0.0, 0.75); }
			else { return 0.0; }
		}
		private static double interpolate( double val, double y0, double x0, double y1, double x1 )
		{
			return (val-x0)*(y1-y0)/(x1-x0) + y0;
		}
	}
}
