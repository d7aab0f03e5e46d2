using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    /// <summary>
    /// What Z- and Y-parameter data share: one ports x ports matrix per frequency, computed from
    /// S-parameter data by the conversion that the derived class gives.
    /// </summary>
    public abstract class ImmittanceParamData<T>
        where T : IRealNumber<T>, new()
    {
        #region Parameters
        /// <summary>List of frequencies.</summary>
        public double[] Frequency { get; set; }

        /// <summary>List of VNA ports.</summary>
        public VnaPortDescription[] Ports { get; set; }

        /// <summary>Parameter data [frequency][port][port].</summary>
        public Complex<T>[][][] Data { get; set; }

        /// <summary>Check 1-port data.</summary>
        public bool Is1Port { get { return NPorts == 1; } }

        /// <summary>Check 2-port data.</summary>
        public bool Is2Port { get { return NPorts == 2; } }

        /// <summary>Number of frequencies.</summary>
        public int NFreq { get { return Frequency.Length; } }

        /// <summary>Number of ports.</summary>
        public int NPorts { get { return Ports.Length; } }
        #endregion

        #region Indexer
        /// <summary>The matrix of one frequency.</summary>
        public Complex<T>[][] this[int i0]
        {
            get { return Data[i0]; }
            set { Data[i0] = value; }
        }

        /// <summary>One matrix element for all frequencies.</summary>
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

        /// <summary>One matrix element of one frequency.</summary>
        public Complex<T> this[int i0, int i1, int i2]
        {
            get { return Data[i0][i1][i2]; }
            set { Data[i0][i1][i2] = value; }
        }
        #endregion

        #region Init Methods
        /// <summary>Initialize with ports numbered from 1 and empty matrices.</summary>
        public void Init(int nfreq, int nports)
        {
            Frequency = new double[nfreq];
            Ports = new VnaPortDescription[nports];
            for (int i = 0; i < nports; i++)
                Ports[i] = (VnaPortDescription)(i + 1);
            Data = new Complex<T>[nfreq][][];
            for (int i0 = 0; i0 < nfreq; i0++)
            {
                Data[i0] = new Complex<T>[nports][];
                for (int i1 = 0; i1 < nports; i1++)
                    Data[i0][i1] = new Complex<T>[nports];
            }
        }

        /// <summary>Initialize with the given frequencies and ports.</summary>
        public void Init(double[] freq, int[] ports)
        {
            Init(freq, VnaPortDescription.Convert(ports));
        }

        /// <summary>Initialize with the given frequencies and ports.</summary>
        public void Init(double[] freq, VnaPortDescription[] ports)
        {
            Init(freq.Length, ports.Length);
            Frequency = freq;
            Ports = ports;
        }

        /// <summary>Initialize from S-parameter data.</summary>
        public void Init(SParamData<T> sdata)
        {
            Init(sdata.Frequency, sdata.Ports);
            for (int i0 = 0; i0 < NFreq; i0++)
                Data[i0] = FromS(sdata[i0], sdata.PortZr);
        }
        #endregion

        /// <summary>The matrix of one frequency from the S-parameter matrix and port impedances.</summary>
        protected abstract Complex<T>[][] FromS(Complex<T>[][] s, Complex<T>[] portZr);

        /// <summary>Index of the given port, or -1 if it is not found.</summary>
        public int FindPortIndex(VnaPortDescription port)
        {
            return System.Array.FindIndex(Ports, p => p == port);
        }

        /// <summary>Fills result with this data converted to another real-number type.</summary>
        protected void ConvertInto<T2>(ImmittanceParamData<T2> result)
            where T2 : IRealNumber<T2>, new()
        {
            result.Init(Frequency, Ports);
            for (int i0 = 0; i0 < NFreq; i0++)
                result[i0] = Convert.Complex<T, T2>(this[i0]);
        }
    }
}
