using System;
using Sellania.UncLibCOM.Core;
using Sellania.UncLibCOM.LinProp;
using Xunit;

namespace Sellania.Tests.COMLinProp
{
    /// <summary>
    /// The wrappers' serialisers: what is read back is a new wrapper, still linked to the inputs
    /// of the value written.
    /// </summary>
    public class SerializationTests
    {
        [Fact]
        public void RoundTripsKeepTheInputs()
        {
            var a = new RealUncArray();
            a.Init(ArrayTests.Matrix(1, 1, 2), ArrayTests.Matrix(2, 0.04, 0.03, 0.03, 0.09), 0);
            // Reading back keeps the links to a's inputs, so b - a has zero uncertainty.
            RealUncArray b = a.XmlDeserializeFromString(a.XmlSerializeToString());
            NumberTests.Near(a.DblValue(), b.DblValue());
            NumberTests.Near(new[] { 0.0, 0 }, b.Subtract(a).GetStdUnc().DblValue());
            RealUncArray c = a.BinaryDeserializeFromByteArray(a.BinarySerializeToByteArray());
            NumberTests.Near(new[] { 0.0, 0 }, c.Subtract(a).GetStdUnc().DblValue());

            var z = new ComplexUncNumber();
            // The real part is a item 0 (1) and the imaginary part is a item 1 (2). The two are
            // correlated.
            z.InitReIm(a.GetItem1d(0), a.GetItem1d(1));
            ComplexUncNumber z2 = z.XmlDeserializeFromString(z.XmlSerializeToString());
            Assert.Equal(0, z2.Subtract(z).Abs().GetStdUnc().DblValue(), 12);
            ComplexUncNumber z3 = z.BinaryDeserializeFromByteArray(z.BinarySerializeToByteArray());
            // The imaginary part is a item 1, whose value is 2.
            Assert.Equal(2, z3.DblImagValue());
            Assert.Equal(0, z3.Subtract(z).Abs().GetStdUnc().DblValue(), 12);
        }
    }
}
