namespace Sellania.UncLib.Core.MathHelper
{
    /// <summary>
    /// Helpers on complex numbers, imported with using static by the VNA parameter interfaces; it
    /// holds no member yet. Non-generic, so it does not clash with Core.Complex&lt;T&gt;.
    /// </summary>
    public static class Complex
    {
    }
}
