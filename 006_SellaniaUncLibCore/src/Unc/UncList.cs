using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Unc.Interface;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary>
    /// Base of the list types of the propagation libraries. A library implements the four
    /// abstract matrices (IUncList) from its own number type; the Init methods build correlated
    /// inputs through T alone: new T(), InitDbl, InitFromDistribution and the arithmetic of
    /// INumber. A library whose numbers keep degrees of freedom themselves may override
    /// InitMultivariateT, and one with its own view of samples InitFromRandomChoices.
    /// </summary>
    public abstract class UncList<T> : IUncList<T> where T : IRealNumber<T>, new()
    {
        #region Properties

        public T[] data { get; set; }

        #endregion

        #region Matrices

        public abstract Number[][] GetCovariance();

        public abstract Number[][] GetJacobi();

        public abstract Number[][] GetJacobi2(IUncList<T> other);

        public abstract Number[][] GetUncComponent(IUncList<T> other);

        #endregion

        #region Init

        /// <summary>
        /// Sets data from samples (rows are draws, columns elements): their mean and covariance
        /// (divided by the number of draws less one) give correlated normal inputs, see
        /// InitMultivariateNormal.
        /// </summary>
        public virtual void InitFromRandomChoices(Number[][] samples, InputId id, string desc)
        {
            int n = samples != null ? samples.Length : 0;
            int k = n > 0 ? samples[0].Length : 0;
            var mean = new Number[k];
            var cov = new Number[k][];
            for (int j = 0; j < k; j++)
            {
                double sum = 0;
                for (int r = 0; r < n; r++)
                    sum += samples[r][j].Value;
                mean[j] = sum / n;
            }
            for (int i = 0; i < k; i++)
            {
                cov[i] = new Number[k];
                for (int j = 0; j < k; j++)
                {
                    double sum = 0;
                    for (int r = 0; r < n; r++)
                        sum += (samples[r][i].Value - mean[i].Value) * (samples[r][j].Value - mean[j].Value);
                    cov[i][j] = sum / (n - 1);
                }
            }
            InitMultivariateNormal(mean, cov, id, desc);
        }

        /// <summary>
        /// Sets data to jointly Student-t distributed elements with the given values, covariance
        /// of the normal part and inverse degrees of freedom: a multivariate normal times one
        /// shared factor sqrt(nu / chi2), nu = (int)(1 / idof), chi2 a chi-squared input with the
        /// id after the N ids of the normal part. An idof of 0 or less gives the plain normal.
        /// </summary>
        public virtual void InitMultivariateT(Number[] values, Number[][] covariance, double idof, InputId id, string desc)
        {
            if (idof > 0)
            {
                int n = values.Length;
                InitMultivariateNormal(new Number[n], covariance, id, desc);
                for (int i = 0; i < n; i++)
                    id++;
                T chi2 = NewInput(new ChiSquaredDistribution((int)(1 / idof)), id.Length > 0 ? id : InputId.NewInputId(),
                    string.IsNullOrEmpty(desc) ? "" : desc + "\t" + "Chi-squared distribution");
                T coeff = Constant((int)(1 / idof)).Divide(chi2).Sqrt();
                for (int i = 0; i < n; i++)
                    data[i] = Constant(values[i].Value).Add(data[i].Multiply(coeff));
            }
            else
            {
                InitMultivariateNormal(values, covariance, id, desc);
            }
        }

        /// <summary>
        /// Sets data to normally distributed elements with the given values and covariance:
        /// values + L z, L the Cholesky factor of covariance and z N independent standard normal
        /// inputs. Their ids count up from id (one per element) when id is given, else they are
        /// new; their descriptions are desc + tab + "Contribution: k".
        /// </summary>
        public void InitMultivariateNormal(Number[] values, Number[][] covariance, InputId id, string desc)
        {
            data = MultivariateNormal(values, covariance, id, desc);
        }

        /// <summary>
        /// The elements InitMultivariateNormal sets.
        /// </summary>
        internal static T[] MultivariateNormal(Number[] values, Number[][] covariance, InputId id, string desc)
        {
            int n = values.Length;
            var z = new T[n];
            for (int k = 0; k < n; k++)
                z[k] = NewInput(new StandardNormalDistribution(), id.Length > 0 ? id++ : InputId.NewInputId(),
                    string.IsNullOrEmpty(desc) ? "" : desc + "\t" + "Contribution: " + k);
            double[][] l = Cholesky(covariance);
            var res = new T[n];
            for (int i = 0; i < n; i++)
            {
                res[i] = Constant(values[i].Value);
                for (int k = 0; k <= i; k++)
                    if (l[i][k] != 0)
                        res[i] = res[i].Add(Constant(l[i][k]).Multiply(z[k]));
            }
            return res;
        }

        /// <summary>
        /// Lower triangular L with L L^T = a. A column whose pivot is not positive (a positive
        /// semidefinite a, e.g. a constant element) is left zero.
        /// </summary>
        private static double[][] Cholesky(Number[][] a)
        {
            int n = a.Length;
            var l = new double[n][];
            for (int i = 0; i < n; i++)
            {
                l[i] = new double[n];
                for (int j = 0; j <= i; j++)
                {
                    double sum = a[i][j].Value;
                    for (int k = 0; k < j; k++)
                        sum -= l[i][k] * l[j][k];
                    if (i == j)
                        l[i][i] = sum > 0 ? System.Math.Sqrt(sum) : 0;
                    else
                        l[i][j] = l[j][j] > 0 ? sum / l[j][j] : 0;
                }
            }
            return l;
        }

        /// <summary>
        /// A T without uncertainty.
        /// </summary>
        internal static T Constant(double value)
        {
            var res = new T();
            res.InitDbl(value);
            return res;
        }

        /// <summary>
        /// A T that is a new input following distribution.
        /// </summary>
        internal static T NewInput(Distribution distribution, InputId id, string desc)
        {
            var res = new T();
            res.InitFromDistribution(distribution, id, desc);
            return res;
        }

        #endregion
    }
}
