using System;
using System.IO;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.Vna.Data;
using Xunit;

namespace Sellania.Tests.VnaData
{
    /// <summary>Uncertainty ids: encoding, decoding, the look-up table and filtering by influence.</summary>
    public class UncIdTests
    {
        /// <summary>
        /// A fixed guid, so the look-up table written below can name it.
        /// </summary>
        private static readonly Guid Kit = new Guid("0f8fad5b-d9cb-469f-a165-70867728950e");

        [Fact]
        public void ComputeIdAndDecodeIdRoundTrip()
        {
            InputId id = UncIdDefs.ComputeId(Kit, UncIdDefs.CmcEntryRI, 2, 0x0102, 0x03, 0x04, 0x80000005u);
            // The encoded id is always 28 bytes. DecodeId is expected to reject other lengths.
            Assert.Equal(28, id.ToByteArray().Length);
            Assert.True(UncIdDefs.DecodeId(id, out Guid g, out ushort influence, out byte version, out uint c63_32,
                out ushort c63_48, out byte c47_40, out byte c39_32, out uint c31_0));
            Assert.Equal(Kit, g);
            Assert.Equal(UncIdDefs.CmcEntryRI, influence);
            Assert.Equal(2, version);
            // The three upper fields combine into one value: 0x0102, 0x03, 0x04 → 0x01020304.
            Assert.Equal(0x01020304u, c63_32);
            Assert.Equal((ushort)0x0102, c63_48);
            Assert.Equal(3, c47_40);
            Assert.Equal(4, c39_32);
            // The set top bit survives, because the low field is unsigned.
            Assert.Equal(0x80000005u, c31_0);
            // The 32-bit form splits into the same fields.
            Assert.Equal(id, UncIdDefs.ComputeId(Kit, UncIdDefs.CmcEntryRI, 2, 0x01020304u, 0x80000005u));
            // A 2-byte id cannot be decoded and returns false.
            Assert.False(UncIdDefs.DecodeId(new InputId(new byte[] { 1, 2 }), out g, out influence, out version, out c63_32, out c63_48, out c47_40, out c39_32, out c31_0));
        }

        [Fact]
        public void LookUpTableNamesCalibrationStandards()
        {
            string dir = TestTools.NewTempDir();
            string path = Path.Combine(dir, "lut.xml");
            File.WriteAllText(path,
                "<?xml version=\"1.0\"?>\n<UncIdLookUpTableItems>\n  <Items>\n    <UncIdLookUpTableItem>\n" +
                "      <IdNumber>" + Kit + "</IdNumber>\n      <Identification>Cal kit 85052B</Identification>\n" +
                "    </UncIdLookUpTableItem>\n  </Items>\n</UncIdLookUpTableItems>\n");
            // PathLookUpTable is static, so it is reset to null at the end to keep other tests
            // from seeing this table.
            UncIdLookUpTable.PathLookUpTable = path;
            Assert.Equal("Cal kit 85052B", UncIdLookUpTable.LookUpId(Kit));
            string[] info = UncIdDefs.GetInfluenceInfo(UncIdDefs.ComputeId(Kit, UncIdDefs.CmcEntryRI, 0, 0, 1, 1, 0));
            Assert.Equal(UncIdDefs.LookUpName[UncIdDefs.CmcEntryRI], info[0]);
            Assert.Equal("Cal kit 85052B", info[1]);

            // An id from a file in the table's folder is added and saved.
            Guid other = Guid.NewGuid();
            using (var fs = new FileStream(Path.Combine(dir, "cal.s1p"), FileMode.Create))
                UncIdLookUpTable.AddId(other, "Load 2", fs);
            // With no table set, an unknown id falls back to its guid string.
            UncIdLookUpTable.PathLookUpTable = null;
            Assert.Equal(other.ToString(), UncIdLookUpTable.LookUpId(other));
            UncIdLookUpTable.PathLookUpTable = path;
            // Reloading the table finds the new entry, which shows AddId wrote it to the file.
            Assert.Equal("Load 2", UncIdLookUpTable.LookUpId(other));
            UncIdLookUpTable.PathLookUpTable = null;
        }

        [Fact]
        public void StdUncFilteredByInfluence()
        {
            Guid g = Guid.NewGuid();
            UncNumber drift = UncHelper.CreateUncObject<UncNumber>(1.0, 0.3, UncIdDefs.ComputeId(g, UncIdDefs.VnaDriftTracking, 0, 0, 0));
            UncNumber noise = UncHelper.CreateUncObject<UncNumber>(0.0, 0.4, UncIdDefs.ComputeId(g, UncIdDefs.VnaTraceNoise, 0, 0, 0));
            UncNumber d = drift + noise;
            // An empty filter keeps every influence: sqrt(0.3² + 0.4²) = 0.5.
            Assert.Equal(0.5, UncHelper.GetStdUnc(d, new ushort[0]), 12);
            Assert.Equal(0.3, UncHelper.GetStdUnc(d, new[] { UncIdDefs.VnaDriftTracking }), 12);
            // An influence that is absent from the number, here cable reflection, adds nothing.
            Assert.Equal(0.4, UncHelper.GetStdUnc(d, new[] { UncIdDefs.VnaTraceNoise, UncIdDefs.CableReflection }), 12);
            double[,] cov = UncHelper.GetCovariance(new[] { d, drift }, new[] { UncIdDefs.VnaDriftTracking });
            // Only drift is shared, so the covariance is 0.3² = 0.09.
            Assert.Equal(0.09, cov[0, 1], 12);
        }
    }
}
