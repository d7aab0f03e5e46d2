/*
 * Exercises the COM-facing RealArray and ComplexArray wrappers. Arrays are shaped with Init
 * members, filled and read through SetItem and GetItem using values from the Real and Complex
 * helpers, then run through element-wise maths, concatenation, transposes and reshapes. Items are
 * stored column-major, so flat reads and 1-D indexing go down each column first. Implicit
 * conversions to and from the core arrays and jagged Number arrays are checked for shared
 * instances, copies and shape rules.
 */
using System;
using Sellania.UncLibCOM.Core;
using Xunit;
using Number = Sellania.UncLib.Core.Number;
using RealNArray = Sellania.UncLib.Core.Ndims.RealNArray<Sellania.UncLib.Core.Number>;
using ComplexNArray = Sellania.UncLib.Core.Ndims.ComplexNArray<Sellania.UncLib.Core.Number>;

namespace Sellania.Tests.COMCore
{
    /// <summary>
    /// RealArray and ComplexArray: shapes and items through the Init/Get/Set members, element-wise
    /// maths, and the conversions to and from the core arrays.
    /// </summary>
    public class ArrayTests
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
        public void RealArrayInitItemsAndMaths()
        {
            var a = new RealArray();
            a.Init2d(2, 3);
            for (int i = 0; i < 2; i++)
                for (int j = 0; j < 3; j++)
                    a.SetItem2d(i, j, Real(10 * i + j));
            Assert.Equal(new[] { 2, 3 }, a.size);
            Assert.True(a.IsMatrix);
            Assert.Equal(12, a.GetItem2d(1, 2).DblValue());
            // Column-major: the first index runs fastest.
            Assert.Equal(new double[] { 0, 10, 1, 11, 2, 12 }, a.DblValue());
            // Flat index 3 in a 2x3 column-major array is row 1, column 1, which holds 11.
            Assert.Equal(11, a.GetItem1d(3).DblValue());

            var b = new RealArray();
            b.Init2dData(new[,] { { Real(1), Real(2), Real(3) }, { Real(4), Real(5), Real(6) } });
            // b is [1 2 3; 4 5 6], so a + b = [1 3 5; 14 16 18], listed column by column.
            Assert.Equal(new double[] { 1, 14, 3, 16, 5, 18 }, a.Add(b).DblValue());
            Assert.Equal(new double[] { -1, 6, -1, 6, -1, 6 }, a.Subtract(b).DblValue());
            // L puts the scalar on the right, R on the left.
            Assert.Equal(new double[] { -1, 9, 0, 10, 1, 11 }, a.LSubtract(Real(1)).DblValue());
            Assert.Equal(new double[] { 1, -9, 0, -10, -1, -11 }, a.RSubtract(Real(1)).DblValue());
            // With the scalar on the left, the results are 1/2 and 1/8.
            Assert.Equal(new double[] { 0.5, 0.125 }, Vector(2, 8).RDivide(Real(1)).DblValue());
            // The signs of -1, 0 and 2 are -1, 0 and 1, whose absolute values are 1, 0 and 1.
            Assert.Equal(new double[] { 1, 0, 1 }, Vector(-1, 0, 2).Sign().Abs().DblValue());
            Assert.Equal(new[] { 3, 2 }, a.Transpose().size);
            Assert.Equal(new[] { 2, 6 }, a.HorzCat(b).size);
            Assert.Equal(new[] { 4, 3 }, a.VertCat(b).size);
            // Reshape keeps the column-major order, so 0, 10, 1, 11, 2, 12 becomes [0 11; 10 2; 1
            // 12], and (0, 1) is 11.
            a.Reshape(new[] { 3, 2 });
            Assert.Equal(11, a.GetItem2d(0, 1).DblValue());
        }

        private static RealArray Vector(params double[] values)
        {
            var v = new RealArray();
            v.InitDbl(values);
            return v;
        }

        [Fact]
        public void ComplexArrayInitItemsAndMaths()
        {
            var c = new ComplexArray();
            // Real parts 3, 0, 1 and imaginary parts 4, 2, -1 give moduli 5, 2 and sqrt 2.
            c.InitReIm(Vector(3, 0, 1), Vector(4, 2, -1));
            Assert.Equal(new[] { 3 }, c.size);
            Assert.Equal(new double[] { 5, 2, Math.Sqrt(2) }, c.Abs().DblValue());
            Assert.Equal(new double[] { -4, -2, 1 }, c.Conj().DblImagValue());
            c.SetItem1d(1, Complex(0, -1));
            // Item 1 is now -i, whose angle is -pi/2.
            Assert.Equal(-Math.PI / 2, c.Angle().GetItem1d(1).DblValue(), 12);

            // (3+4i)(3-4i) = 25 element-wise.
            ComplexArray p = c.Multiply(c.Conj());
            // A value times its conjugate is |z|^2: 25, then 1 because item 1 is now -i, then 2.
            Assert.Equal(new double[] { 25, 1, 2 }, p.DblRealValue());
            Assert.Equal(new double[] { 0, 0, 0 }, p.DblImagValue());
            // The items are now 3+4i, -i and 1-i, so adding 1 gives real parts 4, 1 and 2.
            Assert.Equal(new double[] { 4, 1, 2 }, c.LAdd(Complex(1, 0)).Real().DblValue());

            var m = new ComplexArray();
            // The array is indexed [row, column], so (1, 0) is 3i. Transpose moves it to (0, 1),
            // and CTranspose also negates its imaginary part.
            m.Init2dData(new[,] { { Complex(1, 1), Complex(2, 0) }, { Complex(0, 3), Complex(4, -2) } });
            Assert.Equal(3, m.GetItem2d(1, 0).DblImagValue());
            Assert.Equal(3, m.Transpose().GetItem2d(0, 1).DblImagValue());
            Assert.Equal(-3, m.CTranspose().GetItem2d(0, 1).DblImagValue());

            var r = new ComplexArray();
            r.InitRe(Vector(1, 2));
            Assert.Equal(new double[] { 0, 0 }, r.Imag().DblValue());
        }

        [Fact]
        public void WrapperAndWrappedArrayShareOneInstance()
        {
            var core = new RealNArray();
            core.Init1dData(new Number[] { 1, 2, 3 });
            // The conversion wraps the same core instance, so a write through either is seen by
            // the other.
            RealArray wrapper = core;
            wrapper.SetItem1d(0, Real(-5));
            Assert.Equal(-5, core[0].Value);
            core[2] = 8;
            Assert.Equal(8, wrapper.GetItem1d(2).DblValue());
            Assert.Same(core, (RealNArray)wrapper);

            var ccore = new ComplexNArray();
            ccore.InitDblReIm(new double[] { 1, 2 }, new double[] { 0, 0 });
            ComplexArray cwrapper = ccore;
            cwrapper.SetItem1d(1, Complex(0, 7));
            Assert.Equal(7, ccore.DblImagValue()[1]);
            Assert.Same(ccore, (ComplexNArray)cwrapper);

            // Results are new arrays; Init*Data copies the caller's elements.
            Assert.NotSame(core, (RealNArray)wrapper.Copy());
            var data = new[] { Real(1), Real(2) };
            var a = new RealArray();
            a.Init1dData(data);
            // Replacing the caller's array slot after Init1dData leaves the stored element
            // unchanged.
            data[0] = Real(100);
            Assert.Equal(1, a.GetItem1d(0).DblValue());
        }

        [Fact]
        public void JaggedConversionNeedsAMatrix()
        {
            // Each inner array is a row, so three rows of two give a 3x2 array, read column by
            // column.
            RealArray a = new Number[][] { new Number[] { 1, 2 }, new Number[] { 3, 4 }, new Number[] { 5, 6 } };
            Assert.Equal(new[] { 3, 2 }, a.size);
            Assert.Equal(new double[] { 1, 3, 5, 2, 4, 6 }, a.DblValue());
            Number[][] back = a;
            Assert.Equal(6, back[2][1].Value);

            // Only a matrix converts back; a vector throws a plain Exception with this message.
            Exception e = Assert.Throws<Exception>(() => { Number[][] x = Vector(1, 2); });
            Assert.Equal("Array must be a matrix", e.Message);
            // A ragged row is expected to fail with IndexOutOfRangeException or a subclass of it.
            Assert.ThrowsAny<IndexOutOfRangeException>(() => { RealArray x = new Number[][] { new Number[] { 1, 2 }, new Number[] { 3 } }; });
        }
    }
}
