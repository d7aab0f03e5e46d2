namespace Sellania.UncLib.Core.Unc.Interface
{
    /// <summary>
    /// An uncertainty input: its id and a description (tab-separated parts build the tree of an
    /// uncertainty budget).
    /// </summary>
    public interface IInput
    {
        InputId Id { get; set; }
        string Description { get; set; }
    }
}
