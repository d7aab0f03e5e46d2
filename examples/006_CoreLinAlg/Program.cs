using System;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;

// Solves the linear system a * x = b and prints x.
// Usage: mono CoreLinAlgExample.exe
class Program
{
    static void Main()
    {
        //  x1 + 2 x2 -   x3 =  2
        // 2 x1 -  x2 + 3 x3 =  9
        // 3 x1 +  x2 +   x3 =  8
        var a = new RealNArray<Number>();
        a.Init2dData(new Number[,] { { 1, 2, -1 }, { 2, -1, 3 }, { 3, 1, 1 } });
        var b = new RealNArray<Number>();
        b.Init1dData(new Number[] { 2, 9, 8 });

        var x = RealLinAlg<Number>.Solve(a, b);
        Console.WriteLine("x:");
        x.Debug();
    }
}
