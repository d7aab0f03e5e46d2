namespace Sellania.UncLib.Core.Identifier
{
    /// <summary>
    /// Sub-category of the quantity an input id belongs to, stored in the version field of an id.
    /// </summary>
    public enum TypeSubCategory : byte
    {
        variable
    }
}
