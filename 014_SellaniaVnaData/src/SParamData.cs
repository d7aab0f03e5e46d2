namespace Sellania.Vna.Data
{
    using Sellania.UncLib.Core;
    using Sellania.UncLib.Core.Interface;
    using Sellania.UncLib.Core.Ndims;
    using Sellania.Vna.Data.Debug;
    using Sellania.Vna.Data.FileIO;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    [System.Serializable]
    [XmlType("SParamData")]
    [DebuggerVisualizer(typeof(VisualizerSParamData))]
    public class SParamData<T> : ISerializable, IBinary, ISParamData<T>, ISParamDataNArray<T>, IFlatVector<T>, ISParamDataDebug
        where T : IRealNumber<T>, new()
    {
        #region ISerializable
        /// <summary>Create an new SParamData from serialized data.</summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        SParamData(
          SerializationInfo info,
          StreamingContext context) : this()
        {
            BinaryReader reader = new BinaryReader(new MemoryStream((byte[])info.GetValue("data", typeof(byte[]))));
            this.BinarySetDataFrom(reader);
        }

        /// <summary>Serialize SParamData object.</summary>
        /// <param name="info">Serialization information.</param>
        /// <param name="context">Streaming context.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter writer = new BinaryWriter(ms);
            this.BinaryWriteDataTo(writer);

            // The whole object is stored as one byte array in the binary format, so binary and
            // serialized forms share the same versioning.
            info.AddValue("data", ms.ToArray());
        }
        #endregion

        #region IBinary
        /// <summary>Write SParamData to BinaryWriter as binary file.</summary>
        /// <param name="writer">BinaryWriter.</param>
        public void BinaryWriteDataTo(BinaryWriter writer, bool removeSmallUncInfluences = false)
        {
            // The same marker must stay in step with the check in BinarySetDataFrom, or files will
            // be rejected as an unknown format.
            string filetype = "%SDATA";
            writer.Write(filetype);

            // Only UncNumber data uses the current Binary.BinaryVersion. Every other number type
            // is written with the version-1 layout, unless the check below switches to the
            // mixed-mode version.
            var version = typeof(T) == typeof(Sellania.UncLib.LinProp.UncNumber) ? Sellania.Vna.Data.FileIO.Binary.BinaryVersion : 1;
            // If one of the ports is not single ended (eg. differential port), we switch to the MixedMode version of the file format.
            if (!VnaPortDescription.AreAllPortsSingleEnded(this.Ports))
            {
                version = Binary.MixedModeBinaryVersion;
            }

            writer.Write(version);

            int nfreq = NFreq;
            writer.Write(nfreq);

            int nports = NPorts;
            writer.Write(nports);

            int i0, i1, i2;
            for (i0 = 0; i0 < nfreq; i0++)
            {
                writer.Write(Frequency[i0]);
            }

            for (i1 = 0; i1 < nports; i1++)
            {
                // The port layout depends on the version, so the version must be written before
                // the ports and passed the same way when reading.
                Ports[i1].BinaryWriteDataTo(writer, version);
            }

            // Version 1 stores each complex value on its own and always drops small uncertainty
            // influences. Versions 2 and 3 store one flat vector, and dropping small influences is
            // optional there.
            if (version == 1)
            { 
                for (i1 = 0; i1 < nports; i1++)
                {
                    UncHelper.RemoveSmallUncInfluences(PortZr[i1]).BinaryWriteDataTo(writer);
                }

                for (i0 = 0; i0 < nfreq; i0++)
                {
                    for (i1 = 0; i1 < nports; i1++)
                    {
                        for (i2 = 0; i2 < nports; i2++)
                        {
                            UncHelper.RemoveSmallUncInfluences(Data[i0][i1][i2]).BinaryWriteDataTo(writer);
                        }
                    }
                }
            }
            else if (version == 2 || version == 3)
            {
                T[] vector = new T[this.FlatVectorSize];
                int pos = 0;
                this.FlatVectorWriteDataTo(vector, ref pos);
                UncHelper.FlatVectorToBinaryWriter<T>(vector, writer, removeSmallUncInfluences);
            }
            else
            {
                throw new System.Exception("Unknown S-parameter data version: " + version);
            }
        }

        /// <summary>Read SParamData from BinaryReader as binary file.</summary>
        /// <param name="reader">BinaryReader.</param>
        public void BinarySetDataFrom(
          BinaryReader reader)
        {
            int nfreq;  // Number of frequency points.
            int nports; // Number of ports.
            int ifreq, iport, port;
            string filetype = reader.ReadString();
            var version = reader.ReadInt32();

            // Only versions 1 to 3 are accepted. A different filetype or version throws and leaves
            // the current data unchanged.
            if (filetype == "%SDATA" && version >= 1 && version <= 3)
            {
                nfreq = reader.ReadInt32(); // Number of frequency points.
                nports = reader.ReadInt32();// Number of ports.
                // Negative counts would fail when the arrays are allocated, so they are rejected
                // here with a clearer message.
                if (nfreq < 0 || nports < 0)
                {
                    throw new System.Exception("Invalid S-parameter data size");
                }
                if (reader.BaseStream.CanSeek)
                {
                    // Every frequency point takes 8 bytes and every port at least one more byte.
                    long remaining = reader.BaseStream.Length - reader.BaseStream.Position;
                    // Each frequency takes 8 bytes and each port at least one byte, so a count
                    // larger than the bytes left is rejected before any allocation. For example,
                    // nfreq = 1000 with 2 ports needs at least 8002 bytes. The check is skipped
                    // for streams that cannot seek.
                    if ((long)nfreq * sizeof(double) + nports > remaining)
                    {
                        throw new System.Exception("Invalid S-parameter data size");
                    }
                }
                // Read frequency points.
                this.Frequency = new double[nfreq];
                for (ifreq = 0; ifreq < nfreq; ifreq++)
                {
                    this.Frequency[ifreq] = reader.ReadDouble();
                }
                // Read port numbers accoding to binary format.
                this._ports = new VnaPortDescription[nports];
                for (iport = 0; iport < nports; iport++)
                {
                    _ports[iport] = new VnaPortDescription();
                    _ports[iport].BinarySetDataFrom(reader, version);
                }

                // Version 1 reads PortZr and Data element by element in the same nesting order
                // that BinaryWriteDataTo writes them.
                if (version == 1)
                {
                    // Read port impedance.
                    this.PortZr = new Complex<T>[nports];
                    for (iport = 0; iport < nports; iport++)
                    {
                        this.PortZr[iport] = new Complex<T>();
                        this.PortZr[iport].BinarySetDataFrom(reader);
                    }

                    // Read S-parameters.
                    this.Data = new Complex<T>[nfreq][][];
                    for (ifreq = 0; ifreq < nfreq; ifreq++)
                    {
                        this.Data[ifreq] = new Complex<T>[nports][];
                        for (iport = 0; iport < nports; iport++)
                        {
                            this.Data[ifreq][iport] = new Complex<T>[nports];
                            for (port = 0; port < nports; port++)
                            {
                                this.Data[ifreq][iport][port] = new Complex<T>();
                                this.Data[ifreq][iport][port].BinarySetDataFrom(reader);
                            }
                        }
                    }
                }
                else if (version == 2 || version == 3)
                {
                    // FlatVectorSetDataFrom takes its port count from _ports, so the ports must be
                    // read before this call.
                    T[] vector = UncHelper.FlatVectorFromBinaryReader<T>(reader);
                    int pos = 0;
                    this.FlatVectorSetDataFrom(vector, ref pos);
                }
                else
                {
                    throw new System.Exception("Unknown S-parameter data version: " + version);
                }
            }
            else
            {
                throw new System.Exception("Unknown S-parameter data format");
            }
        }
        #endregion

        #region SParamData Constructors
        /// <summary>Generate a SParamData.</summary>
        public SParamData()
        {
            Init(0, 0);
        }

        /// <summary> Generate a SParamData.</summary>
        /// <param name="nfreq">Number of frequencies.</param>
        /// <param name="nports">Number of ports.</param>
        public SParamData(int nfreq, int nports)
        {
            Init(nfreq, nports);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="nports">Number of ports.</param>
        /// <param name="Zr">Reference impedance used for all ports.</param>
        public SParamData(
            double[] freq,
            int nports,
            Complex<T> Zr)
        {
            Init(freq, nports, Zr);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="portZr">Port-specific reference impedance. 'nports' is determined by length of 'portZr'.</param>
        public SParamData(
            double[] freq,
            Complex<T>[] portZr)
        {
            Init(freq, portZr);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">The first 'ports' ports from measurement data will be taken to generate a SParamData.</param>
        /// <param name="portZr">Reference impedance used for all ports.</param>
        public SParamData(
            double[] freq,
            int[] ports,
            Complex<T> portZr)
        {
            Init(freq, ports, portZr);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">Selected VNA ports that are also returned by the 'Ports' method.</param>
        /// <param name="portZr">Reference impedance used for all ports.</param>
        public SParamData(
            double[] freq,
            VnaPortDescription[] ports,
            Complex<T> portZr)
        {
            Init(freq, ports, portZr);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">The first 'ports' ports from measurement data will be taken to generate a SParamData.</param>
        /// <param name="portZr">Port-specific reference impedance.</param>
        public SParamData(
            double[] freq,
            int[] ports,
            Complex<T>[] portZr)
        {
            Init(freq, ports, portZr);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">Selected VNA ports that are also returned by the 'Ports' method.</param>
        /// <param name="portZr">Port-specific reference impedance.</param>
        public SParamData(
            double[] freq,
            VnaPortDescription[] ports,
            Complex<T>[] portZr)
        {
            Init(freq, ports, portZr);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="portZr">Port-specific reference impedance. nports is determined by length of portZr.</param>
        /// <param name="defaultValue">Default value for S-Parameters.</param>
        public SParamData(
            double[] freq,
            Complex<T>[] portZr,
            Complex<T> defaultValue)
        {
            Init(freq, portZr, defaultValue);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">The first 'ports' ports from measurement data will be taken to generate a SParamData.</param>
        /// <param name="portZr">Reference impedance used for all ports.</param>
        /// <param name="defaultValue">Default value for S-Parameters.</param>
        public SParamData(
            double[] freq,
            int[] ports,
            Complex<T> portZr,
            Complex<T> defaultValue)
        {
            Init(freq, ports, portZr, defaultValue);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">First port switched portMap. VNA names are returned by the Ports method.</param>
        /// <param name="portZr">Reference impedance used for all ports.</param>
        /// <param name="defaultValue">Default value for S-Parameters.</param>
        public SParamData(
            double[] freq,
            VnaPortDescription[] ports,
            Complex<T> portZr,
            Complex<T> defaultValue)
        {
            Init(freq, ports, portZr, defaultValue);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">The first 'ports' ports from measurement data will be taken to generate a SParamData.</param>
        /// <param name="portZr">Port-specific reference impedance.</param>
        /// <param name="defaultValue">Default value for S-Parameters.</param>
        public SParamData(
            double[] freq,
            int[] ports,
            Complex<T>[] portZr,
            Complex<T> defaultValue)
        {
            Init(freq, ports, portZr, defaultValue);
        }

        /// <summary>Generate a SParamData.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">First port switched portMap. VNA names are returned by the Ports method.</param>
        /// <param name="portZr">Port-specific reference impedance.</param>
        /// <param name="defaultValue">Default value for S-Parameters.</param>
        public SParamData(
            double[] freq,
            VnaPortDescription[] ports,
            Complex<T>[] portZr,
            Complex<T> defaultValue)
        {
            Init(freq, ports, portZr, defaultValue);
        }
        #endregion
        #region Parameters
        /// <summary>List of frequencies.</summary>
        [XmlArray("FrequencyList")]
        [XmlArrayItem("Frequency")]
        public double[] Frequency { get; set; }

        private VnaPortDescription[] _ports = null;

        /// <summary>List of VNA ports.</summary>
        [XmlArray("PortList")]
        [XmlArrayItem("Port")]

        public VnaPortDescription[] Ports
        {
            get
            {
                // Patch for old saved SParamData's that do not contain ports.
                // If the port count does not fit to number of ports in PortZr, we fill it with default port numbers.
                if (this.PortZr != null)
                {
                    if (_ports == null)
                    {
                        _ports = new VnaPortDescription[NPorts];

                        for (int i = 0; i < NPorts; i++)
                        {
                            _ports[i] = (VnaPortDescription)(i + 1);
                        }
                    }
                    else if (_ports.Length != NPorts)
                    {
                        _ports = new VnaPortDescription[NPorts];

                        for (int i = 0; i < NPorts; i++)
                        {
                            _ports[i] = (VnaPortDescription)(i + 1);
                        }
                    }
                }
                
                return _ports;
            }

            set
            {
                _ports = value;
            }
        }
        /// <summary>Port impedance.</summary>
        [XmlArray("PortZrList")]
        [XmlArrayItem("PortZr")]
        public Complex<T>[] PortZr { get; set; }

        /// <summary>S-parameter measurement data.</summary>
        [System.Xml.Serialization.XmlArray(ElementName = "Data", IsNullable = false, Namespace = null)]
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Frequency", NestingLevel = 0)]
        [System.Xml.Serialization.XmlArrayItem(ElementName = "ReceiverPort", NestingLevel = 1)]
        [System.Xml.Serialization.XmlArrayItem(ElementName = "SourcePort", NestingLevel = 2)]
        public Complex<T>[][][] Data { get; set; }

        /// <summary>Check 1-port measurement.</summary>
        public bool Is1Port
        {
            get
            {
                return
                  (NPorts == 1);
            }
        }
        /// <summary>Check 2-port measurement.</summary>
        public bool Is2Port
        {
            get
            {
                return
                  (NPorts == 2);
            }
        }
        /// <summary>Number of frequencies.</summary>
        public int NFreq
        {
            get
            {
                // Throws if Frequency is null. XML data without a FrequencyList leaves it unset.
                return Frequency.Length;
            }
        }
        /// <summary>Number of ports.</summary>
        public int NPorts
        {
            get
            {
                // The port count is defined by the length of PortZr, not by Ports.
                return PortZr.Length;
            }
        }
        #endregion
        #region Indexer
        /// <summary>Access all source ports of the specified freqnency of the measurement data.</summary>
        /// <param name="i0">Index for frequency.</param>
        public Complex<T>[][] this[int i0]
        {
            get
            {
                return Data[i0];
            }

            set
            {
                Data[i0] = value;
            }
        }

        /// <summary>Access measurement data of an combination of receiver- and source-port for all frequency points.</summary>
        /// <param name="i1">Index for source port.</param>
        /// <param name="i2">Index for receiver port.</param>
        public Complex<T>[] this[int i1, int i2]
        {
            get
            {
                Complex<T>[] p = new Complex<T>[NFreq];

                for (int i = 0; i < NFreq; i++)
                    p[i] = Data[i][i1][i2];

                return p;
            }

            set
            {
                for (int i = 0; i < NFreq; i++)
                    Data[i][i1][i2] = value[i];
            }
        }

        /// <summary>Access measurement data of a combination of frequency-, receiver- and source-port. </summary>
        /// <param name="i0">Index for frequency.</param>
        /// <param name="i1">Index for source port.</param>
        /// <param name="i2">Index for receiver port.</param>
        public Complex<T> this[int i0, int i1, int i2]
        {
            get
            {
                return Data[i0][i1][i2];
            }

            set
            {
                Data[i0][i1][i2] = value;
            }
        }
        #endregion

        #region Init Methods
        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="nfreq">Number of frequencies.</param>
        /// <param name="nports">Number of ports.</param>
        public void Init(int nfreq, int nports)
        {
            // Data cells start as default(Complex<T>) and PortZr entries stay unset. The other
            // Init overloads fill them in afterwards.
            Frequency = new double[nfreq];

            _ports = new VnaPortDescription[nports];

            for (int i = 0; i < nports; i++)
            {
                // Ports are numbered from 1 by casting the index plus one.
                _ports[i] = (VnaPortDescription)(i + 1);
            }

            PortZr = new Complex<T>[nports];

            Data = new Complex<T>[nfreq][][];

            for (int i0 = 0; i0 < nfreq; i0++)
            {
                Data[i0] = new Complex<T>[nports][];

                for (int i1 = 0; i1 < nports; i1++)
                    Data[i0][i1] = new Complex<T>[nports];
            }
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="nports">Number of ports.</param>
        /// <param name="Zr">Reference impedance used for all ports.</param>
        public void Init(double[] freq, int nports, Complex<T> Zr)
        {
            int nfreq = freq.Length;

            Init(nfreq, nports);

            // Frequency takes the caller's array itself, so later changes to freq show up here.
            Frequency = freq;

            for (int i1 = 0; i1 < NPorts; i1++)
            {
                // Every port gets the same Zr instance.
                PortZr[i1] = Zr;
            }
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="portZr">Port-specific reference impedance, also defines number of ports.</param>
        public void Init(double[] freq, Complex<T>[] portZr)
        {
            int nfreq = freq.Length;
            int nports = portZr.Length;

            Init(nfreq, nports);

            Frequency = freq;
            // PortZr takes the caller's array, and NPorts follows its length.
            PortZr = portZr;
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">List of ports.</param>
        /// <param name="portZr">Reference impedance for all ports.</param>
        public void Init(double[] freq, int[] ports, Complex<T> portZr)
        {
            Init(freq, VnaPortDescription.Convert(ports), portZr);
        }
        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">List of ports.</param>
        /// <param name="portZr">Reference impedance for all ports.</param>
        public void Init(
            double[] freq,
            VnaPortDescription[] ports,
            Complex<T> portZr)
        {
            Init(freq, ports.Length, portZr);
            // Assigned after Init so that the default numbering from Init(int, int) is replaced by
            // the given ports.
            Ports = ports;
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">List of ports.</param>
        /// <param name="portZr">Port-specific reference impedance.</param>
        public void Init(double[] freq, int[] ports, Complex<T>[] portZr)
        {
            Init(freq, VnaPortDescription.Convert(ports), portZr);
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">List of ports.</param>
        /// <param name="portZr">Port-specific reference impedance.</param>
        public void Init(
            double[] freq,
            VnaPortDescription[] ports,
            Complex<T>[] portZr)
        {
            Init(freq, portZr);
            Ports = ports;
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="portZr">Port-specific reference impedance.</param>
        /// <param name="defaultValue">Default value for all S-Parameter entries.</param>
        public void Init(
            double[] freq,
            Complex<T>[] portZr,
            Complex<T> defaultValue)
        {
            Init(freq, portZr);
            // Every cell receives the same defaultValue instance.
            SetDefaultValue(defaultValue);
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">List of ports.</param>
        /// <param name="portZr">Reference impedance for all ports.</param>
        /// <param name="defaultValue">Default value for all S-Parameter entries.</param>
        public void Init(
            double[] freq,
            int[] ports,
            Complex<T> portZr,
            Complex<T> defaultValue)
        {
            Init(freq, VnaPortDescription.Convert(ports), portZr, defaultValue);
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">List of ports.</param>
        /// <param name="portZr">Reference impedance for all ports.</param>
        /// <param name="defaultValue">Default value for all S-Parameter entries.</param>
        public void Init(double[] freq
            , VnaPortDescription[] ports
            , Complex<T> portZr
            , Complex<T> defaultValue)
        {
            Init(freq, ports, portZr);
            SetDefaultValue(defaultValue);
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">List of ports.</param>
        /// <param name="portZr">Port-specific reference impedance.</param>
        /// <param name="defaultValue">Default value for all S-Parameter entries.</param>
        public void Init(
            double[] freq,
            int[] ports,
            Complex<T>[] portZr,
            Complex<T> defaultValue)
        {
            Init(freq, VnaPortDescription.Convert(ports), portZr, defaultValue);
        }

        /// <summary>Initialize SParamData from givin parameters.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">List of ports.</param>
        /// <param name="portZr">Port-specific reference impedance.</param>
        /// <param name="defaultValue">Default value for all S-Parameter entries.</param>
        public void Init(
            double[] freq,
            VnaPortDescription[] ports,
            Complex<T>[] portZr,
            Complex<T> defaultValue)
        {
            Init(freq, ports, portZr);
            SetDefaultValue(defaultValue);
        }

        void SetDefaultValue(Complex<T> defaultValue)
        {
            for (int i0 = 0; i0 < NFreq; i0++)
                for (int i1 = 0; i1 < NPorts; i1++)
                    for (int i2 = 0; i2 < NPorts; i2++)
                        Data[i0][i1][i2] = defaultValue;
        }
        #endregion

        public int FindPortIndex(VnaPortDescription port)
        {
            // Returns -1 when the port is not present.
            return System.Array.FindIndex(Ports, p => p == port);
        }

        public SParamData<T> SingleFrequency(int i0)
        {
            // Shares Ports, PortZr and the frequency's row arrays with this object, so it is not an
            // independent copy.
            SParamData<T> s = new SParamData<T>(new double[] { Frequency[i0] }, Ports, PortZr);
            s[0] = this[i0];
            return s;
        }

        public SParamData<T2> ConvertTo<T2>()
            where T2 : IRealNumber<T2>, new()
        {
            var nFreq = NFreq;
            var nPorts = NPorts;
            // Frequency and Ports are passed on as they are. Only the complex values are converted
            // to T2.
            var result = new SParamData<T2>(Frequency, Ports, Convert.Complex<T, T2>(PortZr));

            for (int i0 = 0; i0 < nFreq; i0++)
                for (int i1 = 0; i1 < nPorts; i1++)
                    for (int i2 = 0; i2 < nPorts; i2++)
                        result[i0, i1, i2] = Convert.Complex<T, T2>(this[i0, i1, i2]);

            return result;
        }

        /// <summary>Convert structure array to ComplexNArray for easier computation with UncLib</summary>
        /// <returns></returns>
        public ComplexNArray<T> GetNArrayData()
        {
            ComplexNArray<T> res = new ComplexNArray<T>();
            res.Init3dData(this.Data);
            return res;
        }

        /// <summary>
        /// Convert ComplexNArray for easier computation with UncLib to structure 
        /// array inside of class after computation
        /// </summary>
        /// <param name="nArrayData"></param>
        public void SetNArrayData(ComplexNArray<T> nArrayData)
        {
            int sz1 = nArrayData.size[0];
            int sz2 = nArrayData.size[1];
            int sz3 = nArrayData.size[2];

            Complex<T>[][][] retval = new Complex<T>[sz1][][];
            for (int i = 0; i < sz1; i++)
            {
                retval[i] = new Complex<T>[sz2][];
                for (int j = 0; j < sz2; j++)
                {
                    retval[i][j] = new Complex<T>[sz3];
                    for (int k = 0; k < sz3; k++)
                    {
                        retval[i][j][k] = nArrayData.GetItem3d(i, j, k);
                    }
                }
            }

            this.Data = retval;
        }

        public int FlatVectorSize
        {
            get
            {
                // Each complex value takes two slots, real and imaginary. For example, 3
                // frequencies and 2 ports give 2*2 + 2*3*2*2 = 28.
                return 2 * NPorts + 2 * NFreq * NPorts * NPorts;
            }
        }

        /// <summary>
        /// The layout is all PortZr values first, then Data ordered by frequency, then the first
        /// port index, then the second. FlatVectorSetDataFrom must read in exactly this order.
        /// </summary>
        public void FlatVectorWriteDataTo(T[] vector, ref int pos)
        {
            int nfreq = NFreq;
            int nports = NPorts;

            for (int np = 0; np < nports; np++)
            {
                vector[pos++] = (PortZr[np].real);
                vector[pos++] = (PortZr[np].imag);
            }


            for (int i0 = 0; i0 < nfreq; i0++)
            {
                for (int i1 = 0; i1 < nports; i1++)
                {
                    for (int i2 = 0; i2 < nports; i2++)
                    {
                        vector[pos++] = (Data[i0][i1][i2].real);
                        vector[pos++] = (Data[i0][i1][i2].imag);
                    }
                }
            }
        }

        public void FlatVectorSetDataFrom(T[] vector, ref int pos)
        {
            int nfreq = NFreq;
            // The port count comes from _ports, which BinarySetDataFrom has just filled, and not
            // from NPorts, because PortZr is rebuilt here and is not yet sized.
            int nports = _ports.Length;

            this.PortZr = new Complex<T>[nports];

            for (int np = 0; np < nports; np++)
            {
                // C# evaluates arguments left to right, so the first pos++ reads the real part and
                // the second reads the imaginary part, matching the order FlatVectorWriteDataTo
                // uses.
                PortZr[np] = new Complex<T>(vector[pos++], vector[pos++]);
            }

            this.Data = new Complex<T>[nfreq][][];
            for (int i0 = 0; i0 < nfreq; i0++)
            {
                this.Data[i0] = new Complex<T>[nports][];
                for (int i1 = 0; i1 < nports; i1++)
                {
                    this.Data[i0][i1] = new Complex<T>[nports];
                    for (int i2 = 0; i2 < nports; i2++)
                    {
                        Data[i0][i1][i2] = new Complex<T>(vector[pos++], vector[pos++]);
                    }
                }
            }
        }

        public System.Windows.Forms.Control DebugControl()
        {
            return Sellania.Vna.Data.Debug.DebugSParamData.DebugControl(this);
        }
    }
}
