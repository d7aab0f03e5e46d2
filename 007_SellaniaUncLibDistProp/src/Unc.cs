using Sellania.UncLib.Core.Unc;
namespace Sellania.UncLib.DistProp
{
    /// <summary>
    /// Containes uncertainty data
    /// </summary>
    public class Unc : GenericUnc<UncList, UncNumber> { }
}
