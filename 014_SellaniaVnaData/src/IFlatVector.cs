/*
 * Copies data to and from a flat T array at a position passed by ref, with FlatVectorSize giving
 * the element count.
 */
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
	public interface IFlatVector<T> where T : IRealNumber<T>, new()
	{
		int FlatVectorSize { get; }
		void FlatVectorWriteDataTo(T[] vector, ref int pos);
		void FlatVectorSetDataFrom(T[] vector, ref int pos);
	}
}
