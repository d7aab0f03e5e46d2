/*
 * Adapts the core uncertain list to Monte Carlo numbers, each holding a vector of simulated
 * samples. Implicit conversions wrap single values and arrays, and flatten complex values into
 * interleaved real and imaginary entries. Covariances are taken straight from the samples.
 * GetJacobi, GetJacobi2 and GetUncComponent all derive sensitivities from the same
 * cross-covariance path instead of differentiating. The Init methods fill the list with new inputs
 * drawn from sample sets or from a multivariate t or normal law.
 */
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.Core.Unc.Interface;
using Sellania.UncLib.MCProp.Misc;
using System;

namespace Sellania.UncLib.MCProp {
	public class UncList : Core.Unc.UncList<UncNumber>, IUncList<UncNumber> {
		/// <summary>
		/// Create an uncertain list from an uncertain number.
		/// </summary>
		public static implicit operator UncList(UncNumber a) {
			var res = new UncList();
			res.data = new[] { a };
			return res;
		}

		/// <summary>
		/// Create an uncertain list from a complex uncertain number.
		/// </summary>
		public static implicit operator UncList(Complex<UncNumber> a) {
			var res = new UncList();
			res.data = new[] { a.real, a.imag };
			return res;
		}

		public static implicit operator UncList(UncNumber[] a) {
			return new UncList { data = a };
		}

		/// <summary>
		/// Complex element i goes to 2i (real) and 2i+1 (imaginary), so two elements give [re0,
		/// im0, re1, im1].
		/// </summary>
		public static implicit operator UncList(Complex<UncNumber>[] a) {
			var res = new UncList();
			int N = a.Length;
			res.data = new UncNumber[2 * N];
			for (int i = 0; i < N; i++) {
				res.data[2 * i] = a[i].real;
				res.data[2 * i + 1] = a[i].imag;
			}
			return res;
		}

		public static implicit operator UncList(Core.Ndims.RealNArray<UncNumber> a) {
			return new UncList { data = a.data };
		}

		public static implicit operator UncList(Core.Ndims.ComplexNArray<UncNumber> a) {
			var res = new UncList();
			int N = a.numel;
			res.data = new UncNumber[2 * N];
			for (int i = 0; i < N; i++) {
				res.data[2 * i] = a[i].real;
				res.data[2 * i + 1] = a[i].imag;
			}
			return res;
		}

		/// <summary>
		/// Returns the full covariance matrix.
		/// The indices coorespond to the index of elements in the uncertain list.
		/// </summary>
		public override Number[][] GetCovariance() {
			int nOut = data.Length;
			var res = new Number[nOut][];
			// Only the diagonal and lower triangle are computed, and each off-diagonal value is
			// mirrored, so the matrix is symmetric.
			for (int i = 0; i < nOut; i++) {
				res[i] = new Number[nOut];
				res[i][i] = Covariance(data[i], data[i]);
				for (int j = 0; j < i; j++) {
					res[i][j] = Covariance(data[i], data[j]);
					res[j][i] = res[i][j];
				}
			}
			return res;
		}

		/// <summary>
		/// Population covariance: the sum is divided by N, not N-1. N comes from a, so b must hold
		/// at least as many samples. A constant on either side gives 0.
		/// </summary>
		private static double Covariance(UncNumber a, UncNumber b) {
			if (a.IsConst | b.IsConst)
				return 0;
			double sum = 0;
			int N = a.values.Length;
			for (int i = 0; i < N; i++) {
				sum += (a.values[i] - a.ExpValue) * (b.values[i] - b.ExpValue);
			}
			return sum / N;
		}

		/// <returns>
		/// The jacobi matrix.
		/// The first indices of the jacobi matrix are elements in the list (or result of the unc. calculation).
		/// The second indices refer to the input values.
		/// </returns>
		public override Number[][] GetJacobi() {
			int nOut = data.Length;
			// Starts from the first output's inputs and narrows them to those every output shares;
			// an empty list starts from no inputs.
			DependsOn[] ids = nOut > 0 ? data[0].Dependencies : new DependsOn[0];
			for (int i = 1; i < nOut; i++) {
				ids = DependsOn<InputDistribution>.GetCommonInputs(ids, data[i].Dependencies);
			}
			int N = ids.Length;
			var inputLst = new UncNumber[N];
			for (int i = 0; i < N; i++) {
				inputLst[i] = new UncNumber(ids[i].Input);
			}
			UncList inputs = inputLst;
			return GetJacobi2(inputs);
		}

		public override Number[][] GetJacobi2(IUncList<UncNumber> other) {
			return GetJacobi2AndInputCovariance(other, out var _);
		}

		/// <param name="other">The uncertain list, with respect to which the Jacobi matrix is evaluated.</param>
		/// <param name="v">Reference to the input covariance. Already needed for the Jacobi matrix evaluation.</param>
		/// <returns>The Jacobi matrix evaluated at the means.</returns>
		private Number[][] GetJacobi2AndInputCovariance(IUncList<UncNumber> other, out Number[][] v) {
			int nOut = data.Length;
			int nIn = other.data.Length;
			// The input covariance is returned to the caller and also turns output-input
			// covariances into sensitivities through LinAlg.Dot_A_invB.
			v = other.GetCovariance();
			var sct = new Number[nOut][];
			for (int i = 0; i < nOut; i++) {
				sct[i] = new Number[nIn];
				for (int j = 0; j < nIn; j++) {
					sct[i][j] = Covariance(data[i], other.data[j]);
				}
			}
			return LinAlg.Dot_A_invB(sct, v);
		}

		public override Number[][] GetUncComponent(IUncList<UncNumber> other) {
			int nOut = data.Length;
			int nIn = other.data.Length;
			Number[][] dy_dx = GetJacobi2AndInputCovariance(other, out Number[][] var_x);
			var res = new Number[nOut][];
			for (int i = 0; i < nOut; i++) {
				res[i] = new Number[nIn];
				for (int j = 0; j < nIn; j++) {
					// Sensitivity times the input's standard deviation; for example, dy/dx = 2
					// with input variance 9 gives 6.
					res[i][j] = dy_dx[i][j] * var_x[j][j].Sqrt();
				}
			}
			return res;
		}

		public override void InitFromRandomChoices(Number[][] samples, InputId id, string desc) {
			string tag = '\t'.ToString();
			// Samples are indexed [draw][component]. Null or empty samples leave an empty list,
			// and K is the length of the first row.
			int N = samples != null ? samples.Length : 0;
			int K = N > 0 ? samples[0].Length : 0;
			data = new UncNumber[K];
			InputId seedId = id.Length > 0 ? id : InputId.NewInputId();
			for (int k = 0; k < K; k++) {
				InputId indId;
				if (id.Length > 0) {
					// Post-increment: this component takes the current id, and id moves on, so
					// components get consecutive ids.
					indId = id++;
				} else {
					indId = InputId.NewInputId();
				}
				string desc2 = string.IsNullOrEmpty(desc) ? "" : desc + tag + "Contribution: " + k;
				var val = new double[N];
				for (int n = 0; n < N; n++) {
					val[n] = samples[n][k].Value;
				}
				// Every component shares seedId, while each one gets its own indId.
				Distribution distr = new RandomChoicesFromSamples(seedId, val);
				data[k].InitFromDistribution(distr, indId, desc2);
			}
		}

		public override void InitMultivariateT(Number[] values, Number[][] covariance, double idof, InputId id, string desc) {
			string tag = '\t'.ToString();
			if (idof > 0) {
				int N = values.Length;
				var zeros = Core.Array.Zeros1d<Number>(N);
				InitMultivariateNormal(zeros, covariance, id, desc);
				// idof is the inverse degrees of freedom, and the cast truncates; idof = 0.3 gives
				// dof 3.33 and a chi-squared with 3.
				double dof = 1d / idof;
				var chiSqrDistr = new ChiSquaredDistribution((int)dof);
				InputId chiSqrId;
				if (id.Length > 0) {
					// Skips the N ids used by the normal components, so the chi-squared input
					// takes the next free id.
					for (int i = 0; i < N; i++)
						id++;
					chiSqrId = id;
				} else {
					chiSqrId = InputId.NewInputId();
				}
				string chiSqrDesc = string.IsNullOrEmpty(desc) ? "" : desc + tag + "Chi-squared distribution";
				var chiSqr = new UncNumber(chiSqrDistr, chiSqrId, chiSqrDesc);
				// Scaling the zero-mean normals by sqrt(dof/chi-squared) and shifting them by
				// values gives t-distributed elements, all coupled through one chi-squared input.
				UncNumber coeff = Core.Math.Sqrt(dof / chiSqr);
				for (int i = 0; i < N; i++) {
					data[i] = values[i] + data[i] * coeff;
				}
			} else {
				// An idof of zero or below stands for infinite degrees of freedom, which is the
				// plain multivariate normal.
				InitMultivariateNormal(values, covariance, id, desc);
			}
		}
	}
}
