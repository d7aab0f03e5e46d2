/*
 * Holds complex relative permittivity and permeability for each frequency point. Init sizes the
 * storage from a count or from a frequency array, and ConvertTo changes the numeric type.
 */
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core;

namespace Sellania.Vna.Data.MaterialParameters
{
	public interface IMaterialParamData<T> where T : IRealNumber<T>, new()
	{
		double[] Frequency { get; set; }
		Complex<T>[] RelativePermittivity { get; set; }
		Complex<T>[] RelativePermeability { get; set; }

		int NFreq { get; }

		void Init(int nfreq);
		void Init(double[] freq);
		MaterialParamData<T2> ConvertTo<T2>() where T2 : IRealNumber<T2>, new();
	}
}
