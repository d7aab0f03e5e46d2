namespace Sellania.UncLib.LinProp
{
    /// <summary>
    /// Right-hand side of the system y' = f(x, y, p) in plain values: the derivatives of the
    /// state y at x for the parameters p.
    /// </summary>
    public delegate double[] OdeFunction2(double x, double[] y, double[] p);
}
