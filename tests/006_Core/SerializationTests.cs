/*
 * Round-trips a Number, a Complex<Number>, a RealNArray<Number> and a ComplexNArray<Number>
 * through four forms each: binary file, byte array, XML file and XML string. All file forms write
 * to one path inside a temporary directory. Each Deserialize method is called on a default or
 * empty receiver, and the test checks the object it returns.
 */
using System.IO;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Ndims;
using Xunit;

namespace Sellania.Tests.Core
{
    public class SerializationTests
    {
        /// <summary>
        /// xUnit creates a new instance of the class for each test, so this field is set again for
        /// every test.
        /// </summary>
        private readonly string work = TestTools.NewTempDir();

        [Fact]
        public void EachFormRoundTripsNumbersAndArrays()
        {
            Number n = 2.5;
            string file = Path.Combine(work, "n");
            n.BinarySerialize(file);
            // default(Number) only supplies the method here; the assertion reads the value that is
            // returned.
            Assert.Equal(2.5, default(Number).BinaryDeserialize(file).Value);
            Assert.Equal(2.5, default(Number).BinaryDeserializeFromByteArray(n.BinarySerializeToByteArray()).Value);
            n.XmlSerialize(file);
            Assert.Equal(2.5, default(Number).XmlDeserialize(file).Value);
            Assert.Equal(2.5, default(Number).XmlDeserializeFromString(n.XmlSerializeToString()).Value);

            var z = new Complex<Number>(1, -2);
            Complex<Number> empty = default(Complex<Number>);
            z.BinarySerialize(file);
            Assert.Equal(-2, empty.BinaryDeserialize(file).imag.Value);
            Assert.Equal(-2, empty.BinaryDeserializeFromByteArray(z.BinarySerializeToByteArray()).imag.Value);
            z.XmlSerialize(file);
            Assert.Equal(-2, empty.XmlDeserialize(file).imag.Value);
            Assert.Equal(-2, empty.XmlDeserializeFromString(z.XmlSerializeToString()).imag.Value);

            var r = new RealNArray<Number>();
            // The data is 2 by 3, so index [1, 2] is the last element, 6.
            r.Init2dData(new Number[,] { { 1, 2, 3 }, { 4, 5, 6 } });
            var rEmpty = new RealNArray<Number>();
            r.BinarySerialize(file);
            Assert.Equal(6, rEmpty.BinaryDeserialize(file)[1, 2].Value);
            Assert.Equal(6, rEmpty.BinaryDeserializeFromByteArray(r.BinarySerializeToByteArray())[1, 2].Value);
            r.XmlSerialize(file);
            Assert.Equal(6, rEmpty.XmlDeserialize(file)[1, 2].Value);
            // The returned array has size {2, 3}, while the receiver rEmpty still has numel 0.
            // This shows the deserialize methods return a new array and leave the receiver
            // untouched.
            Assert.Equal(new[] { 2, 3 }, rEmpty.XmlDeserializeFromString(r.XmlSerializeToString()).size);
            Assert.Equal(0, rEmpty.numel);

            var c = new ComplexNArray<Number>();
            // The imaginary part is r negated, so element [1, 2] holds 6 - 6i.
            c.InitReIm(r, r.Negative());
            var cEmpty = new ComplexNArray<Number>();
            c.BinarySerialize(file);
            Assert.Equal(-6, cEmpty.BinaryDeserialize(file)[1, 2].imag.Value);
            Assert.Equal(-6, cEmpty.BinaryDeserializeFromByteArray(c.BinarySerializeToByteArray())[1, 2].imag.Value);
            c.XmlSerialize(file);
            Assert.Equal(-6, cEmpty.XmlDeserialize(file)[1, 2].imag.Value);
            Assert.Equal(-6, cEmpty.XmlDeserializeFromString(c.XmlSerializeToString())[1, 2].imag.Value);
        }
    }
}
