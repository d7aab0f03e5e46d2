using System;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.DistProp;
using Xunit;

namespace Sellania.Tests.COMDistProp
{
    /// <summary>
    /// ComplexUncLinAlg as a stateless object a COM client creates.
    /// </summary>
    [Collection("DistProp")]
    public class LinAlgTests
    {
        [Fact]
        public void SolvePropagatesTheRightHandSide()
        {
            // A = { { 2, i }, { 0, 1 + i } } exact; y = (1 + i, 2) with u = 0.1 on every part.
            var av = new ComplexArray();
            av.InitDblReIm(new double[] { 2, 0, 0, 1 }, new double[] { 0, 0, 1, 1 });
            av.Reshape(new[] { 2, 2 });
            var a = new ComplexUncArray();
            a.Init(av);
            var yv = new ComplexArray();
            yv.InitDblReIm(new double[] { 1, 2 }, new double[] { 1, 0 });
            var y = new ComplexUncArray();
            y.Init(yv, ArrayTests.Matrix(4, 0.01, 0, 0, 0, 0, 0.01, 0, 0, 0, 0, 0.01, 0, 0, 0, 0, 0.01), 0);

            var la = new ComplexUncLinAlg();
            ComplexUncArray x = la.Solve(a, y);
            // x1 = 2 / (1 + i) = 1 - i; x0 = (1 + i - i x1) / 2 = (1 + i - i - 1) / 2 = 0.
            double[] re = x.DblRealValue(), im = x.DblImagValue();
            Assert.Equal(0, re[0], 12);
            Assert.Equal(0, im[0], 12);
            Assert.Equal(1, re[1], 12);
            Assert.Equal(-1, im[1], 12);
            // x1 = y1 (1 - i) / 2: each part takes half of two independent parts of y1.
            Assert.Equal(0.1 / Math.Sqrt(2), x.Real().GetStdUnc().DblValue()[1], 12);
            Assert.Equal(0.1 / Math.Sqrt(2), x.Imag().GetStdUnc().DblValue()[1], 12);
            // A x reproduces y, inputs and all.
            ComplexUncArray r = la.Dot(a, x).Subtract(y);
            Assert.Equal(new double[] { 0, 0 }, r.Abs().GetStdUnc().DblValue());
        }
    }
}
