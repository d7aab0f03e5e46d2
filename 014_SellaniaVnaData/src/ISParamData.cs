using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.MathHelper;
using Sellania.UncLib.Core.ExtensionMethods;
using div = Sellania.UncLib.Core.MathHelper.MathHelperField;
using static Sellania.UncLib.Core.MathHelper.Complex;

namespace Sellania.Vna.Data
{
	/// <summary>
	/// Sotres S-Parameter data matrices.  All matrices have the same dimensions: ports x ports x frequency steps.
	/// This class also stores the monitored port reference impedances and the frequency vector.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface ISParamData<T> where T : IRealNumber<T>, new()
	{
		/// <summary>
		/// Frequency data. Frequency points are in Hertz. The length is the same as xxxM_Data.
		/// </summary>
		double[] Frequency { get; set; }
		/// <summary>
		/// Port description
		/// </summary>
		VnaPortDescription[] Ports { get; set; }
		/// <summary>
		/// Port termination impedances. The length of array is PortCount. Z0 refers to the last dimension of all S parameter arrays (S11_Data etc.) in this class.
		/// </summary>
		Complex<T>[] PortZr { get; set; }
		/// <summary>
		/// Raw Data.  Ports x Ports x Frequency
		/// </summary>
		Complex<T>[][][] Data { get; set; }
		/// <summary>
		/// Indicates wheter the data is a 1-Port S Parameter.
		/// </summary>
		bool Is1Port { get; }
		/// <summary>
		///  Indicates wheter the data is a 2-Port S Parameter.
		/// </summary>
		bool Is2Port { get; }
		/// <summary>
		/// Number frequency points.
		/// </summary>
		int NFreq { get; }
		/// <summary>
		/// Number of ports.
		/// </summary>
		int NPorts { get; }
		/// <summary>
		/// Access to the raw data matrix.
		/// </summary>
		/// <param name="i0"></param>
		/// <returns></returns>
		Complex<T>[][] this[int i0] { get; set; }
		/// <summary>
		/// Access to the raw data matrix.
		/// </summary>
		/// <param name="i1"></param>
		/// <returns></returns>
		Complex<T>[] this[int i1, int i2] { get; set; }
		/// <summary>
		/// Access to the raw data matrix.
		/// </summary>
		/// <param name="i0"></param>
		/// <returns></returns>
		Complex<T> this[int i0, int i1, int i2] { get; set; }
		/// <summary>
		/// Initializes a previously empty data structure.
		/// </summary>
		/// <param name="nfreq"></param>
		/// <param name="nports"></param>
		void Init(int nfreq, int nports);
		/// <summary>
		/// Initializes the data structure.
		/// </summary>
		/// <param name="freq"></param>
		/// <param name="nports"></param>
		/// <param name="Zr"></param>
		void Init(double[] freq, int nports, Complex<T> Zr);
		/// <summary>
		/// Initializes with one port per impedance entry, so the port count is portZr.Length.
		/// </summary>
		void Init(double[] freq, Complex<T>[] portZr);
		/// <summary>
		/// A single impedance value is used for every port listed.
		/// </summary>
		void Init(double[] freq, int[] ports, Complex<T> portZr);
		void Init(double[] freq, VnaPortDescription[] ports, Complex<T> portZr);
		/// <summary>
		/// Takes one impedance per port, so portZr and ports are expected to have the same length.
		/// </summary>
		void Init(double[] freq, int[] ports, Complex<T>[] portZr);
		void Init(double[] freq, VnaPortDescription[] ports, Complex<T>[] portZr);
		/// <summary>
		/// The overloads that take defaultValue fill every matrix element with it instead of
		/// leaving elements at their default.
		/// </summary>
		void Init(double[] freq, Complex<T>[] portZr, Complex<T> defaultValue);
		void Init(double[] freq, int[] ports, Complex<T> portZr, Complex<T> defaultValue);
		void Init(double[] freq, VnaPortDescription[] ports, Complex<T> portZr, Complex<T> defaultValue);
		void Init(double[] freq, int[] ports, Complex<T>[] portZr, Complex<T> defaultValue);
		void Init(double[] freq, VnaPortDescription[] ports, Complex<T>[] portZr, Complex<T> defaultValue);
		/// <summary>
		/// Returns the index of the given port or -1, if not found
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		int FindPortIndex(VnaPortDescription port);
		/// <summary>
		/// Returns a data set holding only the frequency point at index i0.
		/// </summary>
		SParamData<T> SingleFrequency(int i0);
		/// <summary>
		/// Converts to a data set whose values use another real-number type.
		/// </summary>
		SParamData<T2> ConvertTo<T2>() where T2 : IRealNumber<T2>, new();
	}

}
