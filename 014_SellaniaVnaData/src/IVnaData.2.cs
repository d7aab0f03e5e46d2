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
	/// Stores VNA measurement data as a list of parameters (S-parameters, receiver waves, switch
	/// terms) sharing one frequency vector.
	/// </summary>
	public interface IVnaData<T> where T : IRealNumber<T>, new()
	{
		/// <summary>
		/// Frequency data. Frequency points are in Hertz
		/// </summary>
		double[] Frequency { get; set; }
		/// <summary>
		/// Port descriptions
		/// </summary>
		VnaPortDescription[] Ports { get; set; }
		/// <summary>
		/// Monitored port termination impedances.
		/// </summary>
		Complex<T>[] PortZr { get; set; }
		/// <summary>
		/// Matrix storing all scattering parameter and power data.
		/// </summary>
		VnaParameterData<T>[] ParameterData { get; set; }
		/// <summary>
		/// Measurement parameter names of the vector network analyzer. e.g. S21, B1 or A2.
		/// </summary>
		string[] ParameterNames { get; }
		/// <summary>
		/// Returns the data as matrix
		/// </summary>
		double[,] DataTable { get; }
		/// <summary>
		/// Returns the data as matrix
		/// </summary>
		double[,] DataTable2 { get; }
		/// <summary>
		/// Indicates wether all results are scattering parameters. 
		/// </summary>
		bool IsSParamData { get; }
		/// <summary>
		/// Indicates wether the dataset solely consists of scattering parameters.
		/// </summary>
		bool IsOnlySParamData { get; }
		/// <summary>
		/// Indicates wether the dataset solely consists of switch terms.
		/// </summary>
		bool IsOnlySwitchTerms { get; }
		/// <summary>
		/// Indicates wether the dataset consists of scattering parameters and switch terms.
		/// </summary>
		bool IsSParamDataAndSwitchTerms { get; }
		/// <summary>
		/// Indicates wether the dataset consists of scattering parameters and reference receiver data.
		/// </summary>
		bool IsSParamDataAndReferenceReceiver { get; }
		/// <summary>
		/// Indicates wether the dataset consists of scattering parameters, reference receiver data and switch terms.
		/// </summary>
		bool IsSParamDataReferenceReceiverAndSwitchTerms { get; }
		/// <summary>
		/// Indicates wether the dataset consists of scattering parameters, reference receiver data and power sensor data.
		/// </summary>
		bool IsSParamDataReferenceReceiverAndPowerSensor { get; }
		/// <summary>
		/// Inits the structures.
		/// </summary>
		/// <param name="nfreq"></param>
		/// <param name="nports"></param>
		/// <param name="nparams"></param>
		void Init(int nfreq, int nports, int nparams);
		/// <summary>
		/// Returns the index of the given parameter or -1, if not found.
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		int FindParameterIndex(VnaParameter p);
		/// <summary>
		/// Returns the index of the given port or -1, if not found.
		/// </summary>
		/// <param name="p"></param>
		/// <returns></returns>
		int FindPortIndex(VnaPortDescription p);


		/// <summary>
		/// Returns a text that describes the reference impedance that applies to the given
		/// parameter.
		/// </summary>
		string GetParameterZrInfo(VnaParameter p);
	}
}
