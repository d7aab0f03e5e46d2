namespace Sellania.UncLib.Core
{
    /// <summary>
    /// Non-generic base of Const2018&lt;T&gt;, the CODATA 2018 constants for a number type T.
    /// </summary>
    public class Const2018
    {
    }
}
