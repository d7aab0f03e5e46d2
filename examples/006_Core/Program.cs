using System;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;

// Builds a 2x3 complex array, does some element-wise maths on it and prints the results.
// Usage: mono CoreExample.exe
class Program
{
    static void Main()
    {
        var re = new RealNArray<Number>();
        re.Init2dData(new Number[,] { { 1, 2, 3 }, { -1, 0, 0.5 } });
        var im = new RealNArray<Number>();
        im.Init2dData(new Number[,] { { 0, 1, -2 }, { 1, -1, 0 } });
        var z = new ComplexNArray<Number>();
        z.InitReIm(re, im);

        Console.WriteLine("z:");
        z.Debug();
        Console.WriteLine("z .* z + 1:");
        z.Multiply(z).LAdd(1).Debug();
        Console.WriteLine("sqrt(z):");
        z.Sqrt().Debug();
        Console.WriteLine("abs(z) and angle(z):");
        z.Abs().Debug();
        z.Angle().Debug();
        Console.WriteLine("z' (conjugate transpose):");
        z.CTranspose().Debug();
    }
}
