/*
 * Samples an ellipse across its x extent, using n − 2 evenly spaced x values from xc − a to xc +
 * a, each with an upper y1 and a lower y2 from Ellipse, and frames them with entries of x 0 and
 * NaN y.
 */
namespace Sellania.Vna.Data.Gui
{
	using System;

	internal struct EllipsePlotPoints
	{
		public double [] x, y1, y2;

		public EllipsePlotPoints( Ellipse e, int n )
		{
			x  = new double[n];
			y1 = new double[n];
			y2 = new double[n];
			// This is the half-width of the x extent; an identity covariance gives 1.
			double a = Math.Sqrt(e.b / (e.a * e.b - e.c * e.c / 4));
			double xstart = e.xc - a;
			double xend   = e.xc + a;
			int i = 0;
			int nodes = n - 2;
			double xNaN = 0.0;
			double yNaN = double.NaN;
			x[i] = xNaN;  y1[i] = yNaN;  y2[i++] = yNaN;
			double xdel = (xend - xstart) / (nodes - 1);
			for (int j = 0; j < nodes; j++) {
				x[i] = xstart + xdel * j;
				if (double.IsNaN(x[i])) {
					y1[i] = 0.0;
					y2[i] = 0.0;
				} else {
					y1[i] = e.ComputeY1(x[i]);
					y2[i] = e.ComputeY2(x[i]);
				}
				i++;
			}
			x[i] = xNaN;  y1[i] = yNaN;  y2[i++] = yNaN;
		}
	}
}
