using System;
using System.IO;
using Sellania.UncLib.Core;
using Sellania.UncLib.LinProp;
using Sellania.Vna.Data;
using Sellania.Vna.Data.FileIO;
using Xunit;

namespace Sellania.Tests.VnaData
{
    /// <summary>
    /// A 2-port S-parameter set made in code, saved in each format the extension dispatcher
    /// (Generic.LoadData) knows and loaded back by file name.
    /// </summary>
    public class FileFormatTests
    {
        private static readonly double[] Freq = { 1e9, 2e9, 3e9 };

        /// <summary>
        /// Values with uncertainties; S12 and S21 are the same uncertain number, so their
        /// difference has no uncertainty as long as the correlation is kept.
        /// </summary>
        private static SParamData<UncNumber> Sample()
        {
            var s = new SParamData<UncNumber>(Freq, 2, 50.0);
            for (int f = 0; f < Freq.Length; f++)
            {
                s[f, 0, 0] = new Complex<UncNumber>(new UncNumber(0.1 * f + 0.05, 0.001), new UncNumber(-0.2, 0.002));
                var t = new Complex<UncNumber>(new UncNumber(0.9 - 0.1 * f, 0.003), new UncNumber(0.1 * f, 0.004));
                s[f, 1, 0] = t;
                s[f, 0, 1] = t;
                s[f, 1, 1] = new Complex<UncNumber>(0.3, new UncNumber(0.05, 0.005));
            }
            return s;
        }

        private static void SameValues(SParamData<UncNumber> a, SParamData<UncNumber> b, int digits)
        {
            Assert.Equal(a.Frequency, b.Frequency);
            Assert.Equal(a.NPorts, b.NPorts);
            for (int p = 0; p < a.NPorts; p++)
                Assert.Equal(a.PortZr[p].real.Value, b.PortZr[p].real.Value, 9);
            for (int f = 0; f < a.NFreq; f++)
                for (int i = 0; i < 2; i++)
                    for (int j = 0; j < 2; j++)
                    {
                        Assert.Equal(a[f, i, j].real.Value, b[f, i, j].real.Value, digits);
                        Assert.Equal(a[f, i, j].imag.Value, b[f, i, j].imag.Value, digits);
                    }
        }

        private static void SameUncertainties(SParamData<UncNumber> a, SParamData<UncNumber> b)
        {
            for (int f = 0; f < a.NFreq; f++)
            {
                for (int i = 0; i < 2; i++)
                    for (int j = 0; j < 2; j++)
                    {
                        Assert.Equal(a[f, i, j].real.StdUnc, b[f, i, j].real.StdUnc, 9);
                        Assert.Equal(a[f, i, j].imag.StdUnc, b[f, i, j].imag.StdUnc, 9);
                    }
                // The correlation between S21 and S12 is kept.
                Assert.Equal(0, (b[f, 1, 0].real - b[f, 0, 1].real).StdUnc, 9);
            }
        }

        private static string Save(string dir, string name, Action<Stream> save)
        {
            string path = Path.Combine(dir, name);
            save(new FileStream(path, FileMode.Create));
            return path;
        }

        [Fact]
        public void EachFormatKeepsTheData()
        {
            string dir = TestTools.NewTempDir();
            var s = Sample();

            // Own binary format and compressed XML keep values and uncertainties.
            foreach (string path in new[] {
                Save(dir, "a.sdatb", fs => Binary.SaveSParamData(fs, s)),
                Save(dir, "a.sdatx", fs => Xml.SaveSParamData(fs, s)),
                Save(dir, "a.sdatcv", fs => SParamDataCovarText.Save(fs, s)) })
            {
                var r = Generic.LoadSParamData<UncNumber>(path);
                SameValues(s, r, 9);
                SameUncertainties(s, r);
            }

            // Touchstone 1 and 2 and CITI keep the values.
            foreach (string path in new[] {
                Save(dir, "a.s2p", fs => Touchstone.Save(fs, s)),
                Save(dir, "b.ts", fs => Touchstone.Save(fs, s, 2)),
                Save(dir, "a.cti", fs => CITI.Save(fs, Sellania.Vna.Data.Convert.SParamData2VnaData(s))) })
            {
                SameValues(s, Generic.LoadSParamData<UncNumber>(path), 8);
            }

            // A frequency list gives the frequencies without ports.
            var fl = Generic.LoadSParamData<Number>(Save(dir, "a.fl", fs => FreqList.Save(fs, s)));
            Assert.Equal(Freq, fl.Frequency);
            Assert.Equal(0, fl.NPorts);

            // A ZIP collection of binary items.
            string zip = Save(dir, "c.zip", fs => SParamDataCollectionBinary.Save(fs, new[] { s, s }, new[] { "x", "y" }));
            Assert.Equal(new[] { "x.sdatb", "y.sdatb" }, Generic.ListCollectionItems(zip));
            var item = Generic.LoadCollectionItemAsSParamData<UncNumber>(zip, "y.sdatb");
            SameValues(s, item, 9);
            SameUncertainties(s, item);
        }

        [Fact]
        public void TouchstoneWritesPortsOfAnotherZrRenormalised()
        {
            var s50 = Sample();
            var s = new SParamData<UncNumber>(Freq, s50.Ports, new Complex<UncNumber>[] { 50.0, 75.0 });
            for (int f = 0; f < Freq.Length; f++)
                s[f] = s50[f];
            var r = Generic.LoadSParamData<UncNumber>(Save(TestTools.NewTempDir(), "m.s2p", fs => Touchstone.Save(fs, s)));
            SameValues(SParamTools.ChangeZr(s, new Complex<UncNumber>[] { 50.0, 50.0 }), r, 9);
            // the same network
            ZParamData<UncNumber> z = new ZParamData<UncNumber>(s), zr = new ZParamData<UncNumber>(r);
            for (int f = 0; f < Freq.Length; f++)
                for (int i = 0; i < 2; i++)
                    for (int j = 0; j < 2; j++)
                        Assert.Equal(z[f, i, j].real.Value, zr[f, i, j].real.Value, 6);
        }

        [Fact]
        public void CovarianceFilesShareInputsOnlyWithTheirOwnContent()
        {
            SParamData<UncNumber> Saved(double v, out string path)
            {
                var s = new SParamData<UncNumber>(Freq, 1, 50.0);
                for (int f = 0; f < Freq.Length; f++)
                    s[f, 0, 0] = new Complex<UncNumber>(new UncNumber(v, 0.01), 0.0);
                path = Save(TestTools.NewTempDir(), "a.sdatcv", fs => SParamDataCovarText.Save(fs, s));
                return Generic.LoadSParamData<UncNumber>(path);
            }
            var a = Saved(0.5, out string pathA);
            var b = Saved(0.9, out string pathB);
            var a2 = Generic.LoadSParamData<UncNumber>(pathA);
            Assert.Equal(0, UncNumber.Covariance(a[0, 0, 0].real, b[0, 0, 0].real), 12);
            Assert.Equal(1e-4, UncNumber.Covariance(a[0, 0, 0].real, a2[0, 0, 0].real), 12);
        }

        [Fact]
        public void BinaryLayoutFollowsNumberTypeAndPortModes()
        {
            // Plain numbers: version 1, gzipped; mixed-mode ports: version 3, ports kept.
            var s = new SParamData<Number>(Freq, new[] { new VnaPortDescription("1d"), new VnaPortDescription("1c") }, 50.0, new Complex<Number>(0.25, -0.5));
            var single = new SParamData<Number>(Freq, 2, 50.0);
            var ms = new MemoryStream();
            Binary.SaveSParamData(ms, single);
            byte[] bytes = ms.ToArray();
            Assert.Equal(0x1f, bytes[0]);
            Assert.Equal(0x8b, bytes[1]);
            var reader = new BinaryReader(GZip.DecompressStream(new MemoryStream(bytes)));
            Assert.Equal("%SDATA", reader.ReadString());
            Assert.Equal(1, reader.ReadInt32());

            ms = new MemoryStream();
            Binary.SaveSParamData(ms, s);
            reader = new BinaryReader(GZip.DecompressStream(new MemoryStream(ms.ToArray())));
            reader.ReadString();
            Assert.Equal(3, reader.ReadInt32());
            var r = Binary.LoadSParamData<Number>(new MemoryStream(ms.ToArray()));
            Assert.Equal(new[] { "1d", "1c" }, System.Array.ConvertAll(r.Ports, p => p.ToString()));
            Assert.Equal(-0.5, r[2, 1, 0].imag.Value);

            // A file of the older serialized form loads; one holding any other object is refused
            // before that object is made.
            var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            ms = new MemoryStream();
            bf.Serialize(ms, s);
            Assert.Equal(-0.5, Binary.LoadSParamData<Number>(new MemoryStream(ms.ToArray()))[2, 1, 0].imag.Value);
            ms = new MemoryStream();
            bf.Serialize(ms, new NotVnaData());
            Assert.ThrowsAny<Exception>(() => Binary.LoadSParamData<Number>(new MemoryStream(ms.ToArray())));
            Assert.Equal(0, NotVnaData.Deserialized);
        }

        /// <summary>A serializable object that is no VNA data; counts its deserialized copies.</summary>
        [Serializable]
        public class NotVnaData
        {
            public static int Deserialized;

            [System.Runtime.Serialization.OnDeserialized]
            private void Counted(System.Runtime.Serialization.StreamingContext context) => Deserialized++;
        }

        [Fact]
        public void TouchstoneReadsAHandWrittenFile()
        {
            string dir = TestTools.NewTempDir();
            string path = Path.Combine(dir, "h.s2p");
            File.WriteAllText(path,
                "! two-port in MHz, magnitude and angle\n" +
                "# MHz S MA R 50\n" +
                "100 0.10 -5 0.95 -20 0.90 -20 0.12 -6\n" +
                "200 0.11 -9 0.94 -40 0.93 -40 0.13 -11\n");
            var s = Generic.LoadSParamData<Number>(path);
            Assert.Equal(new[] { 100e6, 200e6 }, s.Frequency);
            // S21 is the second pair, S12 the third.
            Assert.Equal(0.95 * System.Math.Cos(-20 * System.Math.PI / 180), s[0, 1, 0].real.Value, 12);
            Assert.Equal(0.90 * System.Math.Sin(-20 * System.Math.PI / 180), s[0, 0, 1].imag.Value, 12);
            Assert.Equal(0.13, s[1, 1, 1].Abs().Value, 12);

            // An option line with omitted fields and a comment, then an indented comment line.
            File.WriteAllText(path, "# MHz ! magnitude and angle, R 50\n   ! S11 S21 S12 S22\n" +
                "100 0.10 -5 0.95 -20 0.90 -20 0.12 -6\n");
            Assert.Equal(0.95 * System.Math.Cos(-20 * System.Math.PI / 180), Generic.LoadSParamData<Number>(path)[0, 1, 0].real.Value, 12);
        }

        [Fact]
        public void CitiReadsExpandedUncertainties()
        {
            string dir = TestTools.NewTempDir();
            string path = Path.Combine(dir, "u.citi");
            File.WriteAllText(path,
                "CITIFILE A.01.01\nNAME DATA\nVAR FREQ MAG 2\nDATA S[1,1] RI\nDATA U[1,1] RI\n" +
                "VAR_LIST_BEGIN\n1e9\n2e9\nVAR_LIST_END\n" +
                "BEGIN\n0.5,0.1\n0.4,0.2\nEND\nBEGIN\n0.02,0.04\n0.06,0.08\nEND\n");
            var s = Generic.LoadSParamData<UncNumber>(path);
            Assert.Equal(new[] { 1e9, 2e9 }, s.Frequency);
            Assert.Equal(0.4, s[1, 0, 0].real.Value, 12);
            // Half-widths with k = 2, one input per part and point.
            Assert.Equal(0.01, s[0, 0, 0].real.StdUnc, 12);
            Assert.Equal(0.04, s[1, 0, 0].imag.StdUnc, 12);
            Assert.Equal(0.01 * 0.01 + 0.02 * 0.02, (s[0, 0, 0].real + s[0, 0, 0].imag).StdUnc * (s[0, 0, 0].real + s[0, 0, 0].imag).StdUnc, 12);
            // The same file gives the same inputs.
            var again = Generic.LoadSParamData<UncNumber>(path);
            Assert.Equal(0, (s[0, 0, 0].real - again[0, 0, 0].real).StdUnc, 12);
        }

        [Fact]
        public void UnknownExtensionGivesNull()
        {
            string txt = Path.Combine(TestTools.NewTempDir(), "a.txt");
            File.WriteAllText(txt, "nothing");
            Assert.Null(Generic.LoadData<Number>(txt));
        }
    }
}
