/*
 * Represents an ellipse as the quadratic form a·t² + c·t·s + b·s² = 1 in the offsets t = x − xc
 * and s = y − yc, with a, b and c taken from the inverse of a 2×2 covariance matrix.
 */
using System;

namespace Sellania.Vna.Data.Gui
{
	internal struct Ellipse
	{
		public double xc, yc, a, b, c;

		public double Area
		{
			get
			{
				// Equals π/√(ab − c²/4), so an identity covariance gives π.
				double d = 4.0 * a * b - c * c;
				return (2 * Math.PI) / Math.Sqrt(d);
			}
		}

		public Ellipse(double x, double y, double[,] cv)
		{
			xc = x;
			yc = y;
			double denom = 1 / (cv[0, 0] * cv[1, 1] - cv[1, 0] * cv[1, 0]);
			a = (cv[1, 1] * denom);
			b = (cv[0, 0] * denom);
			c = ((-2.0 * cv[1, 0]) * denom);
		}

		public double ComputeY1(double x)
		{
			double t = x - xc;
			double s = Math.Sqrt(4.0 * b - 4 * a * b * t * t + c * c * t * t);
			// Beyond the ellipse's x range the root is NaN, and replacing it with zero makes both
			// branches return the centre line.
			if (Double.IsNaN(s)) { s = 0.0; }
			return (-c * t + s) / (2.0 * b) + yc;
		}
		public double ComputeY2(double x)
		{
			double t = x - xc;
			double s = Math.Sqrt(4.0 * b - 4 * a * b * t * t + c * c * t * t);
			if (Double.IsNaN(s)) { s = 0.0; }
			return (-c * t - s) / (2.0 * b) + yc;
		}
	}
}
