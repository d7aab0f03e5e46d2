using System;
using System.Globalization;
using Sellania.UncLib.DistProp;
using Sellania.UncLib.DistProp.Misc;

// Power P = V^2 / R dissipated in a resistor, with V = 10 V (u = 1 V) and R = 5 Ohm (u = 0.5 Ohm),
// propagated to orders 1 to 4: the mean moves away from the function value and the distribution
// gets skewed as higher orders are kept.
// Usage: mono DistPropExample.exe
class Program
{
    static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        UncNumber v = new UncNumber(10, 1), r = new UncNumber(5, 0.5);
        Console.WriteLine("level  P(V,R)   mean     std unc  skewness");
        for (int level = 1; level <= 4; level++)
        {
            Global.MaxLevel = level;
            UncNumber p = v * v / r;
            double u = p.StdUnc;
            Console.WriteLine("{0,5}  {1,7:F4}  {2,7:F4}  {3,7:F4}  {4,8:F4}", level, p.FcnValue, p.Value, u, p.GetMoment(3) / (u * u * u));
        }
        Console.WriteLine("chain rule evaluations: " + Global.ChainRuleCounter);
    }
}
