/*
 * Builds and reads 28-byte uncertainty input identifiers and turns them into readable labels for
 * an uncertainty budget. The ComputeId overloads pack a GUID, a 16-bit influence code, a version
 * byte and 64 bits of context into big-endian fields, and DecodeId unpacks the same layout.
 * GetInfluenceInfo decodes an id, takes a tab-separated base name from LookUpName by influence
 * code, and then fills up to four more text slots whose meaning depends on the influence and the
 * version. GetInfluenceInfo2 flattens those five slots into one line. The shared static state is
 * the LookUpName table, the replaceable decodePrimaryCalibrationStandard delegate and an
 * application setting that adds journal GUIDs to labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Sellania.UncLib.Core.Unc;

namespace Sellania.Vna.Data
{
    /// <summary>
    /// Holds the influence codes as 16-bit constants. ComputeId stores the code in bytes 16 and 17
    /// of each id it builds. Changing a value therefore changes the ids produced, and ids already
    /// built then resolve to a different name or to none. Codes up to 150 cover VNA, cable,
    /// connector and calibration-standard influences. From 0x0100 on, the high byte groups related
    /// codes.
    /// </summary>
    public static class UncIdDefs
    {
        /// <summary>
        /// DecodeId also reports this influence for an id that is not 28 bytes long, because it
        /// zeroes all outputs. GetInfluenceInfo then yields "Unknown" and four empty slots.
        /// </summary>
        public const UInt16 Unknown = 0;
        public const UInt16 CmcEntryRI = 1;
        public const UInt16 CmcEntryMP = 2;
        /// <summary>
        /// The statistical and systematic experiment codes share one decoding scheme in
        /// GetInfluenceInfo. They differ only in their table name and in whether slot 1 says
        /// Measurement or Experiment.
        /// </summary>
        public const UInt16 VnaExperimentStatistical = 8;
        public const UInt16 VnaExperimentSystematic = 9;
        /// <summary>
        /// The two noise codes choose switch term, reference receiver or S-parameter from the
        /// version byte and from which of the two port bytes is zero.
        /// </summary>
        public const UInt16 VnaNoiseFloor = 17;
        public const UInt16 VnaTraceNoise = 18;
        public const UInt16 VnaLinearity = 32;
        /// <summary>
        /// The six drift codes from 49 to 54 all pass through DriftVersion, so the version byte of
        /// their ids selects one of four drift tags added to the label.
        /// </summary>
        public const UInt16 VnaDriftSwitchTerm = 49;
        public const UInt16 VnaDriftDirectivity = 50;
        public const UInt16 VnaDriftTracking = 51;
        public const UInt16 VnaDriftMatch = 52;
        public const UInt16 VnaDriftIsolation = 53;
        public const UInt16 VnaDriftSymmetry = 54;
        /// <summary>
        /// The cable and connector codes read c63_48 as a position or connection number and c47_40
        /// as the port. The two reflection codes also use the parity of c39_32 to pick the first or
        /// second reflection term.
        /// </summary>
        public const UInt16 CableTransmission = 64;
        public const UInt16 CableReflection = 65;
        public const UInt16 CableSymmetry = 66;
        public const UInt16 ConnectorReflection = 80;
        public const UInt16 ConnectorTransmission = 81;
        public const UInt16 DUTUncertainty = 88;
        /// <summary>
        /// Calibration-standard codes show a full 64-bit frequency only when the id's version is 1.
        /// Codes 100 and 101 share one table name and are told apart by the Reflection or
        /// Transmission text in slot 3.
        /// </summary>
        public const UInt16 CalStdShort = 97;
        public const UInt16 CalStdOpen = 98;
        public const UInt16 CalStdLoad = 99;
        public const UInt16 CalStdThruDelay = 100;
        public const UInt16 CalStdThruDelay2 = 101;
        /// <summary>
        /// Codes 113 to 115 look up the GUID in UncIdLookUpTable and decode ports, frequency index
        /// and part the way the CMC entry codes do; only 115 reports Mag or Phase.
        /// </summary>
        public const UInt16 AgilentUncCalculator = 113;
        public const UInt16 AgilentUncCITIFileRI = 114;
        public const UInt16 AgilentUncCITIFileMP = 115;
        /// <summary>
        /// The error-term codes 120 to 125 carry no measurement number. The first three give one
        /// port from c47_40. The last three give a receiving port from c47_40 and a source port
        /// from c39_32.
        /// </summary>
        public const UInt16 UnknownVnaDirectivity = 120;
        public const UInt16 UnknownVnaReflectionTracking = 121;
        public const UInt16 UnknownVnaSourceMatch = 122;
        public const UInt16 UnknownVnaIsolation = 123;
        public const UInt16 UnknownVnaTransmissionTracking = 124;
        public const UInt16 UnknownVnaLoadMatch = 125;
        public const UInt16 UnknownSParameters = 128;
        /// <summary>
        /// Of codes 147 to 150, 147 shows c31_0 as a raw contribution number. The other three put
        /// the decoded standard name into the &lt;c&gt; placeholder of their template.
        /// </summary>
        public const UInt16 ElectricalResistance = 147;
        public const UInt16 LoadDCResistance = 148;
        public const UInt16 LoadFitError = 149;
        public const UInt16 ShortDCResistance = 150;
        /// <summary>
        /// From here on the high byte groups the codes: 0x01 time domain, 0x02 data set, 0x03 to
        /// 0x06 parameters of primary calibration standards, and 0x07 power measurements and power
        /// calibration standards.
        /// </summary>
        public const UInt16 TimeDomainUnknownDCPoint = 0x0100;
        public const UInt16 TimeDomainUnknownFrequencyPoint = 0x0101;
        public const UInt16 DataSet = 0x0200;
        public const UInt16 MaterialLength = 0x0300;
        /// <summary>
        /// Material codes replace only &lt;c&gt;, since their templates hold no connector or line
        /// index.
        /// </summary>
        public const UInt16 MaterialRelativePermittivity = 0x0400;
        public const UInt16 MaterialRelativePermeability = 0x0401;
        public const UInt16 MaterialConductivity = 0x0402;
        public const UInt16 MaterialDCConductivity = 0x0403;
        public const UInt16 MaterialHFConductivity = 0x0404;
        public const UInt16 MaterialTanDelta = 0x0405;
        /// <summary>
        /// Connector geometry codes fill &lt;c&gt; with the standard name and &lt;i&gt; with
        /// c63_48, so a c63_48 of 2 gives "Connector 2".
        /// </summary>
        public const UInt16 ConnectorPinDepth = 0x0410;
        public const UInt16 ConnectorPinGap = 0x0411;
        public const UInt16 ConnectorFemaleOuterChamfer = 0x0412;
        public const UInt16 ConnectorFemaleInnerChamfer = 0x0413;
        public const UInt16 ConnectorMaleOuterChamfer = 0x0414;
        public const UInt16 ConnectorMaleInnerChamfer = 0x0415;
        public const UInt16 ConnectorMalePinDiameter = 0x0416;
        public const UInt16 ConnectorFemaleHoleDiameter = 0x0417;
        public const UInt16 ConnectorOuterConductorDiameter = 0x0418;
        public const UInt16 ConnectorMaleCenterConductorDiameter = 0x0419;
        // Additional Fields for Agilent Sliding Loads
        public const UInt16 ConnectorFemaleHoleLength = 0x0420;
        public const UInt16 ConnectorFemaleCenterConductorDiameter = 0x0421;
        public const UInt16 ConnectorFemaleSlotLength = 0x0430;
        public const UInt16 ConnectorFemaleSlotWidth = 0x0431;
        public const UInt16 ConnectorFemaleSlotChamfer = 0x0432;
        /// <summary>
        /// These three slotted-section codes also show c31_0, unshifted, as an Index in slot 3.
        /// </summary>
        public const UInt16 ConnectorUncompressedMidFingerDiameter = 0x0441;
        public const UInt16 ConnectorCompresseedMidFingerDiameter = 0x0442;
        public const UInt16 ConnectorOuterDiameterinFingerSections = 0x0443;
        public const UInt16 ConnectorFDTDReal = 0x0450;
        public const UInt16 ConnectorFDTDImag = 0x0451;
        public const UInt16 PinGapFDTDReal = 0x0452;
        public const UInt16 PinGapFDTDImag = 0x0453;
        /// <summary>
        /// StandardLength and the short-plane, male test port, waveguide, simple line and on-wafer
        /// codes fill only &lt;c&gt;.
        /// </summary>
        public const UInt16 StandardLength = 0x0460;
        /// <summary>
        /// Line codes fill &lt;i&gt; with c63_48 when it is nonzero, and otherwise drop "
        /// &lt;i&gt;" together with its leading space. LinezPosition, LineICOD, LineOCID and the
        /// two gamma table codes add c31_0 as an Index, but only when c63_48 is nonzero.
        /// </summary>
        public const UInt16 LineLength = 0x0461;
        public const UInt16 LinezPosition = 0x0462;
        public const UInt16 LineICOD = 0x0463;
        public const UInt16 LineOCID = 0x0464;
        public const UInt16 LineAttenuationConstant = 0x0470;
        public const UInt16 LinePhaseConstant = 0x0471;
        public const UInt16 SPlaneICOD = 0x0480;
        public const UInt16 SPlaneOCID = 0x0481;
        public const UInt16 MiscLineShift = 0x0490;
        public const UInt16 MaleTestPortPinDepth = 0x04A0;
        public const UInt16 MaleTestPortMaleOuterChamfer = 0x04A1;
        public const UInt16 MaleTestPortMaleInnerChamfer = 0x04A2;
        public const UInt16 MaleTestPortPinDiameter = 0x04A3;
        public const UInt16 MaleTestPortOuterConductorDiameter = 0x04A4;
        public const UInt16 MaleTestPortCenterConductorDiameter = 0x04A5;
        public const UInt16 MaleTestPortPinLength = 0x04A6;
        public const UInt16 MaleTestPortConeDiameter = 0x04A7;
        public const UInt16 MaleTestPortConeHeight = 0x04A8;
        public const UInt16 MaleTestPortSimulationUncReal = 0x04A9;
        public const UInt16 MaleTestPortSimulationUncImag = 0x04AA;
        public const UInt16 WaveguideLength = 0x0500;
        public const UInt16 WaveguideWidth = 0x0501;
        public const UInt16 WaveguideHeight = 0x0502;
        public const UInt16 WaveguideRadius = 0x0503;
        public const UInt16 WaveguideWidthOffset = 0x0504;
        public const UInt16 WaveguideHeightOffset = 0x0505;
        public const UInt16 WaveguideConnectorFEM = 0x0506;
        public const UInt16 SimpleLineLength = 0x0600;
        public const UInt16 SimpleLineG = 0x0601;
        public const UInt16 SimpleLineC = 0x0602;
        public const UInt16 OnWaferLength = 0x0610;
        public const UInt16 OnWaferWidthGroundConductor = 0x0611;
        public const UInt16 OnWaferWidthSignalConductor = 0x0612;
        public const UInt16 OnWaferGapWidth = 0x0613;
        public const UInt16 OnWaferConductorThickness = 0x0614;
        /// <summary>
        /// Power codes 0x0700, 0x0701, 0x0720, 0x0721, 0x0724 and 0x0725 fill &lt;c&gt; through
        /// UncIdLookUpTable instead of the replaceable delegate. The other power codes take the
        /// journal prefix instead.
        /// </summary>
        public const UInt16 PowerSensorTableReflectionCoefficient = 0x0700;
        public const UInt16 PowerSensorTableCalibrationFactor = 0x0701;
        public const UInt16 PowerSensorExperimentStatistical = 0x0708;
        public const UInt16 PowerSensorExperimentSystematic = 0x0709;
        public const UInt16 PowerSensorMeasNoise = 0x0710;
        public const UInt16 PowerSensorZeroOffset = 0x0711;
        public const UInt16 PowerSensorZeroDrift = 0x0712;
        public const UInt16 PowerSensorAgingFreqCorrelated = 0x0720;
        public const UInt16 PowerSensorAgingFreqUncorrelated = 0x0721;
        public const UInt16 PowerSensorDriftFreqCorrelated = 0x0722;
        public const UInt16 PowerSensorDriftFreqUncorrelated = 0x0723;
        public const UInt16 PowerSensorLinearity = 0x0724;
        public const UInt16 PowerSensorPowerMeter = 0x0725;
        public const UInt16 PowerSensorRepeatability = 0x0726;
        public const UInt16 PowerSensorTemperature = 0x0727;
        // helper functions
        private static String defaultDecodePrimaryCalibrationStandard(System.Guid guid)
        {
            // Serves as the default for decodePrimaryCalibrationStandard and returns the GUID in
            // its standard hyphenated text form. Unless a caller replaces the public delegate,
            // every <c> placeholder filled through it shows the raw GUID.
            return guid.ToString();
        }

        /// <summary>
        /// Overload that takes the context's upper 32 bits as one value. BitConverter.GetBytes
        /// follows machine byte order, so on a little-endian platform index 0 holds the least
        /// significant byte. Bytes 2 and 3 then rebuild bits 63 to 48, byte 1 gives bits 47 to 40
        /// and byte 0 gives bits 39 to 32. Example: c63_32 = 0x00050102 gives c63_48 = 5, c47_40 =
        /// 1 and c39_32 = 2.
        /// </summary>
        public static Sellania.UncLib.Core.Unc.InputId ComputeId(System.Guid globalId, UInt16 influence, Byte ver, UInt32 c63_32, UInt32 c31_0)
        {
            // Get bytes from UInt32 in reverse order
            byte[] C63_32 = BitConverter.GetBytes(c63_32);
            // Transform UInt32 to UInt16, Byte and Byte
            UInt16 c63_48 = BitConverter.ToUInt16(new byte[] { C63_32[2], C63_32[3] }, 0);
            byte c47_40 = C63_32[1];
            byte c39_32 = C63_32[0];

            // Hands the split parts to the byte-level overload, so both overloads produce the same
            // id for the same 64 bits of context. DecodeId reports the same bits back both as
            // c63_32 and as these three parts.
            return ComputeId(globalId, influence, ver, c63_48, c47_40, c39_32, c31_0);
        }

        /// <summary>
        /// Builds the 28-byte id in a fixed big-endian layout. Bytes 0 to 15 hold the GUID, 16 and
        /// 17 the influence, 18 a zero, 19 the version, 20 and 21 c63_48, 22 c47_40, 23 c39_32, and
        /// 24 to 27 c31_0. DecodeId reads exactly these offsets, so any change to the layout has to
        /// be mirrored there.
        /// </summary>
        public static Sellania.UncLib.Core.Unc.InputId ComputeId(System.Guid globalId, UInt16 influence, Byte ver, UInt16 c63_48, Byte c47_40, Byte c39_32, UInt32 c31_0)
        {
            byte[] bytes = new byte[28];
            byte[] guidBytes = globalId.ToByteArray();
            // Guid.ToByteArray stores the GUID's first three fields (4, 2 and 2 bytes)
            // little-endian and its last eight bytes in order. Swapping the first three fields
            // here makes bytes 0 to 15 follow the order in which the GUID's hex digits are
            // written.
            bytes[0] = guidBytes[3];
            bytes[1] = guidBytes[2];
            bytes[2] = guidBytes[1];
            bytes[3] = guidBytes[0];
            bytes[4] = guidBytes[5];
            bytes[5] = guidBytes[4];
            bytes[6] = guidBytes[7];
            bytes[7] = guidBytes[6];
            bytes[8] = guidBytes[8];
            bytes[9] = guidBytes[9];
            bytes[10] = guidBytes[10];
            bytes[11] = guidBytes[11];
            bytes[12] = guidBytes[12];
            bytes[13] = guidBytes[13];
            bytes[14] = guidBytes[14];
            bytes[15] = guidBytes[15];

            // Each multi-byte field is written most significant byte first. On a little-endian
            // platform GetBytes puts the least significant byte at index 0, hence the reversed
            // indices. Example: influence 0x0410 puts 0x04 at byte 16 and 0x10 at byte 17.
            byte[] influenceBytes = BitConverter.GetBytes(influence);
            bytes[16] = influenceBytes[1];
            bytes[17] = influenceBytes[0];
            // Byte 18 is always written as zero, and DecodeId does not read it back.
            bytes[18] = (byte)0;
            bytes[19] = ver;

            byte[] c63_48Bytes = BitConverter.GetBytes(c63_48);
            bytes[20] = c63_48Bytes[1];
            bytes[21] = c63_48Bytes[0];
            bytes[22] = c47_40;
            bytes[23] = c39_32;

            // For many influences GetInfluenceInfo later treats the lowest bit of c31_0 as a part
            // selector (Real or Imag, Mag or Phase). It treats the remaining bits as a frequency
            // index or as the low half of a frequency.
            byte[] c31_0Bytes = BitConverter.GetBytes(c31_0);
            bytes[24] = c31_0Bytes[3];
            bytes[25] = c31_0Bytes[2];
            bytes[26] = c31_0Bytes[1];
            bytes[27] = c31_0Bytes[0];

            // DecodeId later unpacks the bytes that InputId returns from ToByteArray, using the
            // offsets written above.
            return new InputId(bytes);
        }

        /// <summary>
        /// Reads the application setting on every access, with no caching here. A change to
        /// UncBudgetShowJournalInfo therefore affects the next label that JournalInfo builds.
        /// </summary>
        private static Boolean ShowJournalInfo
        {
            get
            {
                return Sellania.Vna.Data.Properties.Settings.Default.UncBudgetShowJournalInfo;
            }
        }

        /// <summary>
        /// Flattens the five slots of GetInfluenceInfo into one line. Non-empty slots 0 and 1 are
        /// joined with a tab, non-empty slots 2 to 4 with a comma and space, and the two parts with
        /// another tab. Example with the journal setting off: {"DUT Uncertainty", "DUT Index: 3",
        /// "S2,1", "Frequency Index: 7", "Real"} becomes "DUT Uncertainty\tDUT Index: 3\tS2,1,
        /// Frequency Index: 7, Real".
        /// </summary>
        public static String GetInfluenceInfo2(Sellania.UncLib.Core.Unc.InputId id)
        {
            // GetInfluenceInfo always returns five entries, and the checks below treat null and
            // empty alike. Skipping empty slots keeps doubled separators out of the result.
            String[] infos = GetInfluenceInfo(id);
            String str_tab = ('\t').ToString();
            List<String> desc1 = new List<string>(2);
            if (!String.IsNullOrEmpty(infos[0]))
                desc1.Add(infos[0]);
            if (!String.IsNullOrEmpty(infos[1]))
                desc1.Add(infos[1]);

            List<String> desc2 = new List<string>(2);
            if (!String.IsNullOrEmpty(infos[2]))
                desc2.Add(infos[2]);
            if (!String.IsNullOrEmpty(infos[3]))
                desc2.Add(infos[3]);
            if (!String.IsNullOrEmpty(infos[4]))
                desc2.Add(infos[4]);

            String str1 = String.Join(str_tab, desc1.ToArray());
            String str2 = String.Join(", ", desc2.ToArray());

            // With no detail slots, the joining tab is left off and the line ends with the name
            // part. When slots 0 and 1 are both empty but details exist, the result begins with a
            // tab.
            String ret;
            if (String.IsNullOrEmpty(str2))
                ret = str1;
            else
                ret = str1 + str_tab + str2;

            return ret;
        }

        /// <summary>
        /// Reverses ComputeId. Every output is set to zero, with Guid.Empty for the GUID, before
        /// the length check. So for an id that is not 28 bytes long the method returns false with
        /// zeroed outputs. The context is reported both as c63_32 and as its three parts, so each
        /// caller can use whichever form its influence needs.
        /// </summary>
        public static bool DecodeId(
            Sellania.UncLib.Core.Unc.InputId id,
            out System.Guid globalId,
            out UInt16 influence,
            out Byte version,
            out UInt32 c63_32,
            out UInt16 c63_48,
            out Byte c47_40,
            out Byte c39_32,
            out UInt32 c31_0
            )
        {
            byte[] bytes = id.ToByteArray();
            globalId = new Guid();
            influence = 0;
            version = 0;
            c63_32 = 0;
            c63_48 = 0;
            c47_40 = 0;
            c39_32 = 0;
            c31_0 = 0;

            if (bytes.Length == 28)
            {
                byte[] guidBytes = new byte[16];
                // Undoes the field swap made by ComputeId, so the Guid constructor, which expects
                // ToByteArray order, rebuilds the same GUID.
                guidBytes[0] = bytes[3];
                guidBytes[1] = bytes[2];
                guidBytes[2] = bytes[1];
                guidBytes[3] = bytes[0];
                guidBytes[4] = bytes[5];
                guidBytes[5] = bytes[4];
                guidBytes[6] = bytes[7];
                guidBytes[7] = bytes[6];
                guidBytes[8] = bytes[8];
                guidBytes[9] = bytes[9];
                guidBytes[10] = bytes[10];
                guidBytes[11] = bytes[11];
                guidBytes[12] = bytes[12];
                guidBytes[13] = bytes[13];
                guidBytes[14] = bytes[14];
                guidBytes[15] = bytes[15];
                globalId = new Guid(guidBytes);

                // The arrays are built least significant byte first because BitConverter reads in
                // machine order. On a little-endian platform this turns the stored big-endian
                // fields back into their values.
                byte[] influenceBytes = new byte[] { bytes[17], bytes[16] };
                influence = BitConverter.ToUInt16(influenceBytes, 0);
                version = bytes[19];

                // Reads bytes 20 to 23 as one value. With c63_48 = 5, c47_40 = 1 and c39_32 = 2
                // stored, c63_32 comes out as 0x00050102, matching the split made by the first
                // ComputeId overload.
                byte[] c63_32Bytes = new byte[] { bytes[23], bytes[22], bytes[21], bytes[20] };
                c63_32 = BitConverter.ToUInt32(c63_32Bytes, 0);

                byte[] c63_48Bytes = new byte[] { bytes[21], bytes[20] };
                c63_48 = BitConverter.ToUInt16(c63_48Bytes, 0);
                c47_40 = bytes[22];
                c39_32 = bytes[23];

                byte[] c31_0Bytes = new byte[] { bytes[27], bytes[26], bytes[25], bytes[24] };
                c31_0 = BitConverter.ToUInt32(c31_0Bytes, 0);

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Decodes an id and returns five label slots. Slot 0 starts as the LookUpName template for
        /// the influence. The switch then fills placeholders, adds journal or version tags and sets
        /// slots 1 to 4, whose meaning varies by case: source name, measurement number, ports,
        /// frequency or part. An influence with no case keeps only slot 0. An id of the wrong
        /// length leaves all fields zero, giving "Unknown" and four empty slots.
        /// </summary>
        public static String[] GetInfluenceInfo(InputId id)
        {
            Guid globalId = new Guid();
            UInt16 influence = 0;
            Byte version = 0;
            UInt32 c63_32 = 0;
            UInt16 c63_48 = 0;
            Byte c47_40 = 0;
            Byte c39_32 = 0;
            UInt32 c31_0 = 0;
            DecodeId(id, out globalId, out influence, out version, out c63_32, out c63_48, out c47_40, out c39_32, out c31_0);

            // Only the version 1 and 2 branches of the two experiment cases set contribution.
            int contribution = 0;
            String s0 = "";
            String s1 = "";
            String s2 = "";
            String s3 = "";
            String s4 = "";
            // A code with no entry in LookUpName leaves slot 0 empty, and every later Replace on
            // it then finds nothing to match.
            if (LookUpName.ContainsKey(influence))
                s0 = LookUpName[influence];

            switch (influence)
            {
                // CMC entries take the source name from UncIdLookUpTable, the ports from bytes 22
                // and 23, and the frequency index and part from c31_0. Example: c47_40 = 2, c39_32
                // = 1 and c31_0 = 7 give "S2,1", "Frequency Index: 3" and "Imag".
                case CmcEntryRI:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    s2 = Ports(c47_40, c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case CmcEntryMP:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    s2 = Ports(c47_40, c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                // The version byte selects the layout of the context bytes. Version 0 reads the
                // two port bytes as an S-parameter, versions 1 and 2 read them as one 16-bit
                // contribution number, and version 3 uses only c39_32 as the port. Any other
                // version reports "Unknown Version" in slot 2.
                case VnaExperimentStatistical:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    if (version == 0)
                    {
                        s2 = Ports(c47_40, c39_32);
                        s3 = FreqInfo(c31_0);
                        s4 = RealOrImag(c31_0);
                    }
                    else if (version == 1)
                    {
                        // The appended tag extends the tab-separated path in slot 0, so
                        // GetInfluenceInfo2 shows it as one more tab-separated field.
                        s0 += "\tS-Parameter";
                        // Reads bytes 22 and 23 as a big-endian 16-bit number: c47_40 = 1 and
                        // c39_32 = 4 give 256 + 4 = 260.
                        contribution = (UInt16)((c47_40 << 8) + c39_32);
                        s2 = FreqInfo(c31_0);
                        s3 = "Contribution: " + contribution.ToString();
                    }
                    else if (version == 2)
                    {
                        s0 += "\tSwitch Term";
                        contribution = (UInt16)((c47_40 << 8) + c39_32);
                        s2 = FreqInfo(c31_0);
                        s3 = "Contribution: " + contribution.ToString();
                    }
                    else if (version == 3)
                    {
                        s0 += "\tReference Receiver";
                        s2 = "Port: " + c39_32.ToString();
                        s3 = FreqInfo(c31_0);
                    }
                    else
                    {
                        s2 = "Unknown Version";
                    }
                    break;
                // Uses the same version scheme as the statistical case; only slot 1 reads
                // "Experiment" instead of "Measurement".
                case VnaExperimentSystematic:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Experiment: " + c63_48.ToString();
                    if (version == 0)
                    {
                        s2 = Ports(c47_40, c39_32);
                        s3 = FreqInfo(c31_0);
                        s4 = RealOrImag(c31_0);
                    }
                    else if (version == 1)
                    {
                        s0 += "\tS-Parameter";
                        contribution = (UInt16)((c47_40 << 8) + c39_32);
                        s2 = FreqInfo(c31_0);
                        s3 = "Contribution: " + contribution.ToString();
                    }
                    else if (version == 2)
                    {
                        s0 += "\tSwitch Term";
                        contribution = (UInt16)((c47_40 << 8) + c39_32);
                        s2 = FreqInfo(c31_0);
                        s3 = "Contribution: " + contribution.ToString();
                    }
                    else if (version == 3)
                    {
                        s0 += "\tReference Receiver";
                        s2 = "Port: " + c39_32.ToString();
                        s3 = FreqInfo(c31_0);
                    }
                    else
                    {
                        s2 = "Unknown Version";
                    }
                    break;
                case VnaNoiseFloor:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    // Both the version and the unused port byte must match. A version 1 id with a
                    // nonzero c39_32, or a version 2 id with a nonzero c47_40, falls through to
                    // the S-parameter branch. Example: version 2 with c47_40 = 0 and c39_32 = 3
                    // gives "Reference Receiver" and "Port: 3".
                    if (version == 1 && c39_32 == 0)
                    {
                        s0 += "\tSwitch Term";
                        s2 = "Port: " + c47_40.ToString();
                    }
                    else if (version == 2 && c47_40 == 0)
                    {
                        s0 += "\tReference Receiver";
                        s2 = "Port: " + c39_32.ToString();
                    }
                    else
                    {
                        s0 += "\tS-Parameter";
                        s2 = Ports(c47_40, c39_32);
                    }
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                // Uses the same branch logic as the noise floor, but the part is reported as Mag
                // or Phase instead of Real or Imag.
                case VnaTraceNoise:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    if (version == 1 && c39_32 == 0)
                    {
                        s0 += "\tSwitch Term";
                        s2 = "Port: " + c47_40.ToString();
                    }
                    else if (version == 2 && c47_40 == 0)
                    {
                        s0 += "\tReference Receiver";
                        s2 = "Port: " + c39_32.ToString();
                    }
                    else
                    {
                        s0 += "\tS-Parameter";
                        s2 = Ports(c47_40, c39_32);
                    }
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                // Adds no journal prefix. In version 0 the level comes from c63_48 as (c63_48 −
                // 32000) / 100, so 31000 gives "@ -10.00 dB". Other versions read it from c31_0
                // after integer halving drops the part bit, then divide by 1,000,000 and subtract
                // 1000. So 1,980,000,000 becomes 990,000,000, then 990, then "@ -10.000000 dB".
                case VnaLinearity:
                    if (version == 0)
                    {
                        s2 = "@ " + ((((double)(c63_48) - 32000) / 100).ToString("f2")) + " dB";
                    }
                    else
                        s2 = "@ " + (((double)(c31_0 / 2) / 1000000 - 1000).ToString("f6")) + " dB";

                    // Version 3 marks a switch term. Version 4 marks a reference receiver, and its
                    // level gains an "m" so " dB" reads " dBm". Versions 0 to 2 and any higher
                    // version are labelled S-Parameter.
                    if (version == 3)
                        s1 = "Switch Term";
                    else if (version == 4)
                    {
                        s1 = "Reference Receiver";
                        s2 += "m";
                    }
                    else
                        s1 = "S-Parameter";

                    s3 = "Port: " + c47_40.ToString();
                    s4 = MagOrPhase(c31_0);
                    break;
                // DriftVersion runs first so the drift tag goes into the table name itself.
                // JournalInfo then puts the journal GUID in front when the setting is on.
                case VnaDriftSwitchTerm:
                    s0 = DriftVersion(s0, version);
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case VnaDriftDirectivity:
                    s0 = DriftVersion(s0, version);
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case VnaDriftTracking:
                    s0 = DriftVersion(s0, version);
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                case VnaDriftMatch:
                    s0 = DriftVersion(s0, version);
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case VnaDriftIsolation:
                    s0 = DriftVersion(s0, version);
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    // Isolation is the only drift influence that uses both port bytes, shown as an
                    // S-parameter pair.
                    s2 = Ports(c47_40, c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case VnaDriftSymmetry:
                    s0 = DriftVersion(s0, version);
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                // For cable transmission and symmetry the lowest bit of c31_0 selects Mag or
                // Phase, while for cable reflection it selects Real or Imag.
                case CableTransmission:
                    s0 = JournalInfo(s0,  globalId);
                    s1 = "Position: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                case CableReflection:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Position: " + c63_48.ToString();
                    // The reflection term comes from the parity of c39_32. Even gives CR1 and odd
                    // gives CR2, so c47_40 = 1 with c39_32 = 3 gives "Port: 1, CR2".
                    s2 = "Port: " + c47_40.ToString() + ", " + CableCR1OrCR2(c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case CableSymmetry:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Position: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                case ConnectorReflection:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Connection: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString() + ", " + ConnectorR1OrR2(c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case ConnectorTransmission:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Connection: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                case DUTUncertainty:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "DUT Index: " + c63_48.ToString();
                    s2 = Ports(c47_40, c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                // Calibration standards show a frequency only for version 1 ids. Other versions
                // leave slot 3 empty but still report the part from bit 0 of c31_0.
                case CalStdShort:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    if (version == 1)
                        s3 = FreqInfo2(c63_32, c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                case CalStdOpen:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    if (version == 1)
                        s3 = FreqInfo2(c63_32, c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                case CalStdLoad:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    if (version == 1)
                        s3 = FreqInfo2(c63_32, c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                // The thru delay cases put the frequency in slot 2 and use slot 3 for Reflection
                // or Transmission, because both codes share the table name "Calibration
                // Standard\tThru Delay".
                case CalStdThruDelay:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    if (version == 1)
                        s2 = FreqInfo2(c63_32, c31_0);
                    s3 = "Reflection";
                    s4 = RealOrImag(c31_0);
                    break;
                case CalStdThruDelay2:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    if (version == 1)
                        s2 = FreqInfo2(c63_32, c31_0);
                    s3 = "Transmission";
                    s4 = MagOrPhase(c31_0);
                    break;
                case AgilentUncCalculator:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    s2 = Ports(c47_40, c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case AgilentUncCITIFileRI:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    s2 = Ports(c47_40, c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case AgilentUncCITIFileMP:
                    s1 = UncIdLookUpTable.LookUpId(globalId);
                    s2 = Ports(c47_40, c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                // Carries no measurement number, so slot 1 stays empty and GetInfluenceInfo2 drops
                // it.
                case UnknownVnaDirectivity:
                    s0 = JournalInfo(s0, globalId);
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case UnknownVnaReflectionTracking:
                    s0 = JournalInfo(s0, globalId);
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                case UnknownVnaSourceMatch:
                    s0 = JournalInfo(s0, globalId);
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case UnknownVnaIsolation:
                    s0 = JournalInfo(s0, globalId);
                    s2 = "Receiving Port: " + c47_40.ToString() + ", Source Port: " + c39_32.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case UnknownVnaTransmissionTracking:
                    s0 = JournalInfo(s0, globalId);
                    s2 = "Receiving Port: " + c47_40.ToString() + ", Source Port: " + c39_32.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = MagOrPhase(c31_0);
                    break;
                case UnknownVnaLoadMatch:
                    s0 = JournalInfo(s0, globalId);
                    s2 = "Receiving Port: " + c47_40.ToString() + ", Source Port: " + c39_32.ToString();
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case UnknownSParameters:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s2 = Ports(c47_40, c39_32);
                    s3 = FreqInfo(c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                // Shows c31_0 as stored, without the one-bit shift that FreqInfo applies.
                case ElectricalResistance:
                    s3 = "Contribution: " + c31_0.ToString();
                    break;
                case LoadDCResistance:
                    // Primary-standard cases pass the id's GUID to the public delegate, which
                    // callers may swap, and put its result in place of <c>. Setting the delegate
                    // to null makes these Invoke calls throw.
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    break;
                case LoadFitError:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    s4 = RealOrImag(c31_0);
                    break;
                case ShortDCResistance:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    break;
                case TimeDomainUnknownFrequencyPoint:
                    s3 = FreqInfo2(c63_32, c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                // Data sets show c63_32 and c31_0 as raw numbers. Neither goes through FreqInfo,
                // so no bit is dropped from either value.
                case DataSet:
                    s2 = "Frequency Index: " + c63_32.ToString();
                    s3 = "Contribution: " + c31_0.ToString();
                    break;
                case MaterialRelativePermittivity:
                case MaterialRelativePermeability:
                case MaterialConductivity:
                case MaterialDCConductivity:
                case MaterialHFConductivity:
                case MaterialTanDelta:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    break;
                case ConnectorPinDepth:
                case ConnectorPinGap:
                case ConnectorFemaleOuterChamfer:
                case ConnectorFemaleInnerChamfer:
                case ConnectorMaleOuterChamfer:
                case ConnectorMaleInnerChamfer:
                case ConnectorMalePinDiameter:
                case ConnectorFemaleHoleDiameter:
                case ConnectorOuterConductorDiameter:
                case ConnectorMaleCenterConductorDiameter:
                // Additional for sliding loads:   
                case ConnectorFemaleHoleLength:
                case ConnectorFemaleCenterConductorDiameter:
                case ConnectorFemaleSlotLength:
                case ConnectorFemaleSlotWidth:
                case ConnectorFemaleSlotChamfer:
                    // Both placeholders are filled here. With c63_48 = 0 the label reads
                    // "Connector 0", unlike the line cases below, which drop the index.
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    s0 = s0.Replace("<i>", c63_48.ToString());
                    break;
                case ConnectorUncompressedMidFingerDiameter:
                case ConnectorCompresseedMidFingerDiameter:
                case ConnectorOuterDiameterinFingerSections:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    s0 = s0.Replace("<i>", c63_48.ToString());
                    s3 = "Index: " + c31_0.ToString();
                    break;
                case PinGapFDTDReal:
                case PinGapFDTDImag:
                case ConnectorFDTDReal:
                case ConnectorFDTDImag:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    s0 = s0.Replace("<i>", c63_48.ToString());
                    break;
                case StandardLength:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    break;
                case LineLength:
                case MiscLineShift:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    // A zero c63_48 removes " <i>" together with its leading space, so "Line
                    // <i>\tGeometry" becomes "Line\tGeometry" rather than "Line \tGeometry".
                    if (c63_48 != 0)
                        s0 = s0.Replace("<i>", c63_48.ToString());
                    else
                        s0 = s0.Replace(" <i>", "");

                    break;
                case LinezPosition:
                case LineICOD:
                case LineOCID:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    if (c63_48 != 0)
                        s0 = s0.Replace("<i>", c63_48.ToString());
                    else
                        s0 = s0.Replace(" <i>", "");

                    // The Index from c31_0 is reported only when a line number is present in
                    // c63_48.
                    if (c63_48 != 0)
                        s3 = "Index: " + c31_0.ToString();
                    break;
                case LineAttenuationConstant:
                case LinePhaseConstant:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    if (c63_48 != 0)
                        s0 = s0.Replace("<i>", c63_48.ToString());
                    else
                        s0 = s0.Replace(" <i>", "");

                    if (c63_48 != 0)
                        s3 = "Index: " + c31_0.ToString();
                    break;
                case SPlaneICOD:
                case SPlaneOCID:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    break;
                case MaleTestPortPinDepth:
                case MaleTestPortMaleOuterChamfer:
                case MaleTestPortMaleInnerChamfer:
                case MaleTestPortPinDiameter:
                case MaleTestPortOuterConductorDiameter:
                case MaleTestPortCenterConductorDiameter:
                case MaleTestPortPinLength:
                case MaleTestPortConeDiameter:
                case MaleTestPortConeHeight:
                case MaleTestPortSimulationUncReal:
                case MaleTestPortSimulationUncImag:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    break;
                case WaveguideLength:
                case WaveguideWidth:
                case WaveguideHeight:
                case WaveguideRadius:
                case WaveguideWidthOffset:
                case WaveguideHeightOffset:
                case WaveguideConnectorFEM:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    break;
                case SimpleLineLength:
                case SimpleLineG:
                case SimpleLineC:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    break;
                case OnWaferLength:
                case OnWaferWidthGroundConductor:
                case OnWaferWidthSignalConductor:
                case OnWaferGapWidth:
                case OnWaferConductorThickness:
                    s0 = s0.Replace("<c>", UncIdDefs.decodePrimaryCalibrationStandard.Invoke(globalId));
                    break;
                case PowerSensorTableReflectionCoefficient:
                    // Power calibration standards resolve <c> through UncIdLookUpTable rather than
                    // through the delegate. Their frequency is the full 64-bit value decoded by
                    // FreqInfo2.
                    s0 = s0.Replace("<c>", UncIdLookUpTable.LookUpId(globalId));
                    s2 = FreqInfo2(c63_32, c31_0);
                    s4 = RealOrImag(c31_0);
                    break;
                case PowerSensorTableCalibrationFactor:
                    s0 = s0.Replace("<c>", UncIdLookUpTable.LookUpId(globalId));
                    s2 = FreqInfo2(c63_32, c31_0);
                    break;
                // The power measurement cases take the journal prefix, and most of them also show
                // a number from c63_48.
                case PowerSensorExperimentStatistical:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s2 = FreqInfo(c31_0);
                    break;
                case PowerSensorExperimentSystematic:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Experiment: " + c63_48.ToString();
                    s2 = FreqInfo(c31_0); 
                    break;
                case PowerSensorMeasNoise:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s3 = FreqInfo(c31_0);
                    break;
                case PowerSensorZeroOffset:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Zero: " + c63_48.ToString();
                    break;
                case PowerSensorZeroDrift:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s3 = FreqInfo(c31_0);
                    break;
                case PowerSensorAgingFreqCorrelated:
                    s0 = s0.Replace("<c>", UncIdLookUpTable.LookUpId(globalId));
                    break;
                case PowerSensorAgingFreqUncorrelated:
                    s0 = s0.Replace("<c>", UncIdLookUpTable.LookUpId(globalId));
                    s2 = FreqInfo2(c63_32, c31_0);
                    break;
                case PowerSensorDriftFreqCorrelated:
                    s0 = JournalInfo(s0, globalId);
                    break;
                case PowerSensorDriftFreqUncorrelated:
                    s0 = JournalInfo(s0, globalId);
                    s3 = FreqInfo(c31_0);
                    break;
                // Uses the same level encoding as the VNA linearity versions other than 0, but
                // labelled in dBm. c31_0 = 2,020,000,000 becomes 1,010,000,000, then 1010, then "@
                // 10.000000 dBm".
                case PowerSensorLinearity:
                case PowerSensorPowerMeter:
                    s0 = s0.Replace("<c>", UncIdLookUpTable.LookUpId(globalId));
                    s1 = "@ " + (((double)(c31_0 / 2) / 1000000 - 1000).ToString("f6")) + " dBm";
                    break;
                case PowerSensorRepeatability:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Connection: " + c63_48.ToString();
                    s2 = "Port: " + c47_40.ToString();
                    s3 = FreqInfo(c31_0);
                    break;
                case PowerSensorTemperature:
                    s0 = JournalInfo(s0, globalId);
                    s1 = "Measurement: " + c63_48.ToString();
                    s3 = FreqInfo(c31_0);
                    break;

                case TimeDomainUnknownDCPoint:         // 256
                    break;
                case MaterialLength:                 // 768 
                    break;
            }
            // Any slot a case leaves unset is returned as the empty string it started with.
            return new String[] { s0, s1, s2, s3, s4 };
        }

        /// <summary>
        /// When the setting is on, puts "Journal: ", the id's GUID and a tab in front of the label.
        /// Otherwise it returns the label unchanged.
        /// </summary>
        private static String JournalInfo(String s0, Guid journalId)
        {
            if (ShowJournalInfo)
                return "Journal: " + journalId.ToString() + '\t' + s0;
            else
                return s0;
        }

        /// <summary>
        /// Joins the two port bytes into an S-parameter label: 2 and 1 give "S2,1", and the comma
        /// keeps two-digit ports apart, as in "S12,3".
        /// </summary>
        private static String Ports(Byte c47_40, Byte c39_32)
        {
            return "S" + c47_40.ToString() + "," + c39_32.ToString();
        }

        /// <summary>
        /// Bit 0 of c31_0 is the part selector, so the index starts at bit 1. After the shift, bit
        /// 30 (bit 31 of the stored value) selects the "Other Frequency Index" label and is removed
        /// from the number. Examples: 7 gives "Frequency Index: 3", and 0x80000004 shifts to
        /// 0x40000002, giving "Other Frequency Index: 2".
        /// </summary>
        private static String FreqInfo(UInt32 c31_0)
        {
            UInt32 temp = c31_0 >> 1;
            // 1 << 30 is still a positive int, so the cast to UInt32 keeps 0x40000000.
            const UInt32 MASK = (UInt32)( 1 << 30 );
            if ((temp & MASK) == 0)
                return "Frequency Index: " + temp.ToString();
            else
                return "Other Frequency Index: " + (temp - MASK).ToString();
        }

        /// <summary>
        /// Joins c63_c32 as the upper and c31_0 as the lower 32 bits into one unsigned 64-bit
        /// value. It halves that value to drop the part bit and divides by 1000, both in integer
        /// arithmetic, before converting to double. Example: c63_c32 = 0 and c31_0 = 2,000,001 give
        /// 1,000,000, then 1000, shown as "Frequency: 1000.000 Hz".
        /// </summary>
        private static String FreqInfo2(UInt32 c63_c32, UInt32 c31_0)
        {
            double freq = (((UInt64)c63_c32 << 32) + c31_0) / 2UL / 1000UL;
            return "Frequency: " + freq.ToString("f3") + " Hz";
        }

        private static String RealOrImag(UInt32 c31_0)
        {
            // Even values select the real part and odd values the imaginary part. FreqInfo shifts
            // this same bit away and FreqInfo2 and the level formulas halve it away, so one c31_0
            // carries both a value and the part.
            if ((c31_0 % 2) == 0)
                return "Real";
            else
                return "Imag";
        }

        private static String MagOrPhase(UInt32 c31_0)
        {
            // Reads the same low bit as RealOrImag, here as magnitude when even and phase when
            // odd.
            if ((c31_0 % 2) == 0)
                return "Mag";
            else
                return "Phase";
        }

        private static String CableCR1OrCR2(Byte c39_32)
        {
            // Only the parity of c39_32 counts, so 0, 2 and 4 all give CR1.
            if ((c39_32 % 2) == 0)
                return "CR1";
            else
                return "CR2";
        }

        private static String ConnectorR1OrR2(Byte c39_32)
        {
            // Uses the same parity rule as CableCR1OrCR2: even gives R1 and odd gives R2.
            if ((c39_32 % 2) == 0)
                return "R1";
            else
                return "R2";
        }

        // Adds tag to show different drift formats.
        private static String DriftVersion(string s0, int version)
        {
            // Replaces every "Drift" in the name, so "VNA Drift\tTracking" with version 1 becomes
            // "VNA Drift (correlated)\tTracking". Versions above 3 leave the name unchanged.
            if (version == 0)
                return s0.Replace("Drift", "Drift (uncorrelated)");
            if (version == 1)
                return s0.Replace("Drift", "Drift (correlated)");
            if (version == 2)
                return s0.Replace("Drift", "Drift (Ideal VNA uncorrelated)");
            if (version == 3)
                return s0.Replace("Drift", "Drift (Ideal VNA correlated)");

            return s0;
        }

        // Allows replacement of the function which converts a guid into a name for "primary calibration standard" names.
        public static DecodePrimaryCalibrationStandardDelegate decodePrimaryCalibrationStandard = new DecodePrimaryCalibrationStandardDelegate(defaultDecodePrimaryCalibrationStandard);

        /// <summary>
        /// Maps influence codes to tab-separated label templates. GetInfluenceInfo puts the
        /// template in slot 0 and fills &lt;c&gt; with a standard name and &lt;i&gt; with an index.
        /// The table is a public mutable field, so other code can add or change names at run time.
        /// A duplicate key in the initializer would make Dictionary.Add throw during type
        /// initialization, so each new code needs a unique value and its own entry here to get a
        /// name.
        /// </summary>
        public static Dictionary<UInt16, String> LookUpName = new Dictionary<UInt16, String>()
        {
            { Unknown,	                    "Unknown" },
            { CmcEntryRI,		            "CMC Entry RI" },
            { CmcEntryMP,		            "CMC Entry MP" },
            { VnaExperimentStatistical,		"VNA Experiment" +'\t'+"Statistical" },
            { VnaExperimentSystematic,		"VNA Experiment" +'\t'+"Systematic" },
            { VnaNoiseFloor,		"VNA Noise" +'\t'+"Floor" },
            { VnaTraceNoise,		"VNA Noise" +'\t'+"Trace" },
            { VnaLinearity,		"VNA Linearity" },
            { VnaDriftSwitchTerm,		"VNA Drift" +'\t'+"Switch Term" },
            { VnaDriftDirectivity,		"VNA Drift" +'\t'+"Directivity" },
            { VnaDriftTracking,		"VNA Drift" +'\t'+"Tracking" },
            { VnaDriftMatch,		"VNA Drift" +'\t'+"Match" },
            { VnaDriftIsolation,		"VNA Drift" +'\t'+"Isolation" },
            { VnaDriftSymmetry,		"VNA Drift" +'\t'+"Symmetry" },
            { CableTransmission,	            "Cable Stability" +'\t'+"Transmission" },
            { CableReflection,		            "Cable Stability" +'\t'+"Reflection" },
            { CableSymmetry,	                "Cable Stability" +'\t'+"Symmetry" },
            { ConnectorReflection,		        "Connector Repeatability" +'\t'+"Reflection" },
            { ConnectorTransmission,	        "Connector Repeatability" +'\t'+ "Transmission" },
            { DUTUncertainty,	            "DUT Uncertainty" },
            { CalStdShort,		                "Calibration Standard" +'\t'+"Short" },
            { CalStdOpen,		                "Calibration Standard" +'\t'+"Open" },
            { CalStdLoad,		                "Calibration Standard" +'\t'+"Load" },
            { CalStdThruDelay,		            "Calibration Standard" +'\t'+"Thru Delay" },
            { CalStdThruDelay2,		            "Calibration Standard" +'\t'+"Thru Delay" },
            { UnknownVnaDirectivity,	        "Unknown VNA Error Terms" +'\t'+"Directivity" },
            { UnknownVnaReflectionTracking,	    "Unknown VNA Error Terms" +'\t'+"Reflection Tracking" },
            { UnknownVnaSourceMatch,	        "Unknown VNA Error Terms" +'\t'+"Source Match" },
            { UnknownVnaIsolation,		        "Unknown VNA Error Terms" +'\t'+"Isolation" },
            { UnknownVnaTransmissionTracking,	"Unknown VNA Error Terms" +'\t'+"Transmission Tracking" },
            { UnknownVnaLoadMatch,	            "Unknown VNA Error Terms" +'\t'+"LoadMatch" },
            { UnknownSParameters,		        "Unknown S-Parameters" },
            { AgilentUncCalculator,	            "Agilent Unc" +'\t'+"Calculator" },
            { AgilentUncCITIFileRI,		        "Agilent Unc" +'\t'+"CITI File RI" },
            { AgilentUncCITIFileMP,		        "Agilent Unc" +'\t'+"CITI File MP" },

            { ElectricalResistance,         "Electrical"+'\t'+"Resistance" },
            { LoadDCResistance,	            "Primary Calibration Standard\t<c>" + '\t' + "DC Resistance" },	
            { LoadFitError,	                "Primary Calibration Standard\t<c>" + '\t' + "Fit Error" },		
            { ShortDCResistance,            "Primary Calibration Standard\t<c>" + '\t' + "DC Resistance" },
            { TimeDomainUnknownDCPoint,		    "Time Domain" + '\t' + "Unknown DC Point" },
            { TimeDomainUnknownFrequencyPoint,	"Time Domain" + '\t' + "Unknown Frequency Point" },
            { DataSet,		"Data Set" },
            { MaterialLength,		            "Material Parameter" + '\t' + "Length" },
            { MaterialRelativePermittivity,	    "Primary Calibration Standard" + "\t<c>" + '\t' + "Material" + '\t' + "Relative Permittivity" },
            { MaterialRelativePermeability,	    "Primary Calibration Standard" + "\t<c>" + '\t' + "Material" + '\t' + "Relative Permeability" },
            { MaterialConductivity,		    "Primary Calibration Standard" + "\t<c>" + '\t' + "Material" + '\t' + "Conductivity" },	
            { MaterialDCConductivity,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Material" + '\t' + "DC Conductivity" },
            { MaterialHFConductivity,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Material" + '\t' + "HF Conductivity" },
            { MaterialTanDelta,		            "Primary Calibration Standard" + "\t<c>" + '\t' + "Material" + '\t' + "Tan delta" },
            { ConnectorPinDepth,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Pin Depth" },
            { ConnectorPinGap,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Pin Gap" },
            { ConnectorFemaleOuterChamfer,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Female" + '\t' + "Outer Chamfer" },
            { ConnectorFemaleInnerChamfer,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Female" + '\t' + "Inner Chamfer" },
            { ConnectorMaleOuterChamfer,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Male" + '\t' +"Outer Chamfer" },
            { ConnectorMaleInnerChamfer,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Male" + '\t' +"Inner Chamfer" },
            { ConnectorMalePinDiameter,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Male" + '\t' +"Pin Diameter" },
            { ConnectorFemaleHoleDiameter,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Female" + '\t' + "Hole Diameter" },
            { ConnectorOuterConductorDiameter,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Outer Conductor Diameter" },
            { ConnectorMaleCenterConductorDiameter,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' +"Male" + '\t' +"Center Conductor Diameter" },
            { ConnectorFemaleHoleLength,"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Female" + '\t' + "Hole Length" },
            { ConnectorFemaleCenterConductorDiameter,"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Female" + '\t' + "Center Conductor Diameter" },
            { ConnectorFemaleSlotLength,"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Female" + '\t' + "Slot Length" },
            { ConnectorFemaleSlotWidth,"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Female" + '\t' + "Slot Width" },
            { ConnectorFemaleSlotChamfer,"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Geometry" + '\t' + "Female" + '\t' + "Slot Chamfer" },
            { ConnectorUncompressedMidFingerDiameter,"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Slotted Section" + '\t' +"Uncompressed Mid Finger Diameter" },
            { ConnectorCompresseedMidFingerDiameter,"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Slotted Section" + '\t' +"Compressed Mid Finger Diameter" },
            { ConnectorOuterDiameterinFingerSections,"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"Slotted Section" + '\t' +"Outer Diameter in Finger Sections" },
            { ConnectorFDTDReal,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"FDTD" + '\t' + "Real Part" },
            { ConnectorFDTDImag,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Connector <i>" + '\t' +"FDTD" + '\t' + "Imaginary Part" },
            { PinGapFDTDReal,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Pin Gap <i>" + '\t' +"FDTD" + '\t' + "Real Part" },
            { PinGapFDTDImag,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Pin Gap <i>" + '\t' +"FDTD" + '\t' + "Imaginary Part" },
            { StandardLength,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Standard Length" },
            { LineLength,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Line <i>" + '\t' +"Geometry" + '\t' + "Line Length" },
            { LinezPosition,		"Primary Calibration Standard" + "\t<c>" + '\t' + "Line <i>" + '\t' +"Geometry" + '\t' + "z-Position" },
            { LineICOD,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Line <i>" + '\t' +"Geometry" + '\t' + "ICOD" },
            { LineOCID,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Line <i>" + '\t' +"Geometry" + '\t' + "OCID" },
            { LineAttenuationConstant,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Line <i>" + '\t' +"GammaTable" + '\t' + "Attenuation Constant" },
            { LinePhaseConstant,   "Primary Calibration Standard" + "\t<c>" + '\t' + "Line <i>" + '\t' +"GammaTable" + '\t' + "Phase Constant" },
            { SPlaneICOD,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Short Plane" + '\t' +"Geometry" + '\t' + "Short Plane ICOD" },
            { SPlaneOCID,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Short Plane" + '\t' +"Geometry" + '\t' + "Short Plane OCID" },
            { MiscLineShift,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Line" + '\t' + "Geometry" + '\t' + "Line Shift" },
            { MaleTestPortPinDepth,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Male Test Port" + '\t' + "Pin Depth" },
            { MaleTestPortMaleOuterChamfer,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Male Test Port" + '\t' + "Male Outer Chamfer" },
            { MaleTestPortMaleInnerChamfer,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Male Test Port" + '\t' + "Male Inner Chamfer" },
            { MaleTestPortPinDiameter,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Male Test Port" + '\t' + "Pin Diameter" },
            { MaleTestPortOuterConductorDiameter,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Male Test Port" + '\t' + "Outer Conductor Diameter" },
            { MaleTestPortCenterConductorDiameter,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Male Test Port" + '\t' + "Center Conductor Diameter" },
            { MaleTestPortPinLength,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Male Test Port" + '\t' + "Pin Length" },
            { MaleTestPortConeDiameter,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Male Test Port" + '\t' + "Cone Diameter" },
            { MaleTestPortConeHeight,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Male Test Port" + '\t' + "Cone Height" },
            { MaleTestPortSimulationUncReal,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Simulation Uncertainty" + '\t' + "Real Part" },
            { MaleTestPortSimulationUncImag,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Simulation Uncertainty" + '\t' + "Imaginary Part" },
            { WaveguideLength,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Waveguide Shim" + '\t' + "Length" },
            { WaveguideWidth,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Waveguide Shim" + '\t' + "Width" },
            { WaveguideHeight,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Waveguide Shim" + '\t' + "Height" },
            { WaveguideRadius,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Waveguide Shim" + '\t' + "Radius" },
            { WaveguideWidthOffset,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Waveguide Connector" + '\t' + "Width Offset" },
            { WaveguideHeightOffset,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Waveguide Connector" + '\t' + "Height Offset" },
            { WaveguideConnectorFEM,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Waveguide Connector" + '\t' + "FEM" },
            { SimpleLineLength,	"Primary Calibration Standard" + "\t<c>" + '\t' + "Length" },
            { SimpleLineG,	"Primary Calibration Standard" + "\t<c>" + '\t' + "G" },
            { SimpleLineC,	"Primary Calibration Standard" + "\t<c>" + '\t' + "C" },
            { OnWaferLength,	"Primary Calibration Standard" + "\t<c>" + '\t' + "On Wafer Line" + '\t' + "Length" },
            { OnWaferWidthGroundConductor,	"Primary Calibration Standard" + "\t<c>" + '\t' + "On Wafer Line" + '\t' + "Width of Ground Conductor" },
            { OnWaferWidthSignalConductor,	"Primary Calibration Standard" + "\t<c>" + '\t' + "On Wafer Line" + '\t' + "Width of Singal Conductor" },
            { OnWaferGapWidth,	"Primary Calibration Standard" + "\t<c>" + '\t' + "On Wafer Line" + '\t' + "Gap Width" },
            { OnWaferConductorThickness,	"Primary Calibration Standard" + "\t<c>" + '\t' + "On Wafer Line" + '\t' + "Conductor Thickness" },
            { PowerSensorTableReflectionCoefficient,	"Power Calibration Standard" + "\t<c>" + '\t' + "Reflection Coefficient" },
            { PowerSensorTableCalibrationFactor,        "Power Calibration Standard" + "\t<c>" + '\t' + "Calibration Factor" },
            { PowerSensorExperimentStatistical,		"Power Measurement" + '\t' + "Experiment" + '\t' + "Statistical" },
            { PowerSensorExperimentSystematic,		"Power Measurement" + '\t' + "Experiment" + '\t' + "Systematic" },
            { PowerSensorMeasNoise,		"Power Measurement" + '\t' + "Noise" },
            { PowerSensorZeroOffset,		"Power Measurement" + '\t' + "Zero Offset" },
            { PowerSensorZeroDrift,		"Power Measurement" + '\t' + "Zero Drift" },
            { PowerSensorAgingFreqCorrelated,	"Power Calibration Standard" + "\t<c>" + '\t' + "Aging" + '\t' + "Frequency Correlated" },
            { PowerSensorAgingFreqUncorrelated,	"Power Calibration Standard" + "\t<c>" + '\t' + "Aging" },
            { PowerSensorDriftFreqCorrelated,	"Power Measurement" + '\t' + "Drift" + '\t' + "Frequency Correlated" },
            { PowerSensorDriftFreqUncorrelated,	"Power Measurement" + '\t' + "Drift" },
            { PowerSensorLinearity,		"Power Calibration Standard" + "\t<c>" + '\t' + "Linearity" },
            { PowerSensorPowerMeter,		"Power Calibration Standard" + "\t<c>" + '\t' + "Power Meter" },
            { PowerSensorRepeatability,		"Power Measurement" + '\t' + "Repeatability" },
            { PowerSensorTemperature,		"Power Measurement" + '\t' + "Temperature" },
        };
    }
}
