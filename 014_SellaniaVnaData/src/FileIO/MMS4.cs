using System;
using System.IO;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.FileIO
{
	/// <summary>
	/// Import of MMS4 ".dsd" files. No description of that format is at hand, so it is not
	/// supported: loading a ".dsd" file throws.
	/// </summary>
	public static class MMS4
	{
		/// <summary>Closes the stream and throws NotSupportedException.</summary>
		public static object LoadDSD<T>(Stream fs, string fileName) where T : IRealNumber<T>, new()
		{
			fs.Close();
			throw new NotSupportedException("The MMS4 .dsd format is not supported: " + fileName);
		}
	}
}
