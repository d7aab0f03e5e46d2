using System;
using System.Globalization;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.DistProp;

// Does what a COM client does with the DistProp wrappers, here as plain .NET objects: the
// reflection coefficient G = (Z - Z0) / (Z + Z0) of a load Z = 60 + 20j Ohm, with a standard
// uncertainty of 2 Ohm on each part, against Z0 = 50 Ohm. Prints |G| and its phase with function
// value, mean, standard uncertainty and 95 % coverage interval.
// Usage: mono COMDistPropExample.exe
class Program
{
    static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        var value = new ComplexNumber();
        value.InitDblReIm(60, 20);
        var covariance = new RealArray();
        covariance.InitDbl(new double[] { 4, 0, 0, 4 });
        covariance.Reshape(new[] { 2, 2 });
        var z = new ComplexUncNumber();
        z.Init(value, covariance, 0);
        var z0 = new ComplexUncNumber();
        z0.InitDbl(50);

        ComplexUncNumber g = z.Subtract(z0).Divide(z.Add(z0));
        var degrees = new RealUncNumber();
        degrees.InitDbl(180 / Math.PI);
        Print("|G|", g.Abs());
        Print("phase/deg", g.Angle().Multiply(degrees));
        Console.WriteLine("max level {0}, chain rule evaluations {1}", new Global().MaxLevel, new Global().ChainRuleCounter);
    }

    static void Print(string name, RealUncNumber x)
    {
        double[] ci = x.GetCoverageInterval(0.95).DblValue();
        Console.WriteLine("{0,-10} f = {1,8:F4}  mean = {2,8:F4}  u = {3,7:F4}  95 % [{4:F4}, {5:F4}]",
            name, x.GetFcnValue().DblValue(), x.DblValue(), x.GetStdUnc().DblValue(), ci[0], ci[1]);
    }
}
