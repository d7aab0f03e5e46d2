namespace Sellania.UncLib.Core.Identifier
{
    /// <summary>
    /// Category of the quantity an input id belongs to, stored in the influence field of an id.
    /// </summary>
    public enum TypeCategory : ushort
    {
        uncNumbers
    }
}
