using System;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.MaterialParameters
{
	public static partial class MaterialParamTools
	{
		/// <summary>
		/// NIST iterative method for a sample without air sections (l1 = l2 = 0), starting from the
		/// real permittivity er_start.
		/// </summary>
		public static MaterialParamData<T> NIST_Iterative<T>(SParamData<T> sdata, T length, double fc, double er_start, bool ur_fix) where T : IRealNumber<T>, new()
		{
			T zero = Convert.ToReal<T>(0);
			return NIST_Iterative(sdata, zero, length, zero, fc, new Complex<T>[] { er_start }, ur_fix: ur_fix);
		}

		/// <summary>
		/// Nicholson-Ross-Weir (newNonIterative false) or NIST new non-iterative (true, permeability
		/// taken as 1) extraction from S11 and S21 of a sample of the given length. The phase of
		/// the transmission term is unwrapped over frequency (see PhaseTools.Unwrap, with the
		/// sample's effective cut-off searched), which picks the branch of its logarithm.
		/// </summary>
		private static MaterialParamData<T> NicholsonRossWeir_NewNonIterative_Sub<T>(SParamData<T> sdata, T length, double fc, bool newNonIterative) where T : IRealNumber<T>, new()
		{
			CheckSParamData(sdata);
			int nfreq = sdata.NFreq;
			MaterialParamData<T> mdata = new MaterialParamData<T>(sdata.Frequency);
			Complex<T>[] gamma = new Complex<T>[nfreq];
			Complex<T>[] trans = new Complex<T>[nfreq];
			T[] phase = new T[nfreq];
			for (int i = 0; i < nfreq; i++) {
				Complex<T> s11 = sdata[i, 0, 0];
				Complex<T> s21 = sdata[i, 1, 0];
				// Reflection at the first interface, the root with |gamma| <= 1.
				Complex<T> x = (s11.Pow(2) - s21.Pow(2) + 1.0) / (2.0 * s11);
				Complex<T> root = (x.Pow(2) - 1.0).Sqrt();
				gamma[i] = x + root;
				if (gamma[i].Abs().Value > 1.0) { gamma[i] = x - root; }
				// Transmission through the sample.
				trans[i] = (s11 + s21 - gamma[i]) / (1.0 - (s11 + s21) * gamma[i]);
				phase[i] = trans[i].Angle();
			}
			// The sample's effective cut-off is searched, as it lies below fc for er > 1.
			phase = PhaseTools.Unwrap(sdata.Frequency, phase, fc, true);
			double ilc2 = fc * fc / (Const.c0 * Const.c0); // 1/lambda_c^2
			for (int i = 0; i < nfreq; i++) {
				double il02 = sdata.Frequency[i] * sdata.Frequency[i] / (Const.c0 * Const.c0); // 1/lambda_0^2
				// ln(1/T) = -ln|T| - j phase; 1/Lambda = ln(1/T) / (j 2 pi L).
				Complex<T> ln = new Complex<T>(trans[i].Abs().Log().Negative(), phase[i].Negative());
				Complex<T> iLambda = ln / (new Complex<T>(Convert.ToReal<T>(0), length) * (2.0 * Math.PI));
				Complex<T> ratio = (1.0 + gamma[i]) / (1.0 - gamma[i]);
				Complex<T> kz = iLambda / Math.Sqrt(il02 - ilc2);
				if (newNonIterative) {
					// effective permittivity (1 - gamma)/(1 + gamma) lambda_0g/Lambda, then the
					// cut-off correction.
					Complex<T> eeff = kz / ratio;
					mdata.RelativePermittivity[i] = eeff * (1.0 - ilc2 / il02) + ilc2 / il02;
					mdata.RelativePermeability[i] = 1.0;
				} else {
					Complex<T> ur = ratio * kz;
					mdata.RelativePermeability[i] = ur;
					mdata.RelativePermittivity[i] = (ilc2 + iLambda.Pow(2)) / (ur * il02);
				}
			}
			return mdata;
		}

		/// <summary>
		/// Residuals of the NIST iterative method: the model S-parameters of er and ur (see
		/// MaterialParamDataToSParamData) against the measured ones, compared through S21 S12 -
		/// S11 S22 and (S21 + S12) / 2.
		/// </summary>
		private static Complex<T>[] NIST_Interative_Objective_Function_Sub<T>(Complex<T> er, Complex<T> ur,
			Complex<T> s11, Complex<T> s21, Complex<T> s12, Complex<T> s22,
			T l1, T length, T l2, double f0, double fc, double er_air) where T : IRealNumber<T>, new()
		{
			MaterialParamData<T> m = new MaterialParamData<T>(new double[] { f0 });
			m.RelativePermittivity[0] = er;
			m.RelativePermeability[0] = ur;
			SParamData<T> s = MaterialParamDataToSParamData(m, l1, length, l2, fc, er_air);
			return new Complex<T>[] {
				(s[0, 1, 0] * s[0, 0, 1] - s[0, 0, 0] * s[0, 1, 1]) - (s21 * s12 - s11 * s22),
				(s[0, 1, 0] + s[0, 0, 1]) / 2.0 - (s21 + s12) / 2.0
			};
		}
	}
}
