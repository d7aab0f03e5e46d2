/*
 * Writes an object's data to a BinaryWriter and restores it from a BinaryReader.
 */
using System.IO;

namespace Sellania.Vna.Data.FileIO
{
	public interface IBinary
	{
		void BinaryWriteDataTo(BinaryWriter writer, bool removeSmallUncInfluences = false);
		void BinarySetDataFrom(BinaryReader reader);
	}
}
