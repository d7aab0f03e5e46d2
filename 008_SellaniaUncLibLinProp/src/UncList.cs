using System;
using System.Collections.Generic;
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.Core.Unc.Interface;
using Sellania.UncLib.LinProp.Misc;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// List of linearly propagated uncertain numbers; covariances and Jacobians come from the
    /// sparse components of the elements.
    /// </summary>
    public class UncList : Core.Unc.UncList<UncNumber>, IUncList<UncNumber>
    {
        #region Conversions
        /// <summary>
        /// Create an uncertain list from an uncertain number.
        /// </summary>
        public static implicit operator UncList(UncNumber a)
        {
            return new UncList { data = new[] { a } };
        }

        /// <summary>
        /// Create an uncertain list from a complex uncertain number: real part, then imaginary part.
        /// </summary>
        public static implicit operator UncList(Complex<UncNumber> a)
        {
            return new UncList { data = new[] { a.real, a.imag } };
        }

        public static implicit operator UncList(UncNumber[] a)
        {
            return new UncList { data = a };
        }

        /// <summary>
        /// Element i goes to 2*i (real part) and 2*i+1 (imaginary part).
        /// </summary>
        public static implicit operator UncList(Complex<UncNumber>[] a)
        {
            var res = new UncNumber[2 * a.Length];
            for (int i = 0; i < a.Length; i++)
            {
                res[2 * i] = a[i].real;
                res[2 * i + 1] = a[i].imag;
            }
            return new UncList { data = res };
        }

        public static implicit operator UncList(Core.Ndims.RealNArray<UncNumber> a)
        {
            return new UncList { data = a.data };
        }

        public static implicit operator UncList(Core.Ndims.ComplexNArray<UncNumber> a)
        {
            var res = new Complex<UncNumber>[a.numel];
            for (int i = 0; i < a.numel; i++) res[i] = a[i];
            return res;
        }
        #endregion

        #region Covariance and Jacobians
        /// <summary>
        /// Returns the full covariance matrix J_std * J_std^T; through Intel MKL when
        /// Global.UseIntelMKL is set.
        /// </summary>
        public override Number[][] GetCovariance()
        {
            int n = data.Length;
            var res = new Number[n][];
            double[,] mkl = Global.UseIntelMKL && n > 0 ? HighPerformance.ComputeCovariance(data, false) : null;
            for (int i = 0; i < n; i++)
            {
                res[i] = new Number[n];
                for (int j = 0; j <= i; j++)
                {
                    res[i][j] = mkl != null ? mkl[i, j] : UncNumber.Covariance(data[i], data[j]);
                    res[j][i] = res[i][j];
                }
            }
            return res;
        }

        /// <summary>
        /// The sensitivities of the elements (rows) to every input any element uses (columns,
        /// sorted by InternalId).
        /// </summary>
        public override Number[][] GetJacobi()
        {
            int[] inputs;
            return ToJagged(HighPerformance.Jacobi(data, out inputs));
        }

        /// <summary>
        /// The sensitivities to the elements of other: cov(this, other) * cov(other)^-1, so other
        /// needs an invertible covariance.
        /// </summary>
        public override Number[][] GetJacobi2(IUncList<UncNumber> other)
        {
            Number[][] v;
            return GetJacobi2AndInputCovariance(other, out v);
        }

        private Number[][] GetJacobi2AndInputCovariance(IUncList<UncNumber> other, out Number[][] v)
        {
            int n = data.Length;
            int m = other.data.Length;
            v = other.GetCovariance();
            var c = new Number[n][];
            for (int i = 0; i < n; i++)
            {
                c[i] = new Number[m];
                for (int j = 0; j < m; j++) c[i][j] = UncNumber.Covariance(data[i], other.data[j]);
            }
            return LinAlg.Dot_A_invB(c, v);
        }

        /// <summary>
        /// The components on the elements of other: the sensitivities times their standard
        /// uncertainties.
        /// </summary>
        public override Number[][] GetUncComponent(IUncList<UncNumber> other)
        {
            Number[][] v;
            var j2 = GetJacobi2AndInputCovariance(other, out v);
            for (int i = 0; i < j2.Length; i++)
            {
                for (int k = 0; k < v.Length; k++) j2[i][k] = j2[i][k] * v[k][k].Sqrt();
            }
            return j2;
        }

        private static Number[][] ToJagged(double[,] a)
        {
            var res = new Number[a.GetLength(0)][];
            for (int i = 0; i < res.Length; i++)
            {
                res[i] = new Number[a.GetLength(1)];
                for (int j = 0; j < res[i].Length; j++) res[i][j] = a[i, j];
            }
            return res;
        }
        #endregion

        #region Init
        /// <summary>
        /// To first order the shared Student-t factor sqrt(nu / chi2) is 1 and adds no component,
        /// so the elements are the multivariate normal ones, and its N base inputs carry the
        /// inverse degrees of freedom idof instead.
        /// </summary>
        public override void InitMultivariateT(Number[] values, Number[][] covariance, double idof, InputId id, string desc)
        {
            InitMultivariateNormal(values, covariance, id, desc);
            if (idof <= 0) return;
            foreach (var x in data)
            {
                foreach (var d in x.Dependencies) d.IDof = idof;
            }
        }
        #endregion

        #region Budget
        /// <summary>
        /// One row per input any element uses, with the magnitude of its component and its share of
        /// the variance (percent) for every element, and the part of every element that follows
        /// the input (UncComponent2).
        /// </summary>
        public FlatUncListBudgetItem[] GetFlatUncListBudget()
        {
            int n = data.Length;
            var rows = new SortedDictionary<int, FlatUncListBudgetItem>();
            for (int i = 0; i < n; i++)
            {
                double u2 = data[i].StdUnc * data[i].StdUnc;
                foreach (var d in data[i].Dependencies)
                {
                    FlatUncListBudgetItem row;
                    if (!rows.TryGetValue(d.InternalId, out row))
                    {
                        row = new FlatUncListBudgetItem
                        {
                            ID = d.Input.Id,
                            Description = d.Input.Description,
                            UncComponent = new double[n],
                            UncPercentage = new double[n],
                            UncComponent2 = new UncNumber[n]
                        };
                        rows.Add(d.InternalId, row);
                    }
                    row.UncComponent[i] = System.Math.Abs(d.Jacobi_InputStdUnc);
                    row.UncPercentage[i] = u2 > 0 ? 100 * d.Jacobi_InputStdUnc * d.Jacobi_InputStdUnc / u2 : 0;
                    row.UncComponent2[i] = new UncNumber(0, new[] { d }, true);
                }
            }
            return rows.Values.ToArray();
        }
        #endregion
    }
}
