namespace Sellania.UncLib.Core.MathHelper
{
    /// <summary>
    /// Helpers on fields of numbers. Named by an alias in the VNA parameter interfaces; it holds
    /// no member yet.
    /// </summary>
    public static class MathHelperField
    {
    }
}
