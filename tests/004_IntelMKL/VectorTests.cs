using System;
using Sellania.IntelMKL;
using Xunit;

namespace Sellania.Tests.IntelMKL
{
    /// <summary>Vector functions, FFT and random streams.</summary>
    public class VectorTests
    {
        [Fact]
        public void UnaryFunctionsMatchSystemMath()
        {
            double[] x = { 0.1, 0.5, 0.9 };
            var cases = new (Func<double[], double[]> mkl, Func<double, double> math)[]
            {
                (MKL.Abs, Math.Abs), (MKL.Sqrt, Math.Sqrt), (MKL.Exp, Math.Exp), (MKL.Log, Math.Log),
                (MKL.Log10, Math.Log10), (MKL.Sin, Math.Sin), (MKL.Cos, Math.Cos), (MKL.Tan, Math.Tan),
                (MKL.Asin, Math.Asin), (MKL.Acos, Math.Acos), (MKL.Atan, Math.Atan), (MKL.Sinh, Math.Sinh),
                (MKL.Cosh, Math.Cosh), (MKL.Tanh, Math.Tanh), (MKL.Negative, v => -v),
                (v => MKL.Pow(v, 2.5), v => Math.Pow(v, 2.5)),
                (MKL.Asinh, v => Math.Log(v + Math.Sqrt(v * v + 1))),
                (MKL.Atanh, v => 0.5 * Math.Log((1 + v) / (1 - v))),
                (v => MKL.Acosh(MKL.Add(v, new double[] { 1, 1, 1 })), v => Math.Log(v + 1 + Math.Sqrt((v + 1) * (v + 1) - 1))),
            };
            foreach (var c in cases)
            {
                Mkl.Equal(Array.ConvertAll(x, new Converter<double, double>(c.math)), c.mkl(x), 12);
            }
            Assert.Empty(MKL.Sqrt(null));
        }

        [Fact]
        public void BinaryFunctionsTakeTheShorterLength()
        {
            double[] a = { 1, -2, 3, 4 };
            double[] b = { 2, 4, -8 };
            Mkl.Equal(new double[] { 3, 2, -5 }, MKL.Add(a, b));
            Mkl.Equal(new double[] { -1, -6, 11 }, MKL.Subtract(a, b));
            Mkl.Equal(new double[] { 2, -8, -24 }, MKL.Multiply(a, b));
            Mkl.Equal(new double[] { 0.5, -0.5, -0.375 }, MKL.Divide(a, b));
            Mkl.Equal(new double[] { 1, 16, 1 / 6561.0 }, MKL.Pow(a, b), 12);
            Mkl.Equal(new double[] { Math.Atan2(1, 2), Math.Atan2(-2, 4), Math.Atan2(3, -8) }, MKL.Atan2(a, b), 12);
            Assert.Empty(MKL.Add(a, null));
        }

        [Fact]
        public void FftOfACosineAndTheRoundTrip()
        {
            ComplexDouble[] cosine = new ComplexDouble[8];
            for (int k = 0; k < 8; k++)
            {
                cosine[k] = Math.Cos(2 * Math.PI * k / 8);
            }
            ComplexDouble[] spectrum = MKL.FFT(cosine);
            for (int k = 0; k < 8; k++)
            {
                Mkl.Equal(k == 1 || k == 7 ? 4 : 0, spectrum[k]);
            }
            ComplexDouble[] small = MKL.FFT(new ComplexDouble[] { 1, 2, 3, 4 });
            Mkl.Equal(new ComplexDouble(-2, 2), small[1]);

            ComplexDouble[] x = { new ComplexDouble(1, -1), 2, new ComplexDouble(0, 3), -4, new ComplexDouble(5, 5), 0.5 };
            ComplexDouble[] back = MKL.IFFT(MKL.FFT(x));
            for (int k = 0; k < x.Length; k++)
            {
                Mkl.Equal(x[k], back[k]);
            }
            Assert.Equal(1, x[0].real);
        }

        [Fact]
        public void StreamsRepeatForTheSameSeed()
        {
            IntPtr s1 = MKL.InitRng(7), s2 = MKL.InitRng(7), s3 = MKL.InitRng(8);
            Assert.Equal(MKL.RngUniform(s1, 5, 0, 1), MKL.RngUniform(s2, 5, 0, 1));
            Assert.Equal(MKL.RngGaussian(s1, 5, 0, 1), MKL.RngGaussian(s2, 5, 0, 1));
            Assert.NotEqual(MKL.RngUniform(s1, 5, 0, 1), MKL.RngUniform(s3, 5, 0, 1));
            IntPtr e1 = MKL.InitRng(new uint[] { 1, 2, 3 }), e2 = MKL.InitRng(new uint[] { 1, 2, 3 });
            Assert.Equal(MKL.RngGaussian(e1, 5, 0, 1), MKL.RngGaussian(e2, 5, 0, 1));
            foreach (IntPtr s in new[] { s1, s2, s3, e1, e2 })
            {
                MKL.DeleteRng(s);
            }
        }

        [Fact]
        public void LargeSamplesHaveTheAskedMeanAndSpread()
        {
            IntPtr s = MKL.InitRng(2024);
            double[] g = MKL.RngGaussian(s, 200000, 2, 0.5);
            double[] u = MKL.RngUniform(s, 200000, -1, 3);
            MKL.DeleteRng(s);
            Assert.InRange(Mean(g), 1.995, 2.005);
            Assert.InRange(Math.Sqrt(Variance(g)), 0.495, 0.505);
            Assert.InRange(Mean(u), 0.99, 1.01);
            Assert.InRange(Variance(u), 16 / 12.0 - 0.02, 16 / 12.0 + 0.02);
            Assert.All(u, v => Assert.InRange(v, -1, 3 - 1e-15));
        }

        private static double Mean(double[] x)
        {
            double sum = 0;
            foreach (double v in x) sum += v;
            return sum / x.Length;
        }

        private static double Variance(double[] x)
        {
            double m = Mean(x), sum = 0;
            foreach (double v in x) sum += (v - m) * (v - m);
            return sum / (x.Length - 1);
        }
    }
}
