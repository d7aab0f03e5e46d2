using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// Closes the generic uncertainty type over this library's linear list and number types.
    /// </summary>
    public class Unc : GenericUnc<UncList, UncNumber>
    {
    }
}
