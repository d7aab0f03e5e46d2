using System;

namespace Sellania.IntelMKL
{
    /// <summary>
    /// complex number (double precision)
    /// </summary>
    public struct ComplexDouble
    {
        /// <summary>
        /// real part
        /// </summary>
        public double real;
        /// <summary>
        /// imaginary part
        /// </summary>
        public double imag;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="re">real part</param>
        public ComplexDouble(double re)
        {
            real = re;
            imag = 0.0;
        }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="re">real part</param>
        /// <param name="im">imaginary part</param>
        public ComplexDouble(double re, double im)
        {
            real = re;
            imag = im;
        }
        /// <summary>
        /// Implicit type casting (if pure real number, casting is valid)
        /// </summary>
        /// <param name="d"></param>
        /// <returns></returns>
        public static implicit operator ComplexDouble(double d)
        {
            return new ComplexDouble(d);
        }

        /// <summary>
        /// Generate vector by specified dimension
        /// </summary>
        /// <param name="d">double array</param>
        /// <returns></returns>
        public static ComplexDouble[] FromDoubleArray(double[] d)
        {
            // A null array throws here; an empty one gives an empty result.
            int n = d.Length;
            ComplexDouble[] res = new ComplexDouble[n];
            for(int i=0; i<n; i++)
            {
                // Each element goes through the implicit conversion, so its imaginary part is 0.
                res[i] = d[i];
            }
            return res;
        }

        /// <summary>
        /// Generate matrix by specified dimension
        /// </summary>
        /// <param name="d">double matrix</param>
        /// <returns></returns>
        public static ComplexDouble[,] FromDoubleArray(double[,] d)
        {
            int n1 = d.GetLength(0);
            int n2 = d.GetLength(1);
            ComplexDouble[,] res = new ComplexDouble[n1, n2];
            for(int i=0; i<n1; i++)
            {
                for(int j=0; j<n2; j++)
                {
                    // Same per-element conversion as the vector overload; row and column counts
                    // are kept.
                    res[i, j] = d[i, j];
                }
            }
            return res;
        }

        /// <summary>
        /// convert to string
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The sign is moved into the separator, so 1 - 2i prints as "(1 - 2i)" rather than "(1
            // + -2i)"; a negative zero or NaN imaginary part takes the "+" branch.
            if (imag < 0.0)
                return string.Format("({0} - {1}i)", real, -imag);
            else
                return string.Format("({0} + {1}i)", real, imag);
        }

        /// <summary>
        /// Unary plus (does nothing)
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static ComplexDouble operator +(ComplexDouble x)
        {
            return x;
        }

        /// <summary>
        /// Unary minus
        /// </summary>
        /// <param name="x"></param>
        /// <returns></returns>
        public static ComplexDouble operator -(ComplexDouble x)
        {
            return new ComplexDouble(-x.real, -x.imag);
        }

        /// <summary>
        /// Binary plus
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static ComplexDouble operator +(ComplexDouble x, ComplexDouble y)
        {
            return new ComplexDouble(x.real + y.real, x.imag + y.imag);
        }

        /// <summary>
        /// Binary minus
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static ComplexDouble operator -(ComplexDouble x, ComplexDouble y)
        {
            return new ComplexDouble(x.real - y.real, x.imag - y.imag);
        }

        /// <summary>
        /// Product of two complex numbers
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static ComplexDouble operator *(ComplexDouble x, ComplexDouble y)
        {
            // (a+bi)(c+di) = (ac - bd) + (ad + bc)i.
            return new ComplexDouble(
                x.real * y.real - x.imag * y.imag,
                x.real * y.imag + y.real * x.imag
                );
        }

        /// <summary>
        /// Divide two complex numbers
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        public static ComplexDouble operator /(ComplexDouble x, ComplexDouble y)
        {
            double a = x.real;
            double b = x.imag;
            double c = y.real;
            double d = y.imag;

            double ratio, denom;
            // Smith's method: dividing by the larger of |c| and |d| keeps ratio within [-1, 1], so
            // c*c + d*d is never formed and cannot overflow or underflow. Example: (1+2i)/(3+4i)
            // gives ratio 4/3 = 1.333..., denom 3 + 4*1.333... = 6.667, result (0.44, 0.08).
            if(Math.Abs(c) >= Math.Abs(d))
            {
                // When both c and d are zero this branch is taken and ratio is 0/0 = NaN, so
                // dividing by zero yields NaN parts rather than an exception.
                ratio = d / c;
                denom = c + d * ratio;
                return new ComplexDouble(
                    (a + b * ratio) / denom,
                    (b - a * ratio) / denom
                    );
            }
            else
            {
                // Mirror of the first branch with c and d swapped; here |d| > |c|, so d is
                // nonzero.
                ratio = c / d;
                denom = c * ratio + d;
                return new ComplexDouble(
                    (a * ratio + b) / denom,
                    (b * ratio - a) / denom
                    );
            }
        }

        /// <summary>
        /// complex conjugate
        /// </summary>
        /// <returns></returns>
        public ComplexDouble Conj()
        {
            return new ComplexDouble(real, -imag);
        }
    }
}
