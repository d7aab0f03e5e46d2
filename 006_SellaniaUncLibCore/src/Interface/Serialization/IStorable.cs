namespace Sellania.UncLib.Core.Interface.Serialization
{
    /// <summary>
    /// An object that writes itself to a binary stream and sets itself from one, in a versioned
    /// layout with 7-bit encoded counts.
    /// </summary>
    public interface IStorable
    {
        void BinaryWriteDataTo(IO.MyBinaryWriter writer);
        void BinarySetDataFrom(IO.MyBinaryReader reader);
    }
}
