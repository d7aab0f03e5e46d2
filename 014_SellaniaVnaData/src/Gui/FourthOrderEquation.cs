/*
 * Solves the monic quartic x⁴ + a·x³ + b·x² + c·x + d = 0 in closed form with complex arithmetic,
 * keeps all four roots, and exposes each root as a double only when it is exactly real. The
 * constructor builds a resolvent value sq from p and q, then splits the roots into two pairs
 * around −a/4. For a = −10, b = 35, c = −50, d = 24 it gets sq = 7/3, sqrt = 2, y = 1 and s = 0,
 * which give the roots 1, 2, 3 and 4.
 */
using System;
using Sellania.UncLib.Core;

namespace Sellania.Vna.Data.Gui
{
	internal struct FourthOrderEquation
    {
		private static double r3of2 = Root3(2);

		public Complex<Number> x1, x2, x3, x4;

		/// <summary>
		/// Only an imaginary part of exactly zero counts as real, so any rounding residue, however
		/// small, yields NaN.
		/// </summary>
		public double dbl_x1 { get { if (x1.imag.Value == 0.0) { return x1.real.Value; } else { return double.NaN; } } }
		public double dbl_x2 { get { if (x2.imag.Value == 0.0) { return x2.real.Value; } else { return double.NaN; } } }
		public double dbl_x3 { get { if (x3.imag.Value == 0.0) { return x3.real.Value; } else { return double.NaN; } } }
		public double dbl_x4 { get { if (x4.imag.Value == 0.0) { return x4.real.Value; } else { return double.NaN; } } }

		/// <summary>
		/// Counts the exactly real roots, and repeated roots are each counted.
		/// </summary>
		public int n_solutions 
		{ 
			get 
			{
				int result = 0;
				if (!Double.IsNaN(dbl_x1)) { result++; }
				if (!Double.IsNaN(dbl_x2)) { result++; }
				if (!Double.IsNaN(dbl_x3)) { result++; }
				if (!Double.IsNaN(dbl_x4)) { result++; }
				
				return result;
			} 
		}

		public FourthOrderEquation(double a, double b, double c, double d)
        {
            double a2 = a * a;
            double b2 = b * b;
            double c2 = c * c;
            double p = 2 * Pow3(b) - 9 * a * b * c + 27 * c2 + 27 * a2 * d - 72 * b * d;
            double q = b2 - 3 * a * c + 12 * d;
            Complex<Number> df = Root3((Complex<Number>)p + Sellania.UncLib.Core.Math.Sqrt((Complex<Number>)(-4 * Pow3(q) + p * p)));
            Complex<Number> sq = (Complex<Number>)r3of2 * q / (3 * df) + df / (3 * r3of2);
            Complex<Number> sqrt = Sellania.UncLib.Core.Math.Sqrt((Complex<Number>)(a2 / 4 - 2 * b / 3) + sq);
            Complex<Number> y = (Complex<Number>)(a2 / 2 - 4 * b / 3) - sq;
            Complex<Number> s = (Complex<Number>)(-Pow3(a) + 4 * a * b - 8 * c) / (4 * sqrt);
            double a_qrt = -a / 4;
            // The first pair centres on −a/4 − sqrt/2 and the second on −a/4 + sqrt/2, and y and s
            // set each pair's half-spread.
            Complex<Number> a_sqrt = sqrt / 2;
            Complex<Number> a_y_s = Sellania.UncLib.Core.Math.Sqrt(y - s) / 2;
            Complex<Number> a_y_ps = Sellania.UncLib.Core.Math.Sqrt(y + s) / 2;
            x1 = a_qrt - a_sqrt - a_y_s;
            x2 = a_qrt - a_sqrt + a_y_s;
            x3 = a_qrt + a_sqrt - a_y_ps;
            x4 = a_qrt + a_sqrt + a_y_ps;
        }

		private static double Pow3(double d) { return d * d * d; }
		private static double Root3(double d) { return System.Math.Pow(d, 1.0 / 3.0); }
		private static Complex<Number> Root3(Complex<Number> d) { return Sellania.UncLib.Core.Math.Pow(d, (Complex<Number>)(1.0 / 3.0)); }
	}
}
