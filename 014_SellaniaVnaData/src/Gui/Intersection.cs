/*
 * Intersects the line through points 1 and 2 with the line through points 3 and 4, and the inside
 * flag tests only the bounding box of segment 1–2.
 */
using System;
using System.Linq;

namespace Sellania.Vna.Data.Gui
{
	internal struct Intersection
	{
		public double x, y;
		public bool inside;

		public Intersection(double x1, double y1, double x2, double y2, double x3, double y3, double x4, double y4)
		{
			// Parallel lines divide by zero here. For example, (0,0)–(2,2) with (0,2)–(2,0) gives
			// a denominator of −8 and the point (1,1), which is inside.
			double det = 1 / (x4 * (y1 - y2) + x3 * (-y1 + y2) + (x1 - x2) * (y3 - y4));
			x = (x1 * (x4 * (-y2 + y3) + x3 * (y2 - y4)) + x2 *
				(x4 * (y1 - y3) + x3 * (-y1 + y4))) * det;
			y = (x4 * (y1 - y2) * y3 + x1 * y2 * y3 - x3 * y1 * y4 -
				x1 * y2 * y4 + x3 * y2 * y4 + x2 * y1 * (-y3 + y4)) * det;
			double xmin = Math.Min(x1, x2);
			double xmax = Math.Max(x1, x2);
			double ymin = Math.Min(y1, y2);
			double ymax = Math.Max(y1, y2);
			inside = (xmin <= x) && (x <= xmax) && (ymin <= y) && (y <= ymax);
		}
	}
}
