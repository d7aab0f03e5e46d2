using System;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.MCProp;
using Sellania.UncLib.MCProp.Misc;

// Monte Carlo propagation through a resistor: from a voltage V = 10(0.2) V and a resistance
// R = 50(1) Ohm, the current I = V / R and the power P = V^2 / R, their correlation and the
// histogram of P. Usage: mono MCPropExample.exe [number of samples]
class Program
{
    static void Main(string[] args)
    {
        if (args.Length > 0)
            Global.n = int.Parse(args[0]);
        var v = new UncNumber(new NormalDistribution(10, 0.2), InputId.NewInputId(), "voltage");
        var r = new UncNumber(new NormalDistribution(50, 1), InputId.NewInputId(), "resistance");
        UncNumber i = v / r;
        UncNumber p = v * v / r;
        Console.WriteLine("{0} samples", Global.n);
        Console.WriteLine("I = {0:G6} A, u(I) = {1:G3} A", i.ExpValue, i.StdUnc);
        Console.WriteLine("P = {0:G6} W, u(P) = {1:G3} W (at the input means {2:G6} W)", p.ExpValue, p.StdUnc, p.FcnValue);
        UncList ip = new[] { i, p };
        Console.WriteLine("correlation of I and P: {0:F3}", Unc.GetCorrelation(ip)[0][1].Value);
        Console.WriteLine("histogram of P:");
        Console.Write(p.TextHistogram(60, 12));
    }
}
