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
	/// Stores incident (A) and scattered (B) wave data for each port and frequency point.
	/// </summary>
	public interface IWaveParamData<T> where T : IRealNumber<T>, new()
	{
		/// <summary>
		/// Frequency data. Frequency points are in Hertz. The length is the same as xxxM_Data.
		/// </summary>
		double[] Frequency { get; set; }
		/// <summary>
		/// Port Description
		/// </summary>
		VnaPortDescription[] Ports { get; set; }
		/// <summary>
		/// Port termination impedances. The length of array is PortCount. 
		/// </summary>
		Complex<T>[] PortZr { get; set; }
		/// <summary>
		/// Incident wave (drive) waves. 
		/// </summary>
		Complex<T>[][][] A { get; set; }
		/// <summary>
		/// Scattered waves.
		/// </summary>
		Complex<T>[][][] B { get; set; }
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
		/// <param name="Z0"></param>
		/// <param name="portZr"></param>
		void Init(double[] freq, int[] ports, Complex<T>[] portZr = null);
		/// <summary>
		/// Fills every element of the A and B matrices with defaultValue.
		/// </summary>
		void Init(double[] freq, int[] ports, Complex<T>[] portZr, Complex<T> defaultValue);
		void Init(double[] freq, VnaPortDescription[] ports, Complex<T>[] portZr = null);
		void Init(double[] freq, VnaPortDescription[] ports, Complex<T>[] portZr, Complex<T> defaultValue);
		/// <summary>
		/// Initializes from VNA data; forceDiagonalAMatrix selects whether the A matrix is forced
		/// to be diagonal.
		/// </summary>
		void Init(VnaData<T> vdata, bool forceDiagonalAMatrix);
		/// <summary>
		/// Converts the waves to S-parameters.
		/// </summary>
		SParamData<T> ConvertToSParamData();
		/// <summary>
		/// includeSParam chooses whether S-parameters are added to the resulting parameter list.
		/// </summary>
		VnaData<T> ConvertToVnaData(bool includeSParam);
		/// <summary>
		/// Returns the index of the given port or -1, if not found
		/// </summary>
		/// <param name="number"></param>
		/// <returns></returns>
		int FindPortIndex(VnaPortDescription port);
		/// <summary>
		/// Converts to a data set whose values use another real-number type.
		/// </summary>
		WaveParamData<T2> ConvertTo<T2>() where T2 : IRealNumber<T2>, new();
	}
}
