using System.IO;

namespace Sellania.UncLib.Core.IO
{
    /// <summary>
    /// Exposes BinaryWriter's protected 7-bit integer encoding so stored uncertainty objects can
    /// write compact counts. Read back by MyBinaryReader.
    /// </summary>
    public class MyBinaryWriter : BinaryWriter
    {
        public MyBinaryWriter(Stream stream) : base(stream) { }

        public new void Write7BitEncodedInt(int i)
        {
            base.Write7BitEncodedInt(i);
        }
    }
}
