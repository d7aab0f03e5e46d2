namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// A function of plain values, y = f(x), whose uncertainty UncNumerical evaluates
    /// numerically.
    /// </summary>
    public delegate double[] NumericalFunctionDelegate(double[] x);
}
