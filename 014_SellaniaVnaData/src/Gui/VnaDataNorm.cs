using System;
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Gui
{
	/// <summary>
	/// Normalisation of traces and checks on sets of VNA data.
	/// </summary>
	public static class VnaDataNorm
	{
		/// <summary>
		/// Divides every trace y[i] point by point by trace y[norm - 1] (norm counts from 1, so the
		/// default 0 of GuiXYPlotAdvanced.Norm means none). With VnaDataNormMode.Value the
		/// divisor is taken without its uncertainty; with Value_Unc it keeps it, so correlated
		/// influences cancel. A norm outside 1..number of traces leaves the traces as they are.
		/// </summary>
		public static T[][] Norm<T>(T[][] y, int norm, VnaDataNormMode mode) where T : IRealNumber<T>, new()
		{
			int n = y == null ? 0 : y.Length;
			if (norm < 1 || norm > n)
				return y;
			T[] d = y[norm - 1];
			T[][] res = new T[n][];
			for (int i = 0; i < n; i++)
			{
				int m = Math.Min(y[i].Length, d.Length);
				res[i] = new T[m];
				for (int j = 0; j < m; j++)
				{
					T dj = mode == VnaDataNormMode.Value ? Convert.ToReal<T>(d[j].Value) : d[j];
					res[i][j] = y[i][j].Divide(dj);
				}
			}
			return res;
		}

		/// <summary>
		/// True when every data set has the same frequency points as the first one (also for no
		/// or one data set).
		/// </summary>
		public static bool SameFrequencyPoints<T>(VnaData<T>[] data) where T : IRealNumber<T>, new()
		{
			int n = data == null ? 0 : data.Length;
			for (int i = 1; i < n; i++)
			{
				if (!data[i].Frequency.SequenceEqual(data[0].Frequency))
					return false;
			}
			return true;
		}
	}
}
