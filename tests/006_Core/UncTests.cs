/*
 * Tests the uncertainty infrastructure: InputId byte arithmetic, Input round trips through
 * XmlSerializer and BinaryFormatter, the RandomChoicesFromSamples distribution and its versioned
 * binary layout, and the DependsOn<Input> registry that maps input Ids to integer handles. It also
 * checks the Const2018 constants held as plain Numbers.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.IO;
using Sellania.UncLib.Core.Unc;
using Xunit;

namespace Sellania.Tests.Core
{
    /// <summary>
    /// The registry of DependsOn&lt;Input&gt; and its InputUpdated flag are process-wide and
    /// DistProp registers its inputs there, so these tests run in the DistProp collection.
    /// </summary>
    [Collection("DistProp")]
    public class UncTests
    {
        [Fact]
        public void InputIDofRoundTripsThroughXmlAndBinary()
        {
            // The Id has a leading zero byte and the description contains a tab; both must survive
            // the round trips unchanged.
            var input = new InputIDof { Id = new InputId(new byte[] { 0, 0x1f, 0xa0 }), Description = "a\tb", IDof = 0.25 };

            // The serializer is built for the base type Input, so the cast to InputIDof succeeds
            // only if the derived type is recorded in the XML.
            var xs = new XmlSerializer(typeof(Input));
            var text = new StringWriter();
            xs.Serialize(text, input);
            var x = (InputIDof)xs.Deserialize(new StringReader(text.ToString()));
            Assert.Equal(input.Id, x.Id);
            Assert.Equal("a\tb", x.Description);
            Assert.Equal(0.25, x.IDof);

            var bf = new BinaryFormatter();
            var ms = new MemoryStream();
            bf.Serialize(ms, input);
            ms.Position = 0;
            var b = (InputIDof)bf.Deserialize(ms);
            Assert.Equal(new byte[] { 0, 0x1f, 0xa0 }, b.Id.ToByteArray());
            Assert.Equal(0.25, b.IDof);
        }

        [Fact]
        public void RandomChoicesDrawOnlyTheSamplesAndRepeatForTheSameSeed()
        {
            var samples = new double[] { 1.5, -2, 7, 0.25 };
            // The seed is given as four 32-bit words and is read back through d.Seed.
            var d = new RandomChoicesFromSamples(new uint[] { 1, 2, 3, 4 }, samples);
            uint[] seed = d.Seed.ToUInt32Array();
            double[] x = d.GenerateRandomNumbers(1000, seed);
            // Every draw is one of the samples, and 1000 draws from four samples hit each of them
            // at least once.
            Assert.All(x, v => Assert.Contains(v, samples));
            Assert.Equal(samples.OrderBy(v => v), x.Distinct().OrderBy(v => v));
            // The same seed repeats the whole sequence, while a seed that differs in its last word
            // gives another one.
            Assert.Equal(x, d.GenerateRandomNumbers(1000, seed));
            Assert.NotEqual(x, d.GenerateRandomNumbers(1000, new uint[] { 1, 2, 3, 5 }));
            // The mean is (1.5 - 2 + 7 + 0.25) / 4 = 6.75 / 4 = 1.6875.
            Assert.Equal(1.6875, d.Mean);
            // Std is the population form, which divides by 4 rather than 3.
            Assert.Equal(System.Math.Sqrt(samples.Sum(v => (v - 1.6875) * (v - 1.6875)) / 4), d.Std, 12);
        }

        [Fact]
        public void RandomChoicesStoreVersion2AndReadVersion1()
        {
            var d = new RandomChoicesFromSamples(new byte[] { 9, 8, 7 }, new double[] { 3, 4 });
            var ms = new MemoryStream();
            d.BinaryWriteDataTo(new MyBinaryWriter(ms));
            // The first six bytes are version 2, seed length 3, the seed bytes 9, 8, 7 and the
            // sample count 2.
            Assert.Equal(new byte[] { 2, 3, 9, 8, 7, 2 }, ms.ToArray().Take(6));
            ms.Position = 0;
            var back = new RandomChoicesFromSamples();
            back.BinarySetDataFrom(new MyBinaryReader(ms));
            Assert.True(d.Equals(back));
            // An object rebuilt from Seed and Samples has the same hash code.
            Assert.Equal(d.GetHashCode(), new RandomChoicesFromSamples(d.Seed, d.Samples).GetHashCode());

            // Version 1: plain 4-byte ints for version, seed length and count.
            var v1 = new MemoryStream();
            var w = new BinaryWriter(v1);
            w.Write(1); w.Write(2); w.Write(new byte[] { 5, 6 }); w.Write(1); w.Write(-0.5);
            v1.Position = 0;
            // back already holds d's data, so this read shows that a version-1 record replaces it.
            back.BinarySetDataFrom(new MyBinaryReader(v1));
            Assert.Equal(new byte[] { 5, 6 }, back.Seed.ToByteArray());
            Assert.Equal(new[] { -0.5 }, back.Samples);

            var bad = new MemoryStream(new byte[] { 3 });
            // A lone byte 3 makes the read throw; Assert.Throws requires the exception type to be
            // exactly Exception.
            Assert.Throws<Exception>(() => back.BinarySetDataFrom(new MyBinaryReader(bad)));
        }

        [Fact]
        public void InputIdIncrementCarriesAcrossBytes()
        {
            var id = new InputId(new byte[] { 0x01, 0xff, 0xff });
            var before = id;
            // Postfix ++ returns the old value, and before keeps its bytes while id changes.
            InputId old = id++;
            Assert.Equal(before, old);
            // The increment treats the bytes as a big-endian number: 01 ff ff plus one carries
            // into 02 00 00.
            Assert.Equal(new byte[] { 0x02, 0x00, 0x00 }, id.ToByteArray());
            Assert.Equal(new byte[] { 0x01, 0xff, 0xff }, before.ToByteArray());
            id = new InputId(new byte[] { 0xff, 0xff });
            id++;
            // When every byte is 0xff, the carry runs off the top and leaves zeros of the same
            // length.
            Assert.Equal(new byte[] { 0, 0 }, id.ToByteArray());
            InputId empty = default(InputId);
            // Incrementing a default Id leaves it with length 0.
            empty++;
            Assert.Equal(0, empty.Length);
            // ToUInt32Array packs the bytes big-endian into words and pads the last word with
            // zeros, so 5 bytes give 0x01020304 and 0x05000000.
            Assert.Equal(new uint[] { 0x01020304, 0x05000000 }, new InputId(new byte[] { 1, 2, 3, 4, 5 }).ToUInt32Array());
            // The uint constructor splits each word back into 4 bytes, most significant byte
            // first.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 0xa, 0xb, 0xc, 0xd }, new InputId(new uint[] { 0x01020304, 0x0a0b0c0d }).ToByteArray());
        }

        [Fact]
        public void RegistryGivesStableSortedInternalIds()
        {
            var inputs = Enumerable.Range(0, 3).Select(i => new Input { Id = InputId.NewInputId() }).ToArray();
            // Three Ids made one after another by NewInputId get strictly increasing handles.
            int[] first = DependsOn<Input>.GetInternalIds(inputs);
            Assert.True(first[0] < first[1] && first[1] < first[2]);
            // The flag is cleared so the next two lines can show that looking up an already known
            // Id leaves it false.
            DependsOn<Input>.InputUpdated = false;
            // The lookup keys on the Id alone: another object with the same Id gets the same handle.
            Assert.Equal(first[1], DependsOn<Input>.GetInternalId(new Input { Id = inputs[1].Id, Description = "other" }));
            Assert.False(DependsOn<Input>.InputUpdated);
            // LookUpInput returns the very object that was registered.
            Assert.Same(inputs[2], DependsOn<Input>.LookUpInput(first[2]));
            // Setting Input fills InternalId from the registry.
            Assert.Equal(first[0], new DependsOn<Input> { Input = inputs[0] }.InternalId);

            // XML keeps the input, and the handle is resolved again on load.
            var xs = new XmlSerializer(typeof(DependsOn<Input>));
            var text = new StringWriter();
            xs.Serialize(text, new DependsOn<Input> { Input = inputs[2] });
            Assert.Equal(first[2], ((DependsOn<Input>)xs.Deserialize(new StringReader(text.ToString()))).InternalId);
        }

        [Fact]
        public void GetCommonInputsIsTheSortedUnion()
        {
            var d = Enumerable.Range(0, 5).Select(i => new DependsOn<Input> { Input = new Input { Id = InputId.NewInputId() } }).ToArray();
            var a = new[] { d[0], d[2], d[3] };
            // The first element of b is a new DependsOn over d[2]'s input; it matches d[2] by its
            // input, so it appears only once in the union.
            var b = new[] { new DependsOn<Input> { Input = d[2].Input }, d[4], };
            var u = DependsOn<Input>.GetCommonInputs(a, b);
            Assert.Equal(new[] { d[0], d[2], d[3], d[4] }, u);
            Assert.Equal(new[] { d[1], d[2] }, DependsOn<Input>.GetCommonInputs(new[] { d[1] }, new[] { d[2] }));
            // Two empty arrays give an empty union.
            Assert.Empty(DependsOn<Input>.GetCommonInputs(new DependsOn<Input>[0], new DependsOn<Input>[0]));
        }

        [Fact]
        public void Const2018OfNumberHoldsTheCodataValues()
        {
            Number me = Const2018<Number>.me, mp = Const2018<Number>.mp, Mu = Const2018<Number>.Mu;
            Number ep0 = Const2018<Number>.ep0, G = Const2018<Number>.G;
            // Each tolerance is about 1e-10 of the value it checks, for example 1e-40 against
            // 9.1e-31.
            Assert.Equal(9.1093837015e-31, me.Value, 1e-40);
            Assert.Equal(1.67262192369e-27, mp.Value, 1e-37);
            Assert.Equal(0.99999999965e-3, Mu.Value, 1e-13);
            Assert.Equal(8.8541878128e-12, ep0.Value, 1e-21);
            // G is compared exactly and, held as a Number, carries no standard uncertainty.
            Assert.Equal(6.67430e-11, G.Value);
            Assert.Equal(0, G.StdUnc);
        }
    }
}
