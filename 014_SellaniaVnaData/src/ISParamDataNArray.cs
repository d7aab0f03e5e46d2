/*
 * Reads and replaces an object's data as a single ComplexNArray.
 */
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Ndims;

namespace Sellania.Vna.Data
{
	public interface ISParamDataNArray<T>
		where T : IRealNumber<T>, new()
	{
		ComplexNArray<T> GetNArrayData();
		void SetNArrayData(ComplexNArray<T> nArrayData);
	}
}
