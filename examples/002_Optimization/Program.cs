using System;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.Optimization;

// Fits the Michaelis-Menten law v = vmax*s/(km + s) to six measured rates v, each with a standard
// uncertainty of 2 %, and prints vmax and km with the uncertainties the optimizer propagates from
// the measurements.
// Usage: mono OptimizationExample.exe
class Program
{
    static readonly double[] s = { 0.5, 1, 2, 4, 8, 16 };
    static readonly double[] v = { 0.98, 1.63, 2.54, 3.31, 3.97, 4.41 };

    static UncNumber[] Residuals(UncNumber[] x, UncNumber[] p, bool debug)
    {
        var f = new UncNumber[p.Length];
        for (int i = 0; i < p.Length; i++)
        {
            f[i] = x[0] * s[i] / (x[1] + s[i]) - p[i];
        }
        return f;
    }

    static void Main()
    {
        var p = new UncNumber[v.Length];
        for (int i = 0; i < v.Length; i++)
        {
            p[i] = new UncNumber(v[i], 0.02 * v[i]);
        }

        UncNumber[] x = Optimizer.Start(Residuals, new UncNumber[] { 1.0, 1.0 }, p);

        Console.WriteLine("vmax = " + x[0]);
        Console.WriteLine("km   = " + x[1]);
    }
}
