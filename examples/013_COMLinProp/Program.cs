using System;
using System.Globalization;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.LinProp;

// Does what a COM client does with the LinProp wrappers, here as plain .NET objects: a sensor is
// calibrated at three reference temperatures (0, 50, 100 degC, exact) where it reads 0.100, 0.598
// and 1.103 V with a standard uncertainty of 2 mV each. A straight line r = a + b T is fitted by
// least squares; a new reading of 0.750 V (u = 2 mV) is turned into a temperature T = (r - a) / b.
// Prints the line with the correlation of a and b, T with its 95 % coverage interval, and the
// budget of T over the four readings.
// Usage: mono COMLinPropExample.exe
class Program
{
    static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        var design = new RealArray();
        design.InitDbl(new double[] { 1, 1, 1, 0, 50, 100 });
        design.Reshape(new[] { 3, 2 });
        var a = new RealUncArray();
        a.Init(design);
        var value = new RealArray();
        value.InitDbl(new double[] { 0.100, 0.598, 1.103 });
        value.Reshape(new[] { 3, 1 });
        var covariance = new RealArray();
        covariance.InitDbl(new double[] { 4e-6, 0, 0, 0, 4e-6, 0, 0, 0, 4e-6 });
        covariance.Reshape(new[] { 3, 3 });
        var readings = new RealUncArray();
        readings.Init(value, covariance, 0);

        RealUncArray line = new RealUncLinAlg().LstSqrSolve(a, readings);
        double[] corr = line.GetCorrelation().DblValue();
        Print("a/V", line.GetItem1d(0));
        Print("b/(V/degC)", line.GetItem1d(1));
        Console.WriteLine("correlation(a, b) = {0:F4}", corr[1]);

        var reading = new RealUncNumber();
        var r = new RealNumber();
        r.InitDbl(0.750);
        reading.Init(r, 0.002, 0);
        RealUncNumber t = reading.Subtract(line.GetItem1d(0)).Divide(line.GetItem1d(1));
        Print("T/degC", t);
        var all = new RealUncArray();
        all.Init1dData(new[] { readings.GetItem1d(0), readings.GetItem1d(1), readings.GetItem1d(2), reading });
        double[] budget = t.GetUncComponent(all).DblValue();
        Console.WriteLine("budget of T/degC over the readings at 0, 50, 100 degC and the new one: {0:F4} {1:F4} {2:F4} {3:F4}",
            budget[0], budget[1], budget[2], budget[3]);
        Console.WriteLine("chain rule evaluations {0}", new Global().ChainRuleCounter);
    }

    static void Print(string name, RealUncNumber x)
    {
        double[] ci = x.GetCoverageInterval(0.95).DblValue();
        Console.WriteLine("{0,-11} {1,10:G6}  u = {2,9:G4}  95 % [{3:G6}, {4:G6}]",
            name, x.DblValue(), x.GetStdUnc().DblValue(), ci[0], ci[1]);
    }
}
