/*
 * Converts two-port S-parameters into per-frequency complex relative permittivity and
 * permeability, and back again. Direct and NIST_Iterative first call CheckSParamData, then fill a
 * MaterialParamData over the input frequencies: Direct uses a closed form, and NIST_Iterative
 * hands each frequency to Optimizer.Start with a packed parameter array that the objective
 * functions unpack in the same layout. MaterialParamDataToSParamData runs the forward model for a
 * sample placed between two air sections.
 */
using System;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Optimization;

namespace Sellania.Vna.Data.MaterialParameters
{
	public static partial class MaterialParamTools
	{
		/// <summary>
		/// Rejects, with a plain Exception, data that is not 2-port or where either port's
		/// reference impedance differs from 1.
		/// </summary>
		static internal void CheckSParamData<T>(SParamData<T> sdata) where T : IRealNumber<T>, new()
		{
			if (!sdata.Is2Port) { throw new Exception("S-parameter data must be a 2-port."); }
			Complex<T> one = 1d;
			if ((sdata.PortZr[0] - one).IsNotZero() || (sdata.PortZr[1] - one).IsNotZero()) { throw new Exception("Reference impedance of S-parameter data must be 1 Ohm (reference impedance = characteristic impedance)."); }
		}

		/// <summary>
		/// Both methods share one routine, and the final flag is false for Nicholson-Ross-Weir and
		/// true for the new non-iterative variant.
		/// </summary>
		public static MaterialParamData<T> NicholsonRossWeir<T>(SParamData<T> sdata, T length, double fc = 0.0) where T : IRealNumber<T>, new() { return NicholsonRossWeir_NewNonIterative_Sub(sdata, length, fc, false); }
		public static MaterialParamData<T> NewNonIterative<T>(SParamData<T> sdata, T length, double fc = 0.0) where T : IRealNumber<T>, new() { return NicholsonRossWeir_NewNonIterative_Sub(sdata, length, fc, true); }

		/// <summary>
		/// Returns the index of the first smallest element, so ties keep the earlier index. NaN
		/// never compares smaller, so a NaN at index 0 is kept, and an empty array returns 0.
		/// </summary>
		private static int FindMinIndex(double[] arr)
		{
			int index = 0;
			for (int i = 0; i < arr.Length; i++) {
				if (arr[i] < arr[index]) { index = i; }
			}
			return index;
		}

		public static MaterialParamData<T> Direct<T>(SParamData<T> sdata, double fc = 0.0) where T : IRealNumber<T>, new()
		{
			CheckSParamData(sdata);
			MaterialParamData<T> mdata = new MaterialParamData<T>(sdata.Frequency);
			int nfreq = sdata.NFreq;
			for (int i = 0; i < nfreq; i++) {
				Complex<T> s11 = sdata[i, 0, 0];
				Complex<T> s21 = sdata[i, 1, 0];
				double freq = sdata.Frequency[i];
				// The cutoff correction factor is (fc/f)², or zero when fc is 0, and it blends er
				// as er·(1 − fcf) + fcf.
				double fcf = (fc == 0.0) ? 0.0 : fc * fc / (freq * freq);
				// For example, s11 = −0.2 and s21 = 0 give 1.44/0.64 = 2.25, and with fc = f/2 the
				// factor fcf is 0.25 and er becomes 1.9375.
				mdata.RelativePermittivity[i] = ((((s11 - 1.0).Pow(2) - s21.Pow(2)) / ((s11 + 1.0).Pow(2) - s21.Pow(2))) * (1.0 - fcf) + fcf);
				mdata.RelativePermeability[i] = 1.0;
			}
			return mdata;
		}

		public static MaterialParamData<T> NIST_Iterative<T>(SParamData<T> sdata,
			T l1, T length, T l2,
			double fc = 0.0, Complex<T>[] er_start = null, double er_air = 1.000649, bool ur_fix = true, Complex<T>[] ur_start = null) where T : IRealNumber<T>, new()
		{
			// initial value selection also based on material modeling section in http://dx.doi.org/10.1109/TAP.2016.2620855
			CheckSParamData(sdata);
			MaterialParamData<T> mdata = new MaterialParamData<T>(sdata.Frequency);
			int nfreq = sdata.NFreq;
			// A start array of length 1 applies to every frequency, one of length nfreq gives a
			// start per frequency, and null or any other length falls back to 1.
			int nfreq_er = (er_start == null) ? 0 : er_start.Length;
			int nfreq_ur = (ur_start == null) ? 0 : ur_start.Length;
			for (int ifreq = 0; ifreq < nfreq; ifreq++) {
				Complex<T> er;
				if (nfreq_er == 1) { er = er_start[0]; } else if (nfreq_er == nfreq) { er = er_start[ifreq]; } else { er = 1.0; }
				// With ur_fix the unknowns are (Re er, Im er) and ur is 1; otherwise Re er, Im er,
				// Re ur and Im ur are solved together.
				if (ur_fix) {
					T[] q = new T[] { er.real, er.imag };
					T[] p = NIST_Interative_Parameters(sdata[ifreq, 0, 0], sdata[ifreq, 1, 0], sdata[ifreq, 0, 1], sdata[ifreq, 1, 1], l1, length, l2, sdata.Frequency[ifreq], fc, er_air);
					// Optimizer.Start receives the objective, the start vector and the fixed
					// parameters, and its result is read back in the start vector's layout.
					T[] qm = Optimizer.Start(NIST_Interative_Objective_Function_ur_fix, q, p);
					mdata.RelativePermittivity[ifreq] = new Complex<T>(qm[0], qm[1]);
					mdata.RelativePermeability[ifreq] = 1.0;
				} else {
					Complex<T> ur;
					if (nfreq_ur == 1) { ur = ur_start[0]; } else if (nfreq_ur == nfreq) { ur = ur_start[ifreq]; } else { ur = 1.0; }
					T[] q = new T[] { er.real, er.imag, ur.real, ur.imag };
					T[] p = NIST_Interative_Parameters(sdata[ifreq, 0, 0], sdata[ifreq, 1, 0], sdata[ifreq, 0, 1], sdata[ifreq, 1, 1], l1, length, l2, sdata.Frequency[ifreq], fc, er_air);
					T[] qm = Optimizer.Start(NIST_Interative_Objective_Function_ur_var, q, p);
					mdata.RelativePermittivity[ifreq] = new Complex<T>(qm[0], qm[1]);
					mdata.RelativePermeability[ifreq] = new Complex<T>(qm[2], qm[3]);
				}
			}
			return mdata;
		}

		/// <summary>
		/// Packs the fixed inputs into 14 entries: 0–7 hold the real and imaginary parts of s11,
		/// s21, s12 and s22, 8–10 the three lengths, and 11–13 the frequency, fc and er_air. Both
		/// objective functions index into this exact order.
		/// </summary>
		private static T[] NIST_Interative_Parameters<T>(
			Complex<T> s11, Complex<T> s21, Complex<T> s12, Complex<T> s22,
			T l1, T length, T l2, double f0, double fc, double er_air) where T : IRealNumber<T>, new()
		{
			return new T[] {
				s11.real, s11.imag, s21.real, s21.imag, s12.real, s12.imag, s22.real, s22.imag, // sparams
				l1, length, l2, Convert.ToReal<T>(f0), Convert.ToReal<T>(fc), Convert.ToReal<T>(er_air)
			};
		}
		private static T[] NIST_Interative_Objective_Function_ur_fix<T>(T[] x, T[] p, bool debug) where T : IRealNumber<T>, new()
		{
			Complex<T> er = new Complex<T>(x[0], x[1]);
			Complex<T> ur = 1.0;
			Complex<T> s11 = new Complex<T>(p[0], p[1]);
			Complex<T> s21 = new Complex<T>(p[2], p[3]);
			Complex<T> s12 = new Complex<T>(p[4], p[5]);
			Complex<T> s22 = new Complex<T>(p[6], p[7]);
			T l1 = p[8], length = p[9], l2 = p[10];
			double f0 = p[11].Value, fc = p[12].Value, er_air = p[13].Value;
			Complex<T>[] s11s21_out = NIST_Interative_Objective_Function_Sub(er, ur, s11, s21, s12, s22, l1, length, l2, f0, fc, er_air);
			// Returns the first two complex outputs of the shared routine, split into their real
			// and imaginary parts.
			return new T[] { s11s21_out[0].real, s11s21_out[0].imag, s11s21_out[1].real, s11s21_out[1].imag };
		}
		private static T[] NIST_Interative_Objective_Function_ur_var<T>(T[] x, T[] p, bool debug) where T : IRealNumber<T>, new()
		{
			Complex<T> er = new Complex<T>(x[0], x[1]);
			Complex<T> ur = new Complex<T>(x[2], x[3]);
			Complex<T> s11 = new Complex<T>(p[0], p[1]);
			Complex<T> s21 = new Complex<T>(p[2], p[3]);
			Complex<T> s12 = new Complex<T>(p[4], p[5]);
			Complex<T> s22 = new Complex<T>(p[6], p[7]);
			T l1 = p[8], length = p[9], l2 = p[10];
			double f0 = p[11].Value, fc = p[12].Value, er_air = p[13].Value;
			Complex<T>[] s11s21_out = NIST_Interative_Objective_Function_Sub(er, ur, s11, s21, s12, s22, l1, length, l2, f0, fc, er_air);
			return new T[] { s11s21_out[0].real, s11s21_out[0].imag, s11s21_out[1].real, s11s21_out[1].imag };
		}

		public static SParamData<T> MaterialParamDataToSParamData<T>(MaterialParamData<T> mdata,
			T l1, T length, T l2,
			double fc = 0.0, double er_air = 1.000649) where T : IRealNumber<T>, new()
		{
			double c_square = Const.c0 * Const.c0;
			double c_square_air = c_square / er_air;
			double n_air = System.Math.Sqrt(er_air);
			double mu0 = Const.u0;
			// The cutoff wavenumber squared is (2π·fc/c0)², which is zero when fc is 0 and reduces
			// both propagation constants to the plane-wave case.
			double kc_square = 2.0 * System.Math.PI * fc * (2.0 * System.Math.PI * fc) / c_square;
			Complex<T> one = 1.0;
			int nfreq = mdata.NFreq;
			SParamData<T> sdata = new SParamData<T>(mdata.Frequency, 2, one);
			for (int i = 0; i < nfreq; i++) {
				double omg = 2.0 * System.Math.PI * mdata.Frequency[i];
				double omg_square = omg * omg;
				Complex<T> ur = mdata.RelativePermeability[i];
				Complex<T> er = mdata.RelativePermittivity[i];

				Complex<T> gammap = mu0 * ur;
				Complex<T> gammapc = ((kc_square - omg_square * ur * er / c_square).Sqrt());
				Complex<T> gammapca = (((Complex<T>)(kc_square - omg_square / c_square_air)).Sqrt()); // air section

				Complex<T> ganna;
				// Without a cutoff, the reflection comes from the impedance ratio √(ur/er)·n_air;
				// with a cutoff, it comes from the ratios of the propagation constants to the
				// permeabilities.
				if (fc == 0) {
					Complex<T> n0c = ((ur / er).Sqrt());
					ganna = (n0c * n_air - 1.0) / (n0c * n_air + 1.0);
				} else {
					ganna = (gammapca / mu0 - gammapc / gammap) / (gammapca / mu0 + gammapc / gammap);
				}

				// These are the transmission factors through the l1 air section, the l2 air
				// section and the sample, and S11 and S22 see their own air section squared.
				Complex<T> g_x0 = (-gammapca * l1).Exp();
				Complex<T> g_x2 = (-gammapca * l2).Exp();
				Complex<T> g_x3 = (-gammapc * length).Exp();
				Complex<T> num_part = ganna * (1 - g_x3.Pow(2));
				Complex<T> den_part = 1 - (ganna * g_x3).Pow(2);
				Complex<T> part = num_part / den_part;

				Complex<T> s11_total = g_x0.Pow(2) * part;
				sdata[i, 0, 0] = s11_total;
				Complex<T> s22_total = g_x2.Pow(2) * part;
				sdata[i, 1, 1] = s22_total;

				// Both transmission terms get the same value, so the result is reciprocal. For
				// example, er = ur = er_air = 1 with fc = 0 gives a reflection of 0, s11 = s22 = 0
				// and s21 = exp(−γ·(l1 + length + l2)).
				Complex<T> s12_total = g_x0 * g_x2 * g_x3 * (1 - ganna.Pow(2)) / den_part;
				sdata[i, 1, 0] = s12_total;
				sdata[i, 0, 1] = s12_total;

			}
			return sdata;
		}
	}
}
