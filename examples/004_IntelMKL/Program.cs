using System;
using Sellania.IntelMKL;

// Fits y = a*exp(-b*t) to 20 samples of 3*exp(-0.5*t) plus Gaussian noise (sigma 0.05, drawn
// from an MKL random stream) with the bounded trust-region solver, then prints a and b with their
// standard uncertainties from s^2 * inv(J'J).
// Usage: mono IntelMklExample.exe [seed]
class Program
{
    static readonly double[] t = new double[20];
    static readonly double[] y = new double[20];

    static void Residuals(ref int m, ref int n, double[] x, double[] f)
    {
        for (int i = 0; i < m; i++)
        {
            f[i] = y[i] - x[0] * Math.Exp(-x[1] * t[i]);
        }
    }

    static void Jacobian(ref int m, ref int n, double[] x, double[,] fjac)
    {
        for (int i = 0; i < m; i++)
        {
            fjac[0, i] = -Math.Exp(-x[1] * t[i]);
            fjac[1, i] = x[0] * t[i] * Math.Exp(-x[1] * t[i]);
        }
    }

    static void Main(string[] args)
    {
        IntPtr stream = MKL.InitRng(args.Length > 0 ? uint.Parse(args[0]) : 1u);
        double[] noise = MKL.RngGaussian(stream, t.Length, 0, 0.05);
        MKL.DeleteRng(stream);
        for (int i = 0; i < t.Length; i++)
        {
            t[i] = 0.25 * i;
            y[i] = 3 * Math.Exp(-0.5 * t[i]) + noise[i];
        }

        double[] x, f;
        double[,] fjac;
        MKLOptimizer.Start(Residuals, Jacobian, new[] { 1.0, 1.0 }, new[] { 0.0, 0.0 }, new[] { 10.0, 10.0 }, t.Length, out x, out f, out fjac);

        double s2 = 0;
        foreach (double r in MKL.Multiply(f, f))
        {
            s2 += r / (t.Length - x.Length);
        }
        double[,] cov = MKL.Inv(MKL.Dot(fjac, MKL.Transpose(fjac)));
        Console.WriteLine("a = " + x[0].ToString("F4") + " +- " + Math.Sqrt(s2 * cov[0, 0]).ToString("F4"));
        Console.WriteLine("b = " + x[1].ToString("F4") + " +- " + Math.Sqrt(s2 * cov[1, 1]).ToString("F4"));
    }
}
