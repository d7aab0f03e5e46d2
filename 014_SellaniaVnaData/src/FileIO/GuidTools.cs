using System;
using System.IO;
using System.Security.Cryptography;

namespace Sellania.Vna.Data.FileIO
{
	/// <summary>
	/// Guids derived from content, so that the uncertainties read from one file always get the
	/// same input ids.
	/// </summary>
	public static class GuidTools
	{
		/// <summary>
		/// A Guid from the MD5 hash of the stream's bytes from its current position on. The stream
		/// is put back where it was, so the caller can read it afterwards.
		/// </summary>
		public static Guid CreateFromStream(Stream fs)
		{
			long pos = fs.Position;
			byte[] hash;
			using (MD5 md5 = MD5.Create())
			{
				hash = md5.ComputeHash(fs);
			}
			fs.Position = pos;
			return new Guid(hash);
		}
	}
}
