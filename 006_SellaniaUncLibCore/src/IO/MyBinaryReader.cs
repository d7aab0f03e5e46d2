using System.IO;

namespace Sellania.UncLib.Core.IO
{
    /// <summary>
    /// Exposes BinaryReader's protected 7-bit integer decoding, the partner of MyBinaryWriter.
    /// </summary>
    public class MyBinaryReader : BinaryReader
    {
        public MyBinaryReader(Stream stream) : base(stream) { }

        public new int Read7BitEncodedInt()
        {
            return base.Read7BitEncodedInt();
        }
    }
}
