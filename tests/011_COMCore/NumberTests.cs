using System.IO;
using Sellania.UncLibCOM.Core;
using Xunit;

namespace Sellania.Tests.COMCore
{
    /// <summary>
    /// RealNumber and ComplexNumber as a COM client uses them: made with new, set by Init*, read
    /// by Dbl*Value.
    /// </summary>
    public class NumberTests
    {
        private static RealNumber Real(double value)
        {
            var r = new RealNumber();
            r.InitDbl(value);
            return r;
        }

        private static ComplexNumber Complex(double re, double im)
        {
            var c = new ComplexNumber();
            c.InitDblReIm(re, im);
            return c;
        }

        [Fact]
        public void RealNumberArithmeticLeavesTheOperandsUnchanged()
        {
            RealNumber a = Real(3), b = Real(4);
            // sqrt(3^2 + 4 * 4) = 5.
            Assert.Equal(5, a.Pow(2).Add(b.Multiply(b)).Sqrt().DblValue(), 12);
            Assert.Equal(-0.75, a.Negative().Divide(b).DblValue(), 12);
            // The argument is the base: log2 8 = 3, and 3 - 1 = 2.
            Assert.Equal(2, Real(8).Log(Real(2)).Subtract(Real(1)).DblValue(), 12);
            // The receiver is the first argument of atan2.
            Assert.Equal(System.Math.Atan2(3, 4), a.Atan2(b).DblValue(), 12);
            Assert.Equal(-1, Real(-2.5).Sign().DblValue());
            // Every operation above returned a new number, so a and b still hold 3 and 4.
            Assert.Equal(3, a.DblValue());
            Assert.Equal(4, b.DblValue());
            // Zero and One are taken from an instance, not from the type.
            Assert.True(a.Zero.IsZero());
            Assert.True(a.One.IsNotZero());
        }

        [Fact]
        public void ComplexNumberArithmeticAndParts()
        {
            ComplexNumber a = Complex(1, 2), b = Complex(3, -1);
            ComplexNumber p = a.Multiply(b);
            // (1+2i)(3-i) = 3 - i + 6i + 2 = 5 + 5i.
            Assert.Equal(5, p.DblRealValue(), 12);
            Assert.Equal(5, p.DblImagValue(), 12);
            // Dividing by b must give a back.
            ComplexNumber q = p.Divide(b);
            Assert.Equal(1, q.DblRealValue(), 12);
            Assert.Equal(2, q.DblImagValue(), 12);
            Assert.Equal(5, Complex(3, 4).Abs().DblValue(), 12);
            Assert.Equal(System.Math.PI / 2, Complex(0, 2).Angle().DblValue(), 12);
            Assert.Equal(-2, a.Conj().Imag().DblValue());
            // The principal root of -4 is 2i, with real part 0.
            ComplexNumber root = Complex(-4, 0).Sqrt();
            Assert.Equal(0, root.DblRealValue(), 12);
            Assert.Equal(2, root.DblImagValue(), 12);

            // Init from RealNumber wrappers, and the real-only form.
            var c = new ComplexNumber();
            c.InitReIm(Real(-1), Real(0.5));
            Assert.Equal(0.5, c.Imag().DblValue());
            // Re-initialising the same object with a real value clears the imaginary 0.5.
            c.InitRe(Real(7));
            Assert.Equal(7, c.Real().DblValue());
            Assert.Equal(0, c.DblImagValue());
        }

        [Fact]
        public void SerializersRoundTripIntoNewWrappers()
        {
            RealNumber a = Real(-1.25);
            RealNumber receiver = Real(9);
            // Deserialising returns a new wrapper with the stored value, so the receiver keeps 9
            // (checked below).
            Assert.Equal(-1.25, receiver.XmlDeserializeFromString(a.XmlSerializeToString()).DblValue());
            Assert.Equal(-1.25, receiver.BinaryDeserializeFromByteArray(a.BinarySerializeToByteArray()).DblValue());
            Assert.Equal(9, receiver.DblValue());

            ComplexNumber c = Complex(0.5, -3);
            ComplexNumber back = Complex(0, 0).XmlDeserializeFromString(c.XmlSerializeToString());
            Assert.Equal(0.5, back.DblRealValue());
            Assert.Equal(-3, back.DblImagValue());
            back = Complex(0, 0).BinaryDeserializeFromByteArray(c.BinarySerializeToByteArray());
            Assert.Equal(-3, back.DblImagValue());

            // The directory is removed in finally, even when an assertion fails.
            string dir = TestTools.NewTempDir();
            try
            {
                a.BinarySerialize(Path.Combine(dir, "a.bin"));
                a.XmlSerialize(Path.Combine(dir, "a.xml"));
                c.BinarySerialize(Path.Combine(dir, "c.bin"));
                c.XmlSerialize(Path.Combine(dir, "c.xml"));
                Assert.Equal(-1.25, receiver.BinaryDeserialize(Path.Combine(dir, "a.bin")).DblValue());
                Assert.Equal(-1.25, receiver.XmlDeserialize(Path.Combine(dir, "a.xml")).DblValue());
                Assert.Equal(-3, back.BinaryDeserialize(Path.Combine(dir, "c.bin")).DblImagValue());
                Assert.Equal(0.5, back.XmlDeserialize(Path.Combine(dir, "c.xml")).DblRealValue());
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
