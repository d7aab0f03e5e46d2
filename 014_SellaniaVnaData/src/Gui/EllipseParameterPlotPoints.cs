/*
 * Samples an ellipse by angle: each radius makes the quadratic form equal 1 in that direction, so
 * a = b = 1 with c = 0 yields a circle of radius 1.
 */
using System;

namespace Sellania.Vna.Data.Gui
{
	internal struct EllipseParameterPlotPoints
	{
		public double[] x, y;

		public EllipseParameterPlotPoints(Ellipse e, double phiStart, double phiStop, int n)
		{
			x = new double[n];
			y = new double[n];
			double xStart = e.xc;
			double yStart = double.NaN;
			x[0] = xStart; y[0] = yStart;
			x[n - 1] = xStart; y[n - 1] = yStart;
			// Slots 0 and n − 1 hold xc with a NaN y, and the n − 2 nodes between them span
			// phiStart to phiStop inclusive.
			int nodes = n - 2;
			double phiDelta = (phiStop - phiStart) / (nodes - 1);
			for (int i = 0; i < nodes; i++) {
				double phi = phiStart + phiDelta * i;
				double sinPhi = Math.Sin(phi);
				double cosPhi = Math.Cos(phi);
				double sinPhi2 = sinPhi * sinPhi;
				double cosPhi2 = cosPhi * cosPhi;
				double a = e.a * cosPhi2 + e.b * sinPhi2 + e.c * sinPhi * cosPhi;
				double r = 1 / Math.Sqrt(a);
				x[i + 1] = Double.IsNaN(r) ? e.xc : e.xc + r * cosPhi;
				y[i + 1] = e.yc + r * sinPhi;
			}
		}
	}
}
