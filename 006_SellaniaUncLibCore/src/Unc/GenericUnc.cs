using System;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Unc.Interface;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary>
    /// Reads the uncertainty of numbers, complex numbers, arrays and lists of one propagation
    /// library, and creates them from values and covariances. The propagation libraries close it
    /// over their own list and number types (their class Unc). Complex values count as two
    /// elements, real part first, as in the UncList conversions.
    /// </summary>
    public class GenericUnc<TList, TNum>
        where TList : UncList<TNum>, IUncList<TNum>, new()
        where TNum : IRealNumber<TNum>, new()
    {
        #region Values

        public static Number GetValue(TNum x) { return x.Value; }
        public static Complex<Number> GetValue(Complex<TNum> x) { return Map(x, a => a.Value); }
        public static RealNArray<Number> GetValue(RealNArray<TNum> x) { return Map(x, a => a.Value); }
        public static ComplexNArray<Number> GetValue(ComplexNArray<TNum> x) { return Map(x, a => a.Value); }

        public static Number GetFcnValue(TNum x) { return x.FcnValue; }
        public static Complex<Number> GetFcnValue(Complex<TNum> x) { return Map(x, a => a.FcnValue); }
        public static RealNArray<Number> GetFcnValue(RealNArray<TNum> x) { return Map(x, a => a.FcnValue); }
        public static ComplexNArray<Number> GetFcnValue(ComplexNArray<TNum> x) { return Map(x, a => a.FcnValue); }

        public static Number GetStdUnc(TNum x) { return x.StdUnc; }
        public static Complex<Number> GetStdUnc(Complex<TNum> x) { return Map(x, a => a.StdUnc); }
        public static RealNArray<Number> GetStdUnc(RealNArray<TNum> x) { return Map(x, a => a.StdUnc); }
        public static ComplexNArray<Number> GetStdUnc(ComplexNArray<TNum> x) { return Map(x, a => a.StdUnc); }

        public static Number GetIDof(TNum x) { return x.IDof; }
        public static Complex<Number> GetIDof(Complex<TNum> x) { return Map(x, a => a.IDof); }
        public static RealNArray<Number> GetIDof(RealNArray<TNum> x) { return Map(x, a => a.IDof); }
        public static ComplexNArray<Number> GetIDof(ComplexNArray<TNum> x) { return Map(x, a => a.IDof); }

        public static Number GetMoment(TNum x, int n) { return x.GetMoment(n); }
        public static Complex<Number> GetMoment(Complex<TNum> x, int n) { return Map(x, a => a.GetMoment(n)); }
        public static RealNArray<Number> GetMoment(RealNArray<TNum> x, int n) { return Map(x, a => a.GetMoment(n)); }
        public static ComplexNArray<Number> GetMoment(ComplexNArray<TNum> x, int n) { return Map(x, a => a.GetMoment(n)); }

        #endregion

        #region Lists

        /// <summary>
        /// For each element the interval [lower, upper] (one row of two) that holds it with
        /// probability p: Value -/+ k StdUnc, k the quantile of Student's t with 1/IDof degrees
        /// of freedom, or of the normal distribution when IDof is 0.
        /// </summary>
        public static Number[][] GetCoverageInterval(TList x, double p)
        {
            int n = x.data.Length;
            var res = new Number[n][];
            for (int i = 0; i < n; i++)
            {
                TNum a = x.data[i];
                double k = a.IDof > 0
                    ? MathNet.Numerics.Distributions.StudentT.InvCDF(0, 1, 1 / a.IDof, (1 + p) / 2)
                    : MathNet.Numerics.Distributions.Normal.InvCDF(0, 1, (1 + p) / 2);
                res[i] = new Number[] { a.Value - k * a.StdUnc, a.Value + k * a.StdUnc };
            }
            return res;
        }

        public static Number[][] GetJacobi(TList x) { return x.GetJacobi(); }

        public static Number[][] GetCovariance(TList x) { return x.GetCovariance(); }

        /// <summary>
        /// The covariance divided by the standard uncertainties of both elements.
        /// </summary>
        public static Number[][] GetCorrelation(TList x)
        {
            Number[][] cov = x.GetCovariance();
            int n = cov.Length;
            var res = new Number[n][];
            for (int i = 0; i < n; i++)
            {
                res[i] = new Number[n];
                for (int j = 0; j < n; j++)
                    res[i][j] = cov[i][j].Value / System.Math.Sqrt(cov[i][i].Value * cov[j][j].Value);
            }
            return res;
        }

        public static Number[][] GetJacobi2(TList x, TList other) { return x.GetJacobi2(other); }

        public static Number[][] GetUncComponent(TList x, TList other) { return x.GetUncComponent(other); }

        #endregion

        #region Creation

        /// <summary>
        /// An array of value's shape whose elements are correlated inputs: covariance is the
        /// (numel x numel) covariance of all elements, idof the inverse degrees of freedom of each
        /// element.
        /// </summary>
        public static RealNArray<TNum> RealUncNArray(RealNArray<Number> value, Number[][] covariance, RealNArray<Number> idof)
        {
            return Shaped(value.size, Create(value.data, covariance, System.Array.ConvertAll(idof.data, a => a.Value)));
        }

        /// <summary>
        /// As above, one inverse degrees of freedom for all elements (jointly Student-t).
        /// </summary>
        public static RealNArray<TNum> RealUncNArray(RealNArray<Number> value, Number[][] covariance, double idof)
        {
            return Shaped(value.size, Create(value.data, covariance, idof));
        }

        /// <summary>
        /// An array of constants.
        /// </summary>
        public static RealNArray<TNum> RealUncNArray(RealNArray<Number> value)
        {
            return Shaped(value.size, System.Array.ConvertAll(value.data, a => UncList<TNum>.Constant(a.Value)));
        }

        /// <summary>
        /// A complex array of value's shape; covariance is (2 numel x 2 numel) over the real and
        /// imaginary parts (re, im of element 0 first), idof per real and imaginary part.
        /// </summary>
        public static ComplexNArray<TNum> ComplexUncNArray(ComplexNArray<Number> value, Number[][] covariance, ComplexNArray<Number> idof)
        {
            return ShapedComplex(value.size, Create(Flat(value.data), covariance, System.Array.ConvertAll(Flat(idof.data), a => a.Value)));
        }

        public static ComplexNArray<TNum> ComplexUncNArray(ComplexNArray<Number> value, Number[][] covariance, double idof)
        {
            return ShapedComplex(value.size, Create(Flat(value.data), covariance, idof));
        }

        public static ComplexNArray<TNum> ComplexUncNArray(ComplexNArray<Number> value)
        {
            return ShapedComplex(value.size, System.Array.ConvertAll(Flat(value.data), a => UncList<TNum>.Constant(a.Value)));
        }

        /// <summary>
        /// A complex array of constants with value as real part and zero imaginary part.
        /// </summary>
        public static ComplexNArray<TNum> ComplexUncNArray(RealNArray<Number> value)
        {
            var res = new ComplexNArray<TNum>();
            res.InitNd(value.size);
            for (int i = 0; i < value.numel; i++)
                res.data[i] = new Complex<TNum>(UncList<TNum>.Constant(value.data[i].Value), UncList<TNum>.Constant(0));
            return res;
        }

        /// <summary>
        /// A complex number whose real and imaginary parts are correlated inputs with the 2 x 2
        /// covariance; idof holds the inverse degrees of freedom of the real and imaginary part.
        /// </summary>
        public static Complex<TNum> ComplexUncNumber(Complex<Number> value, Number[][] covariance, Complex<Number> idof)
        {
            TNum[] d = Create(new[] { value.real, value.imag }, covariance, new[] { idof.real.Value, idof.imag.Value });
            return new Complex<TNum>(d[0], d[1]);
        }

        public static Complex<TNum> ComplexUncNumber(Complex<Number> value, Number[][] covariance, double idof)
        {
            TNum[] d = Create(new[] { value.real, value.imag }, covariance, idof);
            return new Complex<TNum>(d[0], d[1]);
        }

        /// <summary>
        /// A complex constant.
        /// </summary>
        public static Complex<TNum> ComplexUncNumber(Complex<Number> value)
        {
            return new Complex<TNum>(UncList<TNum>.Constant(value.real.Value), UncList<TNum>.Constant(value.imag.Value));
        }

        /// <summary>
        /// A complex constant with value as real part and zero imaginary part.
        /// </summary>
        public static Complex<TNum> ComplexUncNumber(Number value)
        {
            return new Complex<TNum>(UncList<TNum>.Constant(value.Value), UncList<TNum>.Constant(0));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Correlated inputs through TList.InitMultivariateT (new ids, no description).
        /// </summary>
        private static TNum[] Create(Number[] values, Number[][] covariance, double idof)
        {
            var list = new TList();
            list.InitMultivariateT(values, covariance, idof, default(InputId), "");
            return list.data;
        }

        /// <summary>
        /// Correlated inputs with an inverse degrees of freedom per element. Equal ones give the
        /// jointly Student-t elements of InitMultivariateT; otherwise the normal elements of
        /// InitMultivariateNormal are each scaled by their own factor sqrt(nu / chi2) around their
        /// value, nu = (int)(1 / idof), chi2 a chi-squared input per element.
        /// </summary>
        private static TNum[] Create(Number[] values, Number[][] covariance, double[] idof)
        {
            if (System.Array.TrueForAll(idof, a => a == idof[0]))
                return Create(values, covariance, idof.Length > 0 ? idof[0] : 0);
            var list = new TList();
            int n = values.Length;
            list.InitMultivariateNormal(new Number[n], covariance, default(InputId), "");
            TNum[] res = list.data;
            for (int i = 0; i < n; i++)
            {
                if (idof[i] > 0)
                {
                    int nu = (int)(1 / idof[i]);
                    TNum chi2 = UncList<TNum>.NewInput(new ChiSquaredDistribution(nu), InputId.NewInputId(), "");
                    res[i] = res[i].Multiply(UncList<TNum>.Constant(nu).Divide(chi2).Sqrt());
                }
                res[i] = UncList<TNum>.Constant(values[i].Value).Add(res[i]);
            }
            return res;
        }

        private static Number[] Flat(Complex<Number>[] a)
        {
            var res = new Number[2 * a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                res[2 * i] = a[i].real;
                res[2 * i + 1] = a[i].imag;
            }
            return res;
        }

        private static RealNArray<TNum> Shaped(int[] size, TNum[] data)
        {
            var res = new RealNArray<TNum>();
            res.InitNd(size);
            data.CopyTo(res.data, 0);
            return res;
        }

        private static ComplexNArray<TNum> ShapedComplex(int[] size, TNum[] flat)
        {
            var res = new ComplexNArray<TNum>();
            res.InitNd(size);
            for (int i = 0; i < res.numel; i++)
                res.data[i] = new Complex<TNum>(flat[2 * i], flat[2 * i + 1]);
            return res;
        }

        private static Complex<Number> Map(Complex<TNum> x, Func<TNum, double> f)
        {
            return new Complex<Number>(f(x.real), f(x.imag));
        }

        private static RealNArray<Number> Map(RealNArray<TNum> x, Func<TNum, double> f)
        {
            var res = new RealNArray<Number>();
            res.InitNd(x.size);
            for (int i = 0; i < x.numel; i++)
                res.data[i] = f(x.data[i]);
            return res;
        }

        private static ComplexNArray<Number> Map(ComplexNArray<TNum> x, Func<TNum, double> f)
        {
            var res = new ComplexNArray<Number>();
            res.InitNd(x.size);
            for (int i = 0; i < x.numel; i++)
                res.data[i] = Map(x.data[i], f);
            return res;
        }

        #endregion
    }
}
