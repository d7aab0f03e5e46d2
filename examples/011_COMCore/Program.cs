using System;
using Sellania.UncLibCOM.Core;

// Does what a COM client (a spreadsheet macro, say) does with the COM classes, here as plain .NET
// objects: it hands in doubles, calls the wrappers and reads doubles back. It prints the
// response H = 1 / (1 + j w R C) of an RC low-pass filter (R = 1 kOhm, C = 100 nF) in dB and
// degrees at a few frequencies.
// Usage: mono COMCoreExample.exe
class Program
{
    static void Main()
    {
        double[] f = { 10, 100, 1000, 1591.55, 10000 };
        double[] wrc = new double[f.Length];
        for (int k = 0; k < f.Length; k++)
        {
            wrc[k] = 2 * Math.PI * f[k] * 1e3 * 100e-9;
        }

        var jwrc = new ComplexArray();
        jwrc.InitDblReIm(new double[f.Length], wrc);
        var one = new ComplexNumber();
        one.InitDbl(1);
        ComplexArray h = jwrc.LAdd(one).RDivide(one);

        var twenty = new RealNumber();
        twenty.InitDbl(20);
        var degrees = new RealNumber();
        degrees.InitDbl(180 / Math.PI);
        double[] db = h.Abs().Log10().LMultiply(twenty).DblValue();
        double[] phase = h.Angle().LMultiply(degrees).DblValue();

        Console.WriteLine("    f/Hz     |H|/dB   phase/deg");
        for (int k = 0; k < f.Length; k++)
        {
            Console.WriteLine("{0,8:0.##} {1,10:0.000} {2,11:0.00}", f[k], db[k], phase[k]);
        }
    }
}
