using Sellania.UncLib.Core.Ndims;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.MathHelper;
using System.Linq;
using Sellania.UncLib.Core.ExtensionMethods;
using div = Sellania.UncLib.Core.MathHelper.MathHelperField;
using static Sellania.UncLib.Core.MathHelper.Complex;

namespace Sellania.Vna.Data
{
	/// <summary>
	/// Sotres Impedance-Parameter data matrices.  All matrices have the same dimensions: ports x ports x frequency steps.
	/// This class also stores the frequency vector.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface IZParamData<T> where T : IRealNumber<T>, new()
	{
		/// <summary>
		/// Frequency data. Frequency points are in Hertz. The length is the same as Data.
		/// </summary>
		double[] Frequency { get; set; }
		/// <summary>
		/// Port description
		/// </summary>
		VnaPortDescription[] Ports { get; set; }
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
		/// <param name="ncounts"></param>
		void Init(double[] freq, int[] ports);
		/// <summary>
		/// Same as the integer port overload, but with full port descriptions.
		/// </summary>
		void Init(double[] freq, VnaPortDescription[] ports);
		/// <summary>
		/// Initializes the data structure and copy the relevant parameters from a supplied S parameter data set.
		/// </summary>
		/// <param name="freq"></param>
		/// <param name="ncounts"></param>
		/// <param name="Z0"></param>
		/// <param name="portZr"></param>
		/// <returns></returns>
		void Init(SParamData<T> sdata);
		/// <summary>
		/// Returns the index of the given port or -1, if not found
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		int FindPortIndex(VnaPortDescription port);
		/// <summary>
		/// Converts to a data set whose values use another real-number type.
		/// </summary>
		ZParamData<T2> ConvertTo<T2>() where T2 : IRealNumber<T2>, new();
	}
}
