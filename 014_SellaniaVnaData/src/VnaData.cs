/*
 * Holds one VNA measurement: a frequency list, port descriptions, a complex reference impedance
 * per port, and the parameter records, each with one complex value per frequency. Binary I/O
 * writes a "%VDATA" ID, a version and the frequency, port and parameter counts, then the
 * frequencies and ports. Version 1 then writes each port impedance and each parameter descriptor
 * followed by its values; versions 2 and 3 write all descriptors first and then one flat vector.
 * ISerializable stores that same binary stream as a byte array. Lazily built caches derive split,
 * S, Z, Y, check and power data, and the Is… properties test which parameter sets are present via
 * FindParameterIndex.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.LinProp;
using Sellania.Vna.Data.Debug;
using Sellania.Vna.Data.FileIO;

namespace Sellania.Vna.Data
{
    /// <summary>This class stores the data of VNA measurements. 
    /// Support all important properties and input/output formats.
    /// </summary>
    [Serializable]
    [DebuggerVisualizer(typeof(VisualizerVnaData))]
    [System.Xml.Serialization.XmlType("VnaData")]
    public class VnaData<T> : ISerializable, IBinary, IVnaData<T>, IFlatVector<T>, IVnaDataDebug
        where T : IRealNumber<T>, new()
    {
        // Internal values, created on first use
        #region internal values
        private VnaData<T> _vdata;
        /// <summary>
        /// Built on first read and then reused, like every cache below; no setter shown clears it,
        /// so it reflects the data at that first read. The split-off power sensor values returned
        /// through d are discarded here.
        /// </summary>
        internal VnaData<T> _VData { get { if (_vdata == null) { T[] d; _vdata = VnaDataTools.SplitVnaDataAndPowerSensorMeasurements<T>(this, out d); } return _vdata; } }

        private SParamData<T> _sdata;
        /// <summary>
        /// Depends on _VData, so reading this cache first also builds the split-data cache.
        /// </summary>
        internal SParamData<T> _SData { get { if (_sdata == null) { _sdata = Convert.VnaData2SParamData<T>(_VData); } return _sdata; } }
        private SParamData<T> _reciprocity_check;
        /// <summary>
        /// Derived from the cached S-parameter data, so it triggers _SData and _VData on first use.
        /// </summary>
        internal SParamData<T> _Reciprocity_Check { get { if (_reciprocity_check == null) { _reciprocity_check = SParamTools.ReciprocityCheck<T>(_SData); } return _reciprocity_check; } }
        private SParamData<T> _passivity_check;
        /// <summary>
        /// Also derived from the cached S-parameter data, so it shares _SData with the reciprocity
        /// check.
        /// </summary>
        internal SParamData<T> _Passivity_Check { get { if (_passivity_check == null) { _passivity_check = SParamTools.PassivityCheck<T>(_SData); } return _passivity_check; } }
        private Tuple<T[][], VnaPortDescription[]> _power;
        /// <summary>
        /// Pairs the power arrays from VnaDataTools.Power with the port list that the same call
        /// returns through its out parameter, so the two stay matched.
        /// </summary>
        internal Tuple<T[][], VnaPortDescription[]> _Power { get { if (_power == null) { VnaPortDescription[] pt; var pw = VnaDataTools.Power<T>(_VData, out pt); _power = new Tuple<T[][], VnaPortDescription[]>(pw, pt); } return _power; } }

        private ZParamData<T> _zdata;
        /// <summary>
        /// Z-parameters are built from the cached S-parameter data, not from the raw parameter
        /// list.
        /// </summary>
        internal ZParamData<T> _ZData { get { if (_zdata == null) { _zdata = new ZParamData<T>(_SData); } return _zdata; } }
        private YParamData<T> _ydata;
        /// <summary>
        /// Y-parameters are also built from the cached S-parameter data.
        /// </summary>
        internal YParamData<T> _YData { get { if (_ydata == null) { _ydata = new YParamData<T>(_SData); } return _ydata; } }
        #endregion

        // Constructors (ISerialisation and Init())
        #region Constructors
        // Deserialisation constructor (FrameWork requirement)
        private VnaData(SerializationInfo info, StreamingContext context) : this()
        {
            // Reads back the byte array that GetObjectData stored under the key "data"; the key
            // must match on both sides.
            var reader = new BinaryReader(
                new MemoryStream((byte[])
                    info.GetValue("data", typeof(byte[]))
                    )
                );
            // Reuses the binary reader, so serialized objects follow the same format and version
            // checks as binary files.
            BinarySetDataFrom(reader);
        }
        #endregion

        // ISerialisation
        #region ISerialisation member
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The whole object goes into one in-memory binary blob rather than into separate
            // serialization entries.
            var memoryStream = new MemoryStream();
            var writer = new BinaryWriter(memoryStream);
            BinaryWriteDataTo(writer);
            // ToArray copies the full stream contents regardless of the current stream position.
            info.AddValue("data", memoryStream.ToArray());
        }

        #endregion ISerialisation member

        // Binary access methods
        #region Binary access members
        // DataVersion numbers see FileIO.Binary
        public void BinaryWriteDataTo(BinaryWriter writer, bool removeSmallUncInfluences = false)
        {
            // Write file ID as '%VDATA'
            string s = "%VDATA";
            // BinaryWriter.Write(string) writes a length prefix before the text, which ReadString
            // in BinarySetDataFrom expects.
            writer.Write(s);

            // Version depends on the number type
            int version = typeof(T) == typeof(UncNumber) ? FileIO.Binary.BinaryVersion : 1;

            // Mixed mode ports need their own version
            if (!VnaPortDescription.AreAllPortsSingleEnded(Ports))
                version = FileIO.Binary.MixedModeBinaryVersion;

            // The version decides the body layout below: 1 writes interleaved values, 2 or 3 write
            // descriptors and then a flat vector, and any other value throws after the header is
            // already written.
            writer.Write(version);

            // Write Frequencies
            int nfreq = Frequency.Length;
            // The three counts come before any array, so the reader can size its arrays before
            // reading them.
            writer.Write(nfreq);

            // Write Ports
            int nport = Ports.Length;
            writer.Write(nport);

            // Write Parameters
            int npar = ParameterData.Length;
            writer.Write(npar);

            // Write Frequencies
            for (int i = 0; i < nfreq; i++)
                writer.Write(Frequency[i]);

            // Write Ports
            for (int i = 0; i < nport; i++)
                Ports[i].BinaryWriteDataTo(writer, version);

            // Write binary for normal data => BinaryVersion = 1
            if (version == 1)
            {
                // Write Zr of ports
                for (int i = 0; i < nport; i++)
                    UncHelper.RemoveSmallUncInfluences(PortZr[i]).BinaryWriteDataTo(writer);

                // Write Data
                for (int i = 0; i < npar; i++)
                {
                    // Write data type (receiver)
                    writer.Write((int)ParameterData[i].Parameter.NumRcv);

                    // Write port
                    ParameterData[i].Parameter.NumPort.BinaryWriteDataTo(writer, version);

                    // Write data type (receiver)
                    writer.Write((int)ParameterData[i].Parameter.DenRcv);

                    // Write port
                    ParameterData[i].Parameter.DenPort.BinaryWriteDataTo(writer, version);
                    // Each parameter descriptor is written as numerator receiver and port,
                    // denominator receiver and port, then source port; the reader must keep this
                    // exact order.
                    ParameterData[i].Parameter.SrcPort.BinaryWriteDataTo(writer, version);

                    // The frequency values follow directly after their own descriptor. In this
                    // branch small uncertainty influences are removed whatever
                    // removeSmallUncInfluences is set to.
                    for (int j = 0; j < nfreq; j++)
                        UncHelper.RemoveSmallUncInfluences(ParameterData[i].Data[j]).BinaryWriteDataTo(writer);
                }
            }
            else if (version == 2 || version == 3)
            {
                // Write data type (receiver)
                for (int i = 0; i < npar; i++)
                {
                    // Only descriptors are written in this loop; the values for all parameters
                    // follow later in one flat vector.
                    writer.Write((int)ParameterData[i].Parameter.NumRcv);

                    // Write port
                    ParameterData[i].Parameter.NumPort.BinaryWriteDataTo(writer, version);

                    // Write data type (receiver)
                    writer.Write((int)ParameterData[i].Parameter.DenRcv);

                    // Write port
                    ParameterData[i].Parameter.DenPort.BinaryWriteDataTo(writer, version);
                    // The field order here matches the version 1 branch, so the reader can parse
                    // descriptors the same way for every version.
                    ParameterData[i].Parameter.SrcPort.BinaryWriteDataTo(writer, version);
                }

                //FlatVector saved
                T[] d = new T[FlatVectorSize];
                // Example: 2 ports, 3 frequencies and 4 parameters give 2·2 + 2·3·4 = 28 entries,
                // the port impedances first and then the parameter values.
                int pos = 0;
                // pos starts at 0 and ends at FlatVectorSize when the whole vector has been
                // filled.
                FlatVectorWriteDataTo(d, ref pos);
                // The removeSmallUncInfluences flag only takes effect through this call.
                UncHelper.FlatVectorToBinaryWriter<T>(d, writer, removeSmallUncInfluences);

            }
            else
                throw new Exception("Unknown VNA data version: " + version.ToString());
        }


        /// <summary>
        /// Replaces Frequency, Ports, PortZr and ParameterData with the stream contents; the lazy
        /// caches are not touched.
        /// </summary>
        public void BinarySetDataFrom(BinaryReader reader)
        {

            // Read file ID
            string s = reader.ReadString();

            // Read version
            int version = reader.ReadInt32();

            // Both the ID and the version range 1 to 3 are checked before any count is trusted.
            if (s != "%VDATA" || !(1 <= version && version <= 3))
                throw new Exception("Unknown VNA data format");

            // Read Frequencies
            int nfreq = reader.ReadInt32();

            // Read number of ports
            int nport = reader.ReadInt32();

            // Read Parameters
            int npar = reader.ReadInt32();

            // Each count must fit into the remaining data
            CheckCount(reader, nfreq, sizeof(double));
            // Minimum sizes per item: 8 bytes per frequency, at least 1 byte per port and two ints
            // (8 bytes) per parameter. For example, 1000 frequencies need at least 8000 bytes left
            // in the stream.
            CheckCount(reader, nport, 1);
            // These checks only catch counts that clearly exceed the stream; a count that passes
            // can still run out of data later in the read.
            CheckCount(reader, npar, 2 * sizeof(int));

            // Read data
            Frequency = new double[nfreq];
            // Read Frequencies
            for (int i = 0; i < nfreq; i++)
                Frequency[i] = reader.ReadDouble();

            // Read Ports
            Ports = new VnaPortDescription[nport];
            // Ports are read with the version from the header, so mixed-mode versions can use
            // their own port layout.
            for (int i = 0; i < nport; i++)
            {
                // A new description is created first because BinarySetDataFrom fills an existing
                // instance.
                Ports[i] = new VnaPortDescription();
                // The same version value is passed here as the writer used for this port.
                Ports[i].BinarySetDataFrom(reader, version);
            }

            // Read binary for normal data => FileIO.Binary = 1
            if (version == 1)
            {
                // Read Zr of ports
                PortZr = new Complex<T>[nport];
                // In version 1 the impedances follow the ports directly, one per port, in port
                // order.
                for (int i = 0; i < nport; i++)
                {
                    // Each impedance object is created before it is filled, since the read fills
                    // an existing Complex.
                    PortZr[i] = new Complex<T>();
                    // Reads the complex impedance in the same form that Complex.BinaryWriteDataTo
                    // wrote it.
                    PortZr[i].BinarySetDataFrom(reader);
                }

                // Read Data
                ParameterData = new VnaParameterData<T>[npar];
                // Each record holds its descriptor followed directly by nfreq complex values.
                for (int i = 0; i < npar; i++)
                {
                    // Read data type (receiver)
                    VnaReceiverType rccv = (VnaReceiverType)reader.ReadInt32();

                    // Read port
                    VnaPortDescription port1 = new VnaPortDescription();
                    // Numerator port of the parameter, read with the header version.
                    port1.BinarySetDataFrom(reader, version);

                    // Denominator receiver, stored as an int and cast back to the enum.
                    VnaReceiverType rccv2 = (VnaReceiverType)reader.ReadInt32();

                    // Read port
                    VnaPortDescription port2 = new VnaPortDescription();
                    // Denominator port of the parameter, read with the header version.
                    port2.BinarySetDataFrom(reader, version);

                    // Source port; this is the last descriptor field before the values.
                    VnaPortDescription srcport = new VnaPortDescription();
                    // Read with the same version as the other two port fields of this descriptor.
                    srcport.BinarySetDataFrom(reader, version);

                    // Put together from the five fields in the order they were written.
                    VnaParameter p = new VnaParameter() { NumRcv = rccv, NumPort = port1, DenRcv = rccv2, DenPort = port2, SrcPort = srcport };

                    // One complex value per frequency, so Data[j] belongs to Frequency[j].
                    Complex<T>[] values = new Complex<T>[nfreq];
                    for (int j = 0; j < nfreq; j++)
                    {
                        // Each value is created before it is filled, as with the port impedances.
                        values[j] = new Complex<T>();
                        // Reads one complex value in the form written by
                        // Complex.BinaryWriteDataTo.
                        values[j].BinarySetDataFrom(reader);
                    }

                    // Descriptor and values are joined into one record.
                    VnaParameterData<T> pd = new VnaParameterData<T>(p, values);
                    // Records keep their file order, which FindParameterIndex depends on.
                    ParameterData[i] = pd;
                }
            }

            else if (version == 2 || version == 3)
            {
                // Records are created here only so that their count and descriptors exist; their
                // values come from the flat vector.
                ParameterData = new VnaParameterData<T>[npar];
                // Same descriptor layout as in version 1, but with no values between records.
                for (int i = 0; i < npar; i++)
                {
                    // Read data type (receiver)
                    VnaReceiverType rccv = (VnaReceiverType)reader.ReadInt32();

                    // Read port
                    VnaPortDescription port1 = new VnaPortDescription();
                    // Numerator port, read with the header version.
                    port1.BinarySetDataFrom(reader, version);


                    // Denominator receiver, cast back to the enum.
                    VnaReceiverType rccv2 = (VnaReceiverType)reader.ReadInt32();

                    // Read port
                    VnaPortDescription port2 = new VnaPortDescription();
                    // Denominator port, read with the header version.
                    port2.BinarySetDataFrom(reader, version);

                    // Source port, the last field of the descriptor.
                    VnaPortDescription srcport = new VnaPortDescription();
                    // Read with the same version as the other port fields.
                    srcport.BinarySetDataFrom(reader, version);

                    // Put together in the same field order as in version 1.
                    VnaParameter p = new VnaParameter() { NumRcv = rccv, NumPort = port1, DenRcv = rccv2, DenPort = port2, SrcPort = srcport };

                    // Data stays null until FlatVectorSetDataFrom assigns it below.
                    VnaParameterData<T> pd = new VnaParameterData<T>(p, null);
                    // Records keep their file order.
                    ParameterData[i] = pd;
                }

                //FlatVector loaded
                T[] d = UncHelper.FlatVectorFromBinaryReader<T>(reader);
                // The flat vector is read from its start.
                int pos = 0;
                // Must run after Frequency, Ports and ParameterData are set, because it takes its
                // loop sizes from their lengths. It also creates PortZr, which version 2 and 3
                // streams do not carry separately.
                FlatVectorSetDataFrom(d, ref pos);

            }
            else
                throw new Exception("Unknown VNA data version: " + version.ToString());
        }

        /// <summary>
        /// Guards against negative counts and, where the stream length is known, against counts
        /// larger than the remaining bytes allow.
        /// </summary>
        private static void CheckCount(BinaryReader reader, int count, int minBytesPerItem)
        {
            // A negative count would fail when the array is allocated, so it is rejected here as a
            // format error.
            if (count < 0)
                throw new Exception("Unknown VNA data format");
            // The check uses the reader's underlying stream and its position after the counts have
            // been read.
            Stream stream = reader.BaseStream;
            // The long cast keeps count × size from overflowing int; for example 300,000,000 × 8
            // exceeds int.MaxValue. Streams that cannot seek skip this check.
            if (stream.CanSeek && (long)count * minBytesPerItem > stream.Length - stream.Position)
                throw new Exception("Unknown VNA data format");
        }
        #endregion Binary access members

        #region Constructors/Destructors
        /// <summary>Default constructor.</summary>
        public VnaData()
        {

        }

        /// <summary>Constructor with size parameter.</summary>
        /// <param name="nfreq">Amount of frequency points.</param>
        /// <param name="nports">Amount of ports.</param>
        /// <param name="nparams">Amount of measurement parameters.</param>
        public VnaData(int nfreq, int nports, int nparams)
        {
            // Sizes all arrays; see Init for what it leaves unset.
            Init(nfreq, nports, nparams);
        }
        #endregion

        #region Operation members

        /// <summary>Frequency list.</summary>
        [System.Xml.Serialization.XmlArray("FrequencyList")]
        [System.Xml.Serialization.XmlArrayItem("Frequency")]
        public double[] Frequency { get; set; }

        /// <summary>Port list.</summary>
        [System.Xml.Serialization.XmlArray("PortList")]
        [System.Xml.Serialization.XmlArrayItem("Port")]
        public VnaPortDescription[] Ports { get; set; }

        /// <summary>Portreferenzimpedanzen.</summary>
        [System.Xml.Serialization.XmlArray("PortZrList")]
        [System.Xml.Serialization.XmlArrayItem("PortZr")]
        public Complex<T>[] PortZr { get; set; }

        /// <summary>Get data of VNA parameters.</summary>
        [System.Xml.Serialization.XmlArray("ParameterDataList")]
        [System.Xml.Serialization.XmlArrayItem("ParameterData")]
        public VnaParameterData<T>[] ParameterData { get; set; }

        /// <summary>List of VNA parameter names.</summary>
        public string[] ParameterNames
        {
            // Builds a new array on each read, so changes to the returned array do not affect the
            // data.
            get
            {
                // Throws if ParameterData is null, for example after the default constructor.
                int numpar = ParameterData.Length;
                string[] s = new string[numpar];

                // Names come out in ParameterData order, so index i matches parameter i.
                for (int i = 0; i < numpar; i++)
                    s[i] = ParameterData[i].Parameter.Name;

                return s;
            }
        }

        /// <summary>2D-table of VNA parameters.</summary>
        public double[,] DataTable
        {
            // Rows are frequencies; each parameter takes two columns. Example: 2 parameters give
            // columns Re P0, Im P0, Re P1, Im P1.
            get
            {
                int nf = Frequency.Length;
                int np = ParameterData.Length;
                // Every parameter must hold at least Frequency.Length values, or the loop below
                // throws.
                double[,] tab = new double[nf, 2 * np];

                for (int i = 0; i < np; i++)
                {
                    for (int f = 0; f < nf; f++)
                    {
                        // Only the Value of each part goes into the table.
                        tab[f, 2 * i] = ParameterData[i].Data[f].real.Value;
                        tab[f, 2 * i + 1] = ParameterData[i].Data[f].imag.Value;
                    }
                }

                return tab;

            }
        }

        /// <summary>2D-table of VNA parameters for file saving and import into Excel (shows frequency).</summary>
        public double[,] DataTable2
        {
            // Like DataTable but shifted by two columns: column 0 holds the frequency and column 1
            // is always 0.0.
            get
            {
                int nf = Frequency.Length;
                int np = ParameterData.Length;
                // Example: 3 parameters give 2·3 + 2 = 8 columns.
                double[,] tab = new double[nf, 2 * np + 2];

                for (int i = 0; i < nf; i++)
                {
                    tab[i, 0] = Frequency[i];
                    // Fills the place of an imaginary part, so the frequency takes up one
                    // real/imaginary column pair like a parameter.
                    tab[i, 1] = 0.0;
                }
                for (int i = 0; i < np; i++)
                {
                    for (int f = 0; f < nf; f++)
                    {
                        // The +2 offset skips the frequency pair; parameter i uses columns 2i+2
                        // and 2i+3.
                        tab[f, 2 * i + 2] = ParameterData[i].Data[f].real.Value;
                        tab[f, 2 * i + 3] = ParameterData[i].Data[f].imag.Value;
                    }
                }

                return tab;
            }
        }

        /// <summary>True if the reflection S-parameters of all ports are available.</summary>
        public bool IsSParamData
        {
            // True at once if a power sensor calibration factor is present. Otherwise the power
            // sensor measurements are split off and every port of the remaining data must have its
            // reflection S-parameter Sii; with no ports the result is true.
            get
            {
                if (VnaDataTools.ContainsPowerSensorCalibrationFactor<T>(this))
                    return true;

                T[] powSensValues;
                // Works on a fresh split instead of the _VData cache, so the result follows the
                // current data.
                VnaData<T> vnaData = VnaDataTools.SplitVnaDataAndPowerSensorMeasurements<T>(this, out powSensValues);

                bool sPar = true;
                int n = vnaData.Ports.Length;

                for (int i = 0; i < n; i++)// Porttyp
                {
                    // Looks up Sii by building the parameter from the same port for both sides.
                    int idx = vnaData.FindParameterIndex(VnaParameter.SParameter(vnaData.Ports[i], vnaData.Ports[i]));
                    {
                        // One missing reflection makes the result false; the loop still checks the
                        // remaining ports.
                        sPar &= (idx >= 0);
                    }
                }
                return sPar;
            }

        }

        /// <summary>True if the data holds only S-parameters.</summary>
        public bool IsOnlySParamData
        {
            // An empty ParameterData gives true, since nothing breaks the rule.
            get
            {
                bool sPar = true;
                foreach (VnaParameterData<T> pd in ParameterData)
                    sPar &= pd.Parameter.IsSParameter;


                return sPar;
            }

        }

        /// <summary>True if the data holds only switch terms.</summary>
        public bool IsOnlySwitchTerms
        {
            // Like IsOnlySParamData, an empty parameter list gives true.
            get
            {
                bool allSwitchTerms = true;
                foreach (VnaParameterData<T> pd in ParameterData)
                    allSwitchTerms &= pd.Parameter.IsSwitchTerm;

                return allSwitchTerms;
            }
        }

        /// <summary>is there a matrix of S parameters and switch terms?</summary>
        public bool IsSParamDataAndSwitchTerms
        {
            // Every entry of the parameter matrix built for the current ports must be present; the
            // first missing one returns false at once.
            get
            {
                bool b = true;
                VnaParameter[,] p = VnaParameter.SParameterMatrixAndSwitchTerms(Ports);
                int upbound1 = p.GetUpperBound(0);
                int upbound2 = p.GetUpperBound(1);
                for (int i = p.GetLowerBound(0); i <= upbound1; i++)
                    for (int j = p.GetLowerBound(1); j <= upbound2; j++)
                    {
                        VnaParameter par = p[i, j];
                        b = b && (FindParameterIndex(par) >= 0);
                        if (b == false) return b;
                    }
                return b;
            }
        }

        /// <summary>is there a matrix of S parameters and a reference receiver?</summary>
        public bool IsSParamDataAndReferenceReceiver
        {
            // Same scheme as IsSParamDataAndSwitchTerms, with the matrix holding S-parameters and
            // reference receiver parameters.
            get
            {
                bool b = true;
                VnaParameter[,] p = VnaParameter.SParameterMatrixAndReferenceReceiver(Ports);
                int upbound1 = p.GetUpperBound(0);
                int upbound2 = p.GetUpperBound(1);
                for (int i = p.GetLowerBound(0); i <= upbound1; i++)
                    for (int j = p.GetLowerBound(1); j <= upbound2; j++)
                    {
                        VnaParameter par = p[i, j];
                        b = b && (FindParameterIndex(par) >= 0);
                        if (b == false) return b;
                    }
                return b;
            }
        }

        /// <summary>is there a matrix of S parameters, switch terms and reference receivers?</summary>
        public bool IsSParamDataReferenceReceiverAndSwitchTerms
        {
            // Same scheme, with the matrix covering S-parameters, reference receivers and switch
            // terms.
            get
            {
                bool b = true;
                VnaParameter[,] p = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(Ports);
                int upbound1 = p.GetUpperBound(0);
                int upbound2 = p.GetUpperBound(1);
                for (int i = p.GetLowerBound(0); i <= upbound1; i++)
                    for (int j = p.GetLowerBound(1); j <= upbound2; j++)
                    {
                        VnaParameter par = p[i, j];
                        b = b && (FindParameterIndex(par) >= 0);
                        if (b == false) return b;
                    }
                return b;
            }
        }

        /// <summary>
        /// returns true if S-parameters, reference receiver and power sensor values are available.
        /// </summary>
        public bool IsSParamDataReferenceReceiverAndPowerSensor
        {
            // Only port 0 is checked, for S11 and its reference receiver; Ports must not be empty
            // or the index throws.
            get
            {
                return (VnaDataTools.ContainsPowerSensorMeasurements<T>(this)) &&
                    ((FindParameterIndex(VnaParameter.SParameter(Ports[0], Ports[0]))
                    >= 0) &&
                    (FindParameterIndex(VnaParameter.ReferenceReceiver(Ports[0]))
                    >= 0));
            }
        }

        /// <summary>
        /// initialises the data arrays with the given sizes
        /// </summary>
        public void Init(int nfreq, int nports, int nparams)
        {
            // Values stay 0.0 until the caller fills them.
            Frequency = new double[nfreq];

            Ports = new VnaPortDescription[nports];
            // The array is created, but its entries are not assigned here.
            PortZr = new Complex<T>[nports];
            // Ports are numbered from 1 by cast, so index 0 holds port 1.
            for (int i = 0; i < nports; i++)
                Ports[i] = (VnaPortDescription)(i + 1);

            // Each record gets a Data array of nfreq entries, which are not filled here; its
            // descriptor is left as the default constructor sets it.
            ParameterData = new VnaParameterData<T>[nparams];
            for (int j = 0; j < nparams; j++)
            {
                ParameterData[j] = new VnaParameterData<T>();
                ParameterData[j].Data = new Complex<T>[nfreq];
            }
        }

        /// <summary>returns the index of a port in the port list</summary>
        /// <param name="p">port to search for.</param>
        /// <returns>Index of the port, or -1 if it is not found.</returns>
        public int FindPortIndex(VnaPortDescription p)
        {
            // Matches with the == operator of VnaPortDescription and returns the first match.
            return Array.FindIndex(Ports, port => port == p);
        }

        /// <summary>returns the index of a parameter in ParameterData</summary>
        /// <param name="p">parameter to search for.</param>
        /// <returns>Index of the parameter, or -1 if it is not found.</returns>
        public int FindParameterIndex(VnaParameter p)
        {
            // Uses Equals on the descriptor and returns the first match, so duplicate parameters
            // after it are never found.
            return Array.FindIndex(ParameterData, pd => pd.Parameter.Equals(p));
        }
        #endregion

        #region Attribute formatter in string formatter
        /// <summary>
        /// Formatted reference impedance of the ports of a parameter.
        /// </summary>
        /// <param name="p">VNA parameter.</param>
        /// <returns>Reference impedance text, or null if no port applies.</returns>
        public string GetParameterZrInfo(VnaParameter p)
        {
            // A receiver value of zero means that side contributes no port; a port missing from
            // the list also gives -1.
            int idxn = p.NumRcv != 0 ? FindPortIndex(p.NumPort) : -1;
            int idxd = p.DenRcv != 0 ? FindPortIndex(p.DenPort) : -1;
            if (idxn < 0 && idxd < 0)
                return null;

            // If only one side has a port, only that port's impedance is shown.
            if (idxn < 0) return ZrInfo(idxd);
            if (idxd < 0) return ZrInfo(idxn);

            // A second impedance is shown only when the two ports differ and their impedance
            // values differ in real or imaginary part; otherwise one is enough. Example: 50 Ω on
            // both ports gives "50 Ω", while 50 Ω and 75 Ω give "50 Ω, 75 Ω".
            if (idxn == idxd) return ZrInfo(idxn);
            else
                if ((PortZr[idxn].real.Value == PortZr[idxd].real.Value) &
                    (PortZr[idxn].imag.Value == PortZr[idxd].imag.Value))
                return ZrInfo(idxn);
            else
                return ZrInfo(idxn) + ",\u00A0" + ZrInfo(idxd);

        }

        /// <summary>
        /// Formats one impedance with U+205F spaces: 50+0i gives "50 Ω", 50−10i gives "(50 - 10i)
        /// Ω", and 50+10i gives "(50 + 10i) Ω".
        /// </summary>
        private string ZrInfo(int portIndex)
        {
            Complex<T> z = PortZr[portIndex];
            if (z.imag.Value == 0.0)
                return double2str(z.real.Value) + ("\u205FΩ");
            else
                if (z.imag.Value < 0.0)
                return ("(" + double2str(z.real.Value) + "\u205F-\u205F" + double2str(-z.imag.Value) + "i" +
                    ")\u205FΩ");
            else
                return ("(" + double2str(z.real.Value) + "\u205F+\u205F" + double2str(z.imag.Value) + "i" + ")\u205FΩ");
        }

        /// <summary>
        /// Uses the "g" format of AdvFormatter for every number in the impedance text.
        /// </summary>
        static string double2str(double d)
        {
            return Sellania.GuiControls.AdvFormatter.Double2String(d, "g");
        }
        #endregion

        #region IFlatVector members

        ///<summary>Size of the flat vector.</summary>
        public int FlatVectorSize
        {
            // Two entries per port impedance plus two per value. Example: 4 ports, 201 frequencies
            // and 16 parameters give 8 + 6432 = 6440.
            get { return 2 * Ports.Length + 2 * Frequency.Length * ParameterData.Length; }
        }

        ///<summary>Writes port impedances and parameter data into the flat vector.</summary>
        public void FlatVectorWriteDataTo(T[] vector, ref int pos)
        {
            // The vector must have room from pos on for FlatVectorSize entries; pos ends just past
            // the last entry written.
            int nfreq = Frequency.Length;
            int nport = Ports.Length;
            int npar = ParameterData.Length;

            // Layout: all port impedances as real/imaginary pairs, then each parameter's values in
            // frequency order. FlatVectorSetDataFrom reads in the same order.
            for (int i = 0; i < nport; i++)
            {
                vector[pos++] = PortZr[i].real;
                vector[pos++] = PortZr[i].imag;
            }
            for (int i = 0; i < npar; i++)
            {
                for (int j = 0; j < nfreq; j++)
                {
                    // The real and imaginary parts are stored as T, so their uncertainty
                    // information stays in the vector.
                    vector[pos++] = ParameterData[i].Data[j].real;
                    vector[pos++] = ParameterData[i].Data[j].imag;
                }
            }
        }

        /// <summary>Reads port impedances and parameter data from the flat vector.</summary>
        public void FlatVectorSetDataFrom(T[] vector, ref int pos)
        {
            // Sizes come from the current Frequency, Ports and ParameterData, so these must match
            // the vector's layout before the call.
            int nfreq = Frequency.Length;
            int nport = Ports.Length;
            int npar = ParameterData.Length;

            // Replaces the PortZr array instead of filling the existing one.
            PortZr = new Complex<T>[nport];
            for (int i = 0; i < nport; i++)
                PortZr[i] = new Complex<T>(vector[pos++], vector[pos++]);
            for (int i = 0; i < npar; i++)
            {
                // Each record gets a new Data array, so descriptors are kept and the values are
                // replaced.
                ParameterData[i].Data = new Complex<T>[nfreq];
                for (int j = 0; j < nfreq; j++)
                    ParameterData[i].Data[j] = new Complex<T>(vector[pos++], vector[pos++]);
            }
        }
        #endregion IFlatVector members


        #region IVnaDataDebug Members

        /// <summary>
        /// Returns debug visualizer as windows forms control.
        /// </summary>
        /// <returns>Debugger visualizer for VNA data objects.</returns>
        public System.Windows.Forms.Control DebugControl()
        {
            // Passes this object to DebugVnaData, which builds the control.
            return DebugVnaData.DebugControl<T>(this);
        }

        #endregion
    }
}
