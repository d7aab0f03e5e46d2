using System.Collections.Generic;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    /// <summary>
    /// Incident (A) and scattered (B) waves per frequency: A[f][i][j] and B[f][i][j] are the waves
    /// at port i while port j drives, so S = B A^-1.
    /// </summary>
    public class WaveParamData<T> : IWaveParamData<T>
        where T : IRealNumber<T>, new()
    {
        #region Constructors
        /// <summary>Generate a WaveParamData with zero waves.</summary>
        /// <param name="freq">List of frequencies.</param>
        /// <param name="ports">List of ports.</param>
        /// <param name="portZr">Port-specific reference impedance (50 Ohm when null).</param>
        public WaveParamData(double[] freq, VnaPortDescription[] ports, Complex<T>[] portZr = null)
        {
            Init(freq, ports, portZr);
        }

        /// <summary>Generate a WaveParamData from the receiver readings of VNA data.</summary>
        /// <param name="vdata">VNA data.</param>
        /// <param name="forceDiagonalAMatrix">Set the incident waves of the ports not driven to 0.</param>
        public WaveParamData(VnaData<T> vdata, bool forceDiagonalAMatrix)
        {
            Init(vdata, forceDiagonalAMatrix);
        }
        #endregion

        #region Parameters
        /// <summary>List of frequencies.</summary>
        public double[] Frequency { get; set; }

        /// <summary>List of VNA ports.</summary>
        public VnaPortDescription[] Ports { get; set; }

        /// <summary>Port impedance.</summary>
        public Complex<T>[] PortZr { get; set; }

        /// <summary>Incident waves [frequency][port][driven port].</summary>
        public Complex<T>[][][] A { get; set; }

        /// <summary>Scattered waves [frequency][port][driven port].</summary>
        public Complex<T>[][][] B { get; set; }

        /// <summary>Check 1-port data.</summary>
        public bool Is1Port { get { return NPorts == 1; } }

        /// <summary>Check 2-port data.</summary>
        public bool Is2Port { get { return NPorts == 2; } }

        /// <summary>Number of frequencies.</summary>
        public int NFreq { get { return Frequency.Length; } }

        /// <summary>Number of ports.</summary>
        public int NPorts { get { return Ports.Length; } }
        #endregion

        #region Init Methods
        /// <summary>Initialize with ports numbered from 1, 50 Ohm and zero waves.</summary>
        public void Init(int nfreq, int nports)
        {
            Init(new double[nfreq], VnaPortDescription.Convert(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Range(1, nports))));
        }

        /// <summary>Initialize with zero waves.</summary>
        public void Init(double[] freq, int[] ports, Complex<T>[] portZr = null)
        {
            Init(freq, VnaPortDescription.Convert(ports), portZr);
        }

        /// <summary>Initialize with every wave set to defaultValue.</summary>
        public void Init(double[] freq, int[] ports, Complex<T>[] portZr, Complex<T> defaultValue)
        {
            Init(freq, VnaPortDescription.Convert(ports), portZr, defaultValue);
        }

        /// <summary>Initialize with zero waves.</summary>
        public void Init(double[] freq, VnaPortDescription[] ports, Complex<T>[] portZr = null)
        {
            Init(freq, ports, portZr, 0.0);
        }

        /// <summary>Initialize with every wave set to defaultValue.</summary>
        public void Init(double[] freq, VnaPortDescription[] ports, Complex<T>[] portZr, Complex<T> defaultValue)
        {
            int nfreq = freq.Length;
            int nports = ports.Length;
            Frequency = freq;
            Ports = ports;
            if (portZr == null)
            {
                portZr = new Complex<T>[nports];
                for (int i = 0; i < nports; i++)
                    portZr[i] = 50.0;
            }
            PortZr = portZr;
            A = new Complex<T>[nfreq][][];
            B = new Complex<T>[nfreq][][];
            for (int f = 0; f < nfreq; f++)
            {
                A[f] = new Complex<T>[nports][];
                B[f] = new Complex<T>[nports][];
                for (int i = 0; i < nports; i++)
                {
                    A[f][i] = new Complex<T>[nports];
                    B[f][i] = new Complex<T>[nports];
                    for (int j = 0; j < nports; j++)
                    {
                        A[f][i][j] = defaultValue;
                        B[f][i][j] = defaultValue;
                    }
                }
            }
        }

        /// <summary>
        /// Initialize from the a and b receiver readings of VNA data (power sensor readings are
        /// split off first). A missing a receiver gives 0; a missing b receiver is taken as
        /// S_ij times the driving port's incident wave when S_ij is present, else 0.
        /// </summary>
        public void Init(VnaData<T> vdata, bool forceDiagonalAMatrix)
        {
            T[] psensor;
            VnaData<T> v = VnaDataTools.SplitVnaDataAndPowerSensorMeasurements<T>(vdata, out psensor);
            Init(v.Frequency, v.Ports, v.PortZr);
            int n = NPorts;
            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                {
                    int ia = v.FindParameterIndex(VnaParameter.Receiver(VnaReceiverType.a, Ports[i], Ports[j]));
                    if (ia >= 0 && (i == j || !forceDiagonalAMatrix))
                        for (int f = 0; f < NFreq; f++)
                            A[f][i][j] = v.ParameterData[ia].Data[f];
                }
                for (int i = 0; i < n; i++)
                {
                    int ib = v.FindParameterIndex(VnaParameter.Receiver(VnaReceiverType.b, Ports[i], Ports[j]));
                    int isp = v.FindParameterIndex(VnaParameter.SParameter(Ports[i], Ports[j]));
                    for (int f = 0; f < NFreq; f++)
                    {
                        if (ib >= 0)
                            B[f][i][j] = v.ParameterData[ib].Data[f];
                        else if (isp >= 0)
                            B[f][i][j] = v.ParameterData[isp].Data[f] * A[f][j][j];
                    }
                }
            }
        }
        #endregion

        /// <summary>Converts the waves to S-parameters, S = B A^-1 per frequency.</summary>
        public SParamData<T> ConvertToSParamData()
        {
            SParamData<T> s = new SParamData<T>(Frequency, Ports, PortZr);
            for (int f = 0; f < NFreq; f++)
                s[f] = LinAlg.Dot<Complex<T>>(B[f], LinAlg.Inv<Complex<T>>(A[f]));
            return s;
        }

        /// <summary>
        /// VNA data holding, per driven port, the a and b receiver readings of every port, led by
        /// the S-parameter matrix when includeSParam is set.
        /// </summary>
        public VnaData<T> ConvertToVnaData(bool includeSParam)
        {
            int n = NPorts;
            var list = new List<VnaParameterData<T>>();
            if (includeSParam)
                list.AddRange(Convert.SParamData2VnaData(ConvertToSParamData()).ParameterData);
            for (int j = 0; j < n; j++)
            {
                for (int i = 0; i < n; i++)
                    list.Add(new VnaParameterData<T>(VnaParameter.Receiver(VnaReceiverType.a, Ports[i], Ports[j]), Column(A, i, j)));
                for (int i = 0; i < n; i++)
                    list.Add(new VnaParameterData<T>(VnaParameter.Receiver(VnaReceiverType.b, Ports[i], Ports[j]), Column(B, i, j)));
            }
            VnaData<T> v = new VnaData<T>();
            v.Frequency = Frequency;
            v.Ports = Ports;
            v.PortZr = PortZr;
            v.ParameterData = list.ToArray();
            return v;
        }

        private Complex<T>[] Column(Complex<T>[][][] w, int i, int j)
        {
            Complex<T>[] d = new Complex<T>[NFreq];
            for (int f = 0; f < NFreq; f++)
                d[f] = w[f][i][j];
            return d;
        }

        /// <summary>Index of the given port, or -1 if it is not found.</summary>
        public int FindPortIndex(VnaPortDescription port)
        {
            return System.Array.FindIndex(Ports, p => p == port);
        }

        /// <summary>Converts to a data set whose values use another real-number type.</summary>
        public WaveParamData<T2> ConvertTo<T2>()
            where T2 : IRealNumber<T2>, new()
        {
            var result = new WaveParamData<T2>(Frequency, Ports, Convert.Complex<T, T2>(PortZr));
            for (int f = 0; f < NFreq; f++)
            {
                result.A[f] = Convert.Complex<T, T2>(A[f]);
                result.B[f] = Convert.Complex<T, T2>(B[f]);
            }
            return result;
        }
    }
}
