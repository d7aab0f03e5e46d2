/*
 * Wraps the SignalProcessing transforms for time-domain display. ComputeTimeScale yields the time
 * axis and ComputeTimeDomain the transformed values for the same frequency list and mode.
 * CreateWindow turns the GUI window choice into a Window object. Both compute methods return an
 * empty array instead of throwing, both for fewer than two frequency points and for any exception,
 * which they write to the console.
 */
using System;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.Vna.Data.SignalProcessing;

namespace Sellania.Vna.Data.Gui
{
	internal class VnaDataTimeDomain
	{
		public static double[] ComputeTimeScale(double[] freq, Mode mode)
		{
			// A null frequency array counts as length 0, so null, empty and single-point inputs
			// all give an empty scale.
			if ((freq == null ? 0 : freq.Length) < 2)
			{
				return new double[0];
			}

			try
			{
				return Transforms.ComputeTimeScale(freq, mode);
			}
			catch (Exception ex)
			{
				System.Console.WriteLine("WARNING ComputeTimeScale:  " + ex.Message);
				return new double[0];
			}
		}


		public static Complex<T>[] ComputeTimeDomain<T>(double[] freq, Complex<T>[] data,  Mode mode, VnaDataTimeDomainWindow window, bool unc) where T: IRealNumber<T>, new()
		{
			if ((freq == null ? 0 : freq.Length) < 2)
			{
				return new Complex<T>[0];
			}

			try
			{
				Window win = CreateWindow(window);

				// Without uncertainty, the data is round-tripped through ComplexNumber and back to
				// Complex<T>, and ignoreUncLen is set for the transform.
				Complex<T>[] d = unc ? data : Convert.ToComplex<T>(Convert.ToComplexNumber<T>(data));
				bool ignoreUncLen = unc == false;

				double[] ts;
				// The time scale returned through ts is discarded here; callers obtain it
				// separately from ComputeTimeScale.
				T[] td = Transforms.ComputeTimeDomain<T>(freq, d, mode, win, out ts, ignoreUncLen);

				Complex<T>[] ret = new Complex<T>[td.Length];
				// Each real time-domain value is converted into one Complex<T> element of the
				// result.
				for (int i = 0; i < td.Length; ++i)
				{
					ret[i] = td[i];
				}

				return ret;

			}
			catch (Exception ex)
			{
				System.Console.WriteLine("WARNING ComputeTimeDomain:  " + ex.Message);
				return new Complex<T>[0];
			}
		}


		/// <summary>
		/// Returns null for any value without a case, and ComputeTimeDomain passes that null on to
		/// the transform unchanged.
		/// </summary>
		public static Window CreateWindow(VnaDataTimeDomainWindow window)
		{
			switch (window)
			{
				case VnaDataTimeDomainWindow.Rectangular:
					{
						return new RectangularWindow();
					}
				case VnaDataTimeDomainWindow.Triangle:
					{
						return new TriangleWindow();
					}
				case VnaDataTimeDomainWindow.Hann:
					{
						return new HannWindow();
					}
				case VnaDataTimeDomainWindow.Hamming:
					{
						return new HammingWindow();
					}
				case VnaDataTimeDomainWindow.Blackman:
					{
						return new BlackmanWindow();
					}
				case VnaDataTimeDomainWindow.Blackman_Harris:
					{
						return new BlackmanHarrisWindow();
					}
				case VnaDataTimeDomainWindow.Blackman_Nuttall:
					{
						return new BlackmanNuttallWindow();
					}
				case VnaDataTimeDomainWindow.Exact_Blackman:
					{
						return new ExactBlackmanWindow();
					}
				case VnaDataTimeDomainWindow.Flat_Top:
					{
						return new FlatTopWindow();
					}
				case VnaDataTimeDomainWindow.Minimum_Kaiser:
					{
						return new MinimumKaiserWindow();
					}
				case VnaDataTimeDomainWindow.Normal_Kaiser:
					{
						return new NormalKaiserWindow();
					}
				case VnaDataTimeDomainWindow.Maximum_Kaiser:
					{
						return new MaximumKaiserWindow();
					}
			}
			return null;
		}
	}
}
