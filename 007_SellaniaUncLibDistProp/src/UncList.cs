using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.Core.Unc.Interface;
using Sellania.UncLib.DistProp.Misc;

namespace Sellania.UncLib.DistProp
{
    /// <summary>
    /// Represents a vector of concatenated data points with known uncertainties and covariances. Is equivalent to UncNumber, except for supporting
    /// multi-dimensionality. 
    /// </summary>
    public class UncList : UncList<UncNumber>, IUncList<UncNumber>
    {
        /// <summary>
        /// Converts UncNumber to UncList.
        /// </summary>
        /// <param name="a">UncNumber to be converted.</param>
        public static implicit operator UncList(UncNumber a)
        {
            UncList A = new UncList();
            A.data = new UncNumber[] { a };
            return A;
        }

        /// <summary>
        /// Converts Complex&lt;UncNumber&gt; to UncList.
        /// </summary>
        /// <param name="a">Complex&lt;UncNumber&gt; to be converted.</param>
        public static implicit operator UncList(Complex<UncNumber> a)
        {
            UncList A = new UncList();
            A.data = new UncNumber[] { a.real, a.imag };
            return A;
        }

        /// <summary>
        /// Converts UncNumber[] to UncList.
        /// </summary>
        /// <param name="a">UncNumber[] to be converted.</param>
        public static implicit operator UncList(UncNumber[] a)
        {
            // The list takes the array itself, so later writes to a are seen by the list.
            return new UncList() { data = a };
        }

        /// <summary>
        /// Converts Complex&lt;UncNumber&gt;[] to UncList.
        /// </summary>
        /// <param name="a">Complex&lt;UncNumber&gt;[] to be converted.</param>
        public static implicit operator UncList(Complex<UncNumber>[] a)
        {
            UncList A = new UncList();
            int n = a.Length;
            A.data = new UncNumber[2 * n];
            for (int i = 0; i < n; i++)
            {
                // Each complex element is flattened to a real value at index 2i and an imaginary
                // value at index 2i+1, so n complex values give 2n entries.
                A.data[2 * i] = a[i].real;
                A.data[2 * i + 1] = a[i].imag;
            }
            return A;
        }

        /// <summary>
        /// Converts RealNArray&lt;UncNumber&gt; to UncList.
        /// </summary>
        /// <param name="a">RealNArray&lt;UncNumber&gt; to be converted.</param>
        public static implicit operator UncList(RealNArray<UncNumber> a)
        {
            // The list takes the array's data array directly, without copying it.
            return new UncList() { data = a.data };
        }

        /// <summary>
        /// Converts ComplexNArray&lt;UncNumber&gt; to UncList.
        /// </summary>
        /// <param name="a">ComplexNArray&lt;UncNumber&gt; to be converted.</param>
        public static implicit operator UncList(ComplexNArray<UncNumber> a)
        {
            UncList A = new UncList();
            int n = a.numel;
            A.data = new UncNumber[2 * n];
            for (int i = 0; i < n; i++)
            {
                // This uses the same real/imaginary interleaving as the Complex[] conversion.
                A.data[2 * i] = a[i].real;
                A.data[2 * i + 1] = a[i].imag;
            }
            return A;
        }

        /// <summary>
        /// Get covariance matrix.
        /// </summary>
        /// <returns>Covariance matrix.</returns>
        public override Number[][] GetCovariance()
        {
            int N = data.Length;
            Number[][] v = new Number[N][];
            for (int i = 0; i < N; i++)
            {
                v[i] = new Number[N];
                // The covariance of a quantity with itself is its variance.
                v[i][i] = (Number)Covariance(data[i], data[i]);
                for (int j = 0; j < i; j++)
                {
                    v[i][j] = (Number)Covariance(data[i], data[j]);
                    // Only the lower triangle is computed; the upper triangle is mirrored from it,
                    // since covariance is symmetric.
                    v[j][i] = v[i][j];
                }
            }
            return v;
        }

        /// <summary>
        /// Covariance between a and b.
        /// </summary>
        /// <param name="a">First variable.</param>
        /// <param name="b">Second variable.</param>
        /// <returns>Covariance between a and b.</returns>
        private static double Covariance(UncNumber a, UncNumber b)
        {
            return UncNumber.Moment(new UncNumber[] { a, b });
        }

        /// <summary>
        /// Matrix that satisfies this(i).data[n]=m(i,j)*other.data[j].
        /// </summary>
        /// <returns>Jacobi matrix.</returns>
        public override Number[][] GetJacobi()
        {
            //total number of input variables this.data depends on:
            int nData = data.Length;

            //make list of all variables this.data depends on:
            DependsOn[] nVar = nData > 0 ? data[0].Dependencies : new DependsOn[0];
            for (int i = 1; i < nData; i++)
            {
                // Merges the dependency list of every element into one list, so the columns of the
                // result cover every input any element uses.
                nVar = DependsOn<Input>.GetCommonInputs(nVar, data[i].Dependencies);
            }
            int nVarLength = nVar.Length; //make length local variable

            UncNumber[] A = new UncNumber[nVarLength];
            for (int i = 0; i < nVarLength; i++)
            {
                A[i] = new UncNumber(nVar[i].Input.Id);
            }

            //construct jacobi matrix:
            Number[][] j = new Number[nData][];
            for (int i = 0; i < nData; i++)
            {
                j[i] = new Number[nVarLength]; //reserve memory space.
                int nDependsOn = data[i].Dependencies.Length;
                for (int k = 0, m = 0; k < nVarLength; k++)
                {
                    // The merge walk relies on nVar and each data[i].Dependencies being sorted by
                    // InternalId in the same order; m advances only on a match, so a dependency
                    // missing from nVar would stall the walk.
                    if (m < nDependsOn && nVar[k].InternalId == data[i].Dependencies[m].InternalId)
                    {
                        // A[k] is a unit-uncertainty number for input k, so its covariance with
                        // data[i] gives the sensitivity of data[i] to that input.
                        j[i][k] = (Number)Covariance(A[k], data[i]);
                        m++;
                    }
                    else
                    {
                        j[i][k] = (Number)0.0;
                    }
                }
            }
            return j;
        }

        /// <summary>
        /// Get my jacobi matrix against the inputs in other.
        /// </summary>
        /// <param name="other">parameters that this list depends on.</param>
        /// <returns>jacobi matrix.</returns>
        public override Number[][] GetJacobi2(IUncList<UncNumber> other)
        {
            Number[][] v;
            return GetJacobi2AndInputCovariance(other, out v);
        }

        /// <summary>
        /// Gets jacobi matrix against other and input covariance matrix.
        /// </summary>
        /// <param name="other">parameters that this list depends on.</param>
        /// <param name="v">polynomial matrix containing covariance of input parameters.</param>
        /// <returns>jacobi matrix.</returns>
        private Number[][] GetJacobi2AndInputCovariance(IUncList<UncNumber> other, out Number[][] v)
        {
            int n = data.Length;
            int m = other.data.Length;

            // This must be invertible for Dot_A_invB, so other may not hold duplicate or fully
            // correlated quantities.
            v = other.GetCovariance();

            //construct jacobi2 matrix:
            Number[][] jacobi = new Number[n][];
            for (int i = 0; i < n; i++)
            {
                jacobi[i] = new Number[m];
                for (int j = 0; j < m; j++)
                {
                    jacobi[i][j] = (Number)Covariance(data[i], other.data[j]);
                }
            }
            // Solves jacobi * inv(v): the raw cross-covariances cov(data[i], other[j]) are divided
            // by the input covariance so the result holds sensitivities, not covariances.
            return LinAlg.Dot_A_invB(jacobi, v);
        }

        /// <summary>
        /// Matrix that satisfies this(i).data[n]=m(i,n)*other.data[n].
        /// </summary>
        /// <param name="other">parameters that this list depends on.</param>
        /// <returns>uncertainty matrix.</returns>
        public override Number[][] GetUncComponent(IUncList<UncNumber> other)
        {
            int n = data.Length;
            int m = other.data.Length;

            Number[][] jacobi, inputCovariance;
            jacobi = GetJacobi2AndInputCovariance(other, out inputCovariance);

            // make uncertainty component matrix
            Number[][] uncMx = new Number[n][];
            for (int i = 0; i < n; i++)
            {
                uncMx[i] = new Number[m];
                for (int k = 0; k < m; k++)
                {
                    // Scales each sensitivity by the standard uncertainty of input k (the square
                    // root of its variance), giving the part of result i's uncertainty due to that
                    // input. For example, a sensitivity of 2 and a variance of 0.25 give 2 * 0.5 =
                    // 1.
                    uncMx[i][k] = jacobi[i][k].Multiply(inputCovariance[k][k].Sqrt());
                }
            }
            return uncMx;
        }

        /// <summary>
        /// The multivariate normal elements of InitMultivariateNormal, whose N base inputs carry
        /// the inverse degrees of freedom idof (as InputIDof, like Init(value, stdunc, idof))
        /// instead of a shared chi-squared factor, which the series would take as a normal input.
        /// </summary>
        public override void InitMultivariateT(Number[] values, Number[][] covariance, double idof, InputId id, string desc)
        {
            InitMultivariateNormal(values, covariance, id, desc);
            if (idof <= 0) return;
            foreach (UncNumber x in data)
            {
                foreach (DependsOn d in x.Dependencies)
                {
                    d.Input = new InputIDof() { Id = d.Input.Id, Description = d.Input.Description, IDof = idof };
                }
            }
        }
    }
}
