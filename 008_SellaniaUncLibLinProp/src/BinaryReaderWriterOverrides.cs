/*
 * Derives writer and reader types from the Core.IO ones and exposes their 7-bit encoded integer
 * methods as public wrappers that forward each call to the base implementation.
 */
using System.IO;

namespace Sellania.UncLib.LinProp
{
    internal class MyBinaryWriter : Core.IO.MyBinaryWriter
    {
        public MyBinaryWriter(Stream stream) : base(stream) { }
        public void Write7BitEncodedInt(int i)
        { base.Write7BitEncodedInt(i); }
    }

    internal class MyBinaryReader : Core.IO.MyBinaryReader
    {
        public MyBinaryReader(Stream stream) : base(stream) { }
        public int Read7BitEncodedInt()
        { return base.Read7BitEncodedInt(); }
    }
}
