/*
 * Loads an S-parameter file of any port count, converts it to Z-parameters and prints, for each
 * frequency, an N by N block of complex impedances, one line per row port, read through the z[f,
 * i, j] indexer.
 */
using System;
using Sellania.UncLib.Core;
using Sellania.Vna.Data;
using Sellania.Vna.Data.FileIO;

// Loads a Touchstone file, converts the S-parameters to Z-parameters and prints them.
// Usage: mono VnaDataExample.exe file.s2p
class Program
{
    static void Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("Usage: VnaDataExample.exe file.sNp");
            return;
        }
        SParamData<Number> s = Generic.LoadSParamData<Number>(args[0]);
        var z = new ZParamData<Number>(s);
        Console.WriteLine("{0} ports, {1} frequencies, Zr = {2} Ohm", s.NPorts, s.NFreq, s.PortZr[0].real.Value);
        for (int f = 0; f < z.NFreq; f++)
        {
            Console.WriteLine("f = {0:g6} Hz", z.Frequency[f]);
            for (int i = 0; i < z.NPorts; i++)
            {
                for (int j = 0; j < z.NPorts; j++)
                {
                    Complex<Number> v = z[f, i, j];
                    // The sign is written separately and the imaginary part as its absolute value,
                    // so an imaginary part of -3 prints as "- 3.000i" rather than "+ -3.000i".
                    Console.Write("  Z{0}{1} = {2,10:f3} {3} {4,9:f3}i Ohm", z.Ports[i], z.Ports[j], v.real.Value, v.imag.Value < 0 ? "-" : "+", System.Math.Abs(v.imag.Value));
                }
                Console.WriteLine();
            }
        }
    }
}
