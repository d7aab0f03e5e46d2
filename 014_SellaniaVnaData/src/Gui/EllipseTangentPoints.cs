/*
 * Finds the two points on e1 whose tangent is parallel to the line between the two centres, and
 * reads only the centre of e2. For an identity e1 with dy = 0 the points are (xc, yc ± 1).
 */
using System;

namespace Sellania.Vna.Data.Gui
{
	internal struct EllipseTangentPoints
	{
		public double x1, y1, x2, y2;

		public EllipseTangentPoints(Ellipse e1, Ellipse e2)
		{
			double dx = e2.xc - e1.xc;
			double dy = e2.yc - e1.yc;
			double t = 1/Math.Sqrt((4 * e1.a * e1.b - e1.c * e1.c) * (e1.a * dx * dx + dy * (e1.c * dx + e1.b * dy)));
			x1 = e1.xc - (e1.c * dx + 2 * e1.b * dy) * t;
			y1 = e1.yc + (2 * e1.a * dx + e1.c * dy) * t;
			x2 = e1.xc + (e1.c * dx + 2 * e1.b * dy) * t;
			y2 = e1.yc - (2 * e1.a * dx + e1.c * dy) * t;
		}
	}
}
