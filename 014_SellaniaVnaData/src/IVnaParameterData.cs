using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
	/// <summary>
	/// Stores the measurement data of a single VNA measurement parameter (S-Parameter, Power etc.) together with the 
	/// VNA Parameter definition.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public interface IVnaParameterData<T> where T : IRealNumber<T>, new()
	{
		/// <summary>
		/// Returns the VNA parameter definition.
		/// </summary>
		VnaParameter Parameter { get; set; }
		/// <summary>
		/// Returns the measurement data.
		/// </summary>
		Complex<T>[] Data { get; set; }
	}
}
