using System;
using System.Linq;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Xunit;

namespace Sellania.Tests.Core
{
    public class NArrayTests
    {
        /// <summary>[1 2 3; 4 5 6]</summary>
        private static RealNArray<Number> Matrix2x3()
        {
            var a = new RealNArray<Number>();
            a.Init2dData(new Number[,] { { 1, 2, 3 }, { 4, 5, 6 } });
            return a;
        }

        private static double[] Values(RealNArray<Number> a)
        {
            return a.DblValue();
        }

        [Fact]
        public void BuildReshapeIndexTransposeAndConcatenate()
        {
            var a = Matrix2x3();
            Assert.Equal(new[] { 2, 3 }, a.size);
            Assert.Equal(6, a[1, 2].Value);
            a.SetItem2d(0, 1, 20);
            Assert.Equal(20, a.GetItem2d(0, 1).Value);

            var t = a.Transpose();
            Assert.Equal(new[] { 3, 2 }, t.size);
            Assert.Equal(new double[] { 1, 4, 20, 5, 3, 6 }, t.Matrix.SelectMany(row => row).Select(x => x.Value));

            var h = a.HorzCat(Matrix2x3());
            Assert.Equal(new[] { 2, 6 }, h.size);
            Assert.Equal(3, h[0, 5].Value);
            var v = a.VertCat(Matrix2x3());
            Assert.Equal(new[] { 4, 3 }, v.size);
            Assert.Equal(new double[] { 1, 20, 3 }, new[] { v[0, 0].Value, v[0, 1].Value, v[2, 2].Value });

            var c = a.Copy();
            c.Reshape(new[] { 3, 2 });
            c.InterchangeRows(0, 2);
            Assert.Equal(new double[] { 20, 4, 1, 6, 3, 5 }, Values(c));
            Assert.Equal(20, a[0, 1].Value);

            var id = new RealNArray<Number>();
            id.Identity(3);
            Assert.Equal(new double[] { 1, 0, 0, 0, 1, 0, 0, 0, 1 }, Values(id));
        }

        [Fact]
        public void FlatOrderIsColumnMajor()
        {
            var a = Matrix2x3();
            Assert.Equal(new double[] { 1, 4, 2, 5, 3, 6 }, Values(a));
            Assert.Equal(4, a[1].Value);
            a.data[1] = 40;
            Assert.Equal(40, a[1, 0].Value);

            var b = new ComplexNArray<Number>();
            Complex<Number>[][][] d = new Complex<Number>[2][][];
            for (int i = 0; i < 2; i++)
            {
                d[i] = new Complex<Number>[3][];
                for (int j = 0; j < 3; j++)
                {
                    d[i][j] = new Complex<Number>[] { 100 * i + 10 * j, 100 * i + 10 * j + 1 };
                }
            }
            b.Init3dData(d);
            Assert.Equal(new[] { 2, 3, 2 }, b.size);
            Assert.Equal(121, b.GetItem3d(1, 2, 1).real.Value);
            Assert.Equal(121, b.data[1 + 2 * 2 + 1 * 2 * 3].real.Value);
            Assert.Equal(11, b.GetItemNd(new[] { 0, 1, 1 }).real.Value);

            var r = new RealNArray<Number>();
            r.Init2d(3, 2);
            r.InitDbl(new double[] { 1, 2, 3, 4, 5, 6 });
            Assert.Equal(new[] { 3, 2 }, r.size);
            Assert.Equal(4, r[0, 1].Value);
        }

        [Fact]
        public void ElementwiseMathWithScalarOnEachSide()
        {
            var a = Matrix2x3();
            Assert.Equal(new double[] { -9, -6, -8, -5, -7, -4 }, Values(a.LSubtract(10)));
            Assert.Equal(new double[] { 9, 6, 8, 5, 7, 4 }, Values(a.RSubtract(10)));
            Assert.Equal(new double[] { 12, 3, 6, 2.4, 4, 2 }, Values(a.RDivide(12)));
            Assert.Equal(new double[] { 0.5, 2, 1, 2.5, 1.5, 3 }, Values(a.LDivide(2)));
            Assert.Equal(Values(a).Select(x => (x * x + (x + 1)) / (2 * x)), Values(a.Multiply(a).Add(a.LAdd(1)).Divide(a.RMultiply(2))));

            var z = new ComplexNArray<Number>();
            z.InitReIm(Matrix2x3(), Matrix2x3().Negative());
            var zz = z.LMultiply(new Complex<Number>(0, 1));
            Assert.Equal(new double[] { 1, 4, 2, 5, 3, 6 }, zz.DblRealValue());
            Assert.Equal(Values(Matrix2x3()), zz.DblImagValue());
            Assert.Equal(System.Math.Sqrt(2) * 6, z.Abs()[1, 2].Value, 12);
            Assert.Equal(-System.Math.PI / 4, z.Angle()[0, 0].Value, 12);
            var ct = z.CTranspose();
            Assert.Equal(new[] { 3, 2 }, ct.size);
            Assert.Equal(6, ct.Imag()[2, 1].Value);
            Assert.Equal(-6, z.Transpose().Imag()[2, 1].Value);
            Assert.Equal(Values(Matrix2x3().Exp()), z.Real().Exp().DblValue());
        }

        [Fact]
        public void SizeChecks()
        {
            var a = Matrix2x3();
            var b = new RealNArray<Number>();
            b.Ones2d(3, 3);
            Assert.Contains("height", Assert.Throws<Exception>(() => a.HorzCat(b)).Message);
            Assert.Contains("width", Assert.Throws<Exception>(() => a.VertCat(b.Transpose().HorzCat(b))).Message);
            Assert.Equal(new[] { 5, 3 }, a.VertCat(b).size);
            Assert.Throws<Exception>(() => a.Add(a.Transpose()));
            Assert.Throws<Exception>(() => a.Reshape(new[] { 4, 2 }));
            Assert.Throws<IndexOutOfRangeException>(() => a[2, 0]);
            Assert.Throws<IndexOutOfRangeException>(() => a.GetItem3d(0, 0, 0));
            Assert.Throws<Exception>(() => new ComplexNArray<Number>().InitReIm(a, b));
        }
    }
}
