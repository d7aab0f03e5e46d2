/*
 * Derives new VnaData from measured VnaData by resampling every trace onto a new frequency grid,
 * time gating, normalizing phase to a source port's reference receiver, and averaging several
 * datasets into one trace. It also has helpers that detect and split power-sensor entries at the
 * end of the parameter list. Each transform builds a fresh VnaData that reuses the input's Ports
 * and PortZr arrays and fills ParameterData by index, so output entry i describes input parameter
 * i. MeanCWData runs NormPhaseToReferenceReceiverOfSourcePort on every input before averaging.
 * ContainsPowerSensorCalibrationFactor builds on ContainsPowerSensorMeasurements, which builds on
 * GetCommonSourcePort.
 */
using System;
using System.Windows.Forms;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.Vna.Data.SignalProcessing;

namespace Sellania.Vna.Data
{
    public static partial class VnaDataTools
    {
        /// <summary>
        /// Resamples every trace onto freq through NumLib.Interpolation2 with argument 2, where the
        /// other grid methods pass 1, and treats transmission terms like all others. The result's
        /// Frequency is the caller's freq array itself, not a copy.
        /// </summary>
        public static VnaData<T> Interpolation<T>(VnaData<T> a, double[] freq) where T : IRealNumber<T>, new()
        {
            int n = a.ParameterData.Length;
            VnaData<T> x = new VnaData<T>();
            x.Frequency = freq;
            x.Ports = a.Ports;
            x.PortZr = a.PortZr;
            x.ParameterData = new VnaParameterData<T>[n];
            for (int i = 0; i < n; i++)
            {
                x.ParameterData[i] = new VnaParameterData<T>(a.ParameterData[i].Parameter, 
                    NumLib.Interpolation2(a.Frequency, a.ParameterData[i].Data, 2, freq));
            }
            return x;
        }

        /// <summary>
        /// Chooses the routine per parameter: transmission S-parameters go through
        /// NumLib.InterpolationMagPhase2, every other parameter through NumLib.Interpolation2, both
        /// with argument 1.
        /// </summary>
        public static VnaData<T> InterpolationReImMP<T>(VnaData<T> a, double[] freq) where T : IRealNumber<T>, new()
        {
            int n = a.ParameterData.Length;
            VnaData<T> x = new VnaData<T>();
            x.Frequency = freq;
            x.Ports = a.Ports;
            x.PortZr = a.PortZr;
            x.ParameterData = new VnaParameterData<T>[n];
            for (int i = 0; i < n; i++)
            {
                if (a.ParameterData[i].Parameter.IsTransmissionSParameter)
                    x.ParameterData[i] = new VnaParameterData<T>(a.ParameterData[i].Parameter,
                    NumLib.InterpolationMagPhase2(a.Frequency, a.ParameterData[i].Data, 1, freq));
                else
                    x.ParameterData[i] = new VnaParameterData<T>(a.ParameterData[i].Parameter, 
                    NumLib.Interpolation2(a.Frequency, a.ParameterData[i].Data, 1, freq));
            }
            return x;
        }

        /// <summary>
        /// Like InterpolationReImMP, but sends every parameter, reflection terms included, through
        /// NumLib.InterpolationMagPhase2.
        /// </summary>
        public static VnaData<T> InterpolationMagPhase<T>(VnaData<T> a, double[] freq) where T : IRealNumber<T>, new()
        {
            int n = a.ParameterData.Length;
            VnaData<T> x = new VnaData<T>();
            x.Frequency = freq;
            x.Ports = a.Ports;
            x.PortZr = a.PortZr;
            x.ParameterData = new VnaParameterData<T>[n];
            for (int i = 0; i < n; i++)
            {
                x.ParameterData[i] = new VnaParameterData<T>(a.ParameterData[i].Parameter,
                NumLib.InterpolationMagPhase2(a.Frequency, a.ParameterData[i].Data, 1, freq));
            }
            return x;
        }

        /// <summary>
        /// The boundary kinds and derivative values are forwarded unchanged for every parameter, so
        /// all traces share the same end conditions.
        /// </summary>
        public static VnaData<T> SplineInterpolation<T>(VnaData<T> a, double[] freq,
            SplineBoundary startBoundary = default(SplineBoundary),
            Complex<T> startDerivativeValue = default(Complex<T>),
            SplineBoundary endBoundary = default(SplineBoundary),
            Complex<T> endDerivativeValue = default(Complex<T>)) where T : IRealNumber<T>, new()
        {
            int n = a.ParameterData.Length;
            VnaData<T> x = new VnaData<T>();
            x.Frequency = freq;
            x.Ports = a.Ports;
            x.PortZr = a.PortZr;
            x.ParameterData = new VnaParameterData<T>[n];
            for (int i = 0; i < n; i++)
            {
                x.ParameterData[i] = new VnaParameterData<T>(a.ParameterData[i].Parameter,
                NumLib.SplineInterpolation2(a.Frequency, a.ParameterData[i].Data, freq,
                startBoundary, startDerivativeValue, endBoundary, endDerivativeValue));
            }
            return x;
        }

        /// <summary>
        /// Gates each trace on its own grid, so the output keeps the input's Frequency array; id
        /// and withoutUnc go to Transforms.ComputeGating unchanged.
        /// </summary>
        public static VnaData<T> TimeGating<T>(VnaData<T> a, TimeGatingSettings settings, Guid id, bool withoutUnc) where T : IRealNumber<T>, new()
        {
            int n = a.ParameterData.Length;
            VnaData<T> x = new VnaData<T>();
            x.Frequency = a.Frequency;
            x.Ports = a.Ports;
            x.PortZr = a.PortZr;
            x.ParameterData = new VnaParameterData<T>[n];

            // Transmission S-parameters get a new settings object that keeps mode and gate type
            // but halves the three times, e.g. CenterTime 4 becomes 2; all other parameters use
            // settings as given.
            TimeGatingSettings tgsTransmission = new TimeGatingSettings()
            {
                TimeDomainMode = settings.TimeDomainMode,
                CenterTime = settings.CenterTime / 2,
                TimeSpan = settings.TimeSpan / 2,
                DeltaTime = settings.DeltaTime / 2,
                GateType = settings.GateType
            };

            for (int i = 0; i < n; i++)
            {
                TimeGatingSettings settings2;

                if (a.ParameterData[i].Parameter.IsTransmissionSParameter)
                    settings2 = tgsTransmission;
                else
                    settings2 = settings;

                x.ParameterData[i] = new VnaParameterData<T>(a.ParameterData[i].Parameter, Transforms.ComputeGating(a.Frequency, a.ParameterData[i].Data, settings2, id, withoutUnc));

            }
            return x;
        }

        /// <summary>
        /// Only readings with a numerator receiver and no denominator receiver are changed, and
        /// only when the dataset also holds the reference receiver of that parameter's source port;
        /// everything else passes through.
        /// </summary>
        public static VnaData<T> NormPhaseToReferenceReceiverOfSourcePort<T>(VnaData<T> a) where T : IRealNumber<T>, new()
        {
            int m = a.Frequency.Length;
            int n = a.ParameterData.Length;
            VnaData<T> vna = new VnaData<T>();
            vna.Frequency = a.Frequency;
            vna.Ports = a.Ports;
            vna.PortZr = a.PortZr;
            vna.ParameterData = new VnaParameterData<T>[n];
            for (int i = 0; i < n; i++)
            {
                VnaParameter p = a.ParameterData[i].Parameter;
                int refReceiverIndex = -1;
                if (p.NumRcv != VnaReceiverType.None && p.DenRcv == VnaReceiverType.None)
                {
                    VnaParameter refRcv =
                        VnaParameter.ReferenceReceiver(p.SrcPort);
                    refReceiverIndex = a.FindParameterIndex(refRcv);
                }
                if (refReceiverIndex >= 0)
                {
                    Complex<T>[] data = new Complex<T>[m];
                    for (int k = 0; k < m; k++)
                    {
                        Complex<T> refRcvVal = a.ParameterData[refReceiverIndex].Data[k];
                        // Dividing by the reference and multiplying by its magnitude keeps the
                        // magnitude and subtracts the reference phase: d = 2i, r = i gives d/r =
                        // 2, times |r| = 1, so 2 at phase 0. If the reference entry itself meets
                        // the condition, it becomes its magnitude at zero phase.
                        data[k] = (a.ParameterData[i].Data[k] / refRcvVal) *
                            refRcvVal.Abs();
                    }
                    vna.ParameterData[i] = new VnaParameterData<T>(p, data);
                }
                else
                {
                    // This is the same object as in the input, so later changes to its Data show
                    // in both datasets.
                    vna.ParameterData[i] = a.ParameterData[i];
                }
            }
            return vna;
        }

        /// <summary>
        /// Turns N datasets into one N-point dataset: point k takes the first frequency of input k
        /// and, for each parameter, the mean of all of input k's phase-normalized values. A null or
        /// empty array returns null.
        /// </summary>
        public static VnaData<T> MeanCWData<T>(VnaData<T>[] data) where T : IRealNumber<T>, new()
        {
            int N = data?.Length ?? 0;
            if (N == 0)
                return null;

            VnaData<T>[] data_normd = new VnaData<T>[N];
            for (int i = 0; i < N; i++)
            {
                data_normd[i] = NormPhaseToReferenceReceiverOfSourcePort(data[i]);
            }

            VnaData<T> mean_data = new VnaData<T>();
            mean_data.Frequency = new double[N];
            for (int j = 0; j < N; j++)
            {
                mean_data.Frequency[j] = data_normd[j].Frequency[0];
            }
            mean_data.Ports = data_normd[0].Ports;
            mean_data.PortZr = data_normd[0].PortZr;

            // Parameters come from the first dataset and every input is read at the same index j,
            // so all inputs need the same parameter order.
            int n = data_normd[0].ParameterData.Length;
            mean_data.ParameterData = new VnaParameterData<T>[n];
            for (int j = 0; j < n; j++)
            {
                var p = data_normd[0].ParameterData[j].Parameter;
                mean_data.ParameterData[j] = new VnaParameterData<T>(p, new Complex<T>[N]);
                for (int k = 0; k < N; k++)
                {
                    Complex<T> v = 0;
                    int L = data_normd[k].Frequency.Length;
                    for (int m = 0; m < L; m++)
                    {
                        v += data_normd[k].ParameterData[j].Data[m];
                    }
                    // Example: points 1, 2 and 3 give v = 6 / 3 = 2.
                    v /= L;
                    mean_data.ParameterData[j].Data[k] = v;
                }
            }

            return mean_data;
        }

        /// <summary>
        /// Converts the doubles to T and delegates to the T[][] overload.
        /// </summary>
        public static VnaData<T> AddPowerSensorMeasurements<T>(VnaData<T> data,
    double[][] powerSensorMeasurements, int nvnaports) where T : IRealNumber<T>, new()
        {
            T[][] tmp = Convert.ToReal<T>(powerSensorMeasurements);
            return AddPowerSensorMeasurements<T>(data, tmp, nvnaports);
        }

        /// <summary>
        /// Converts to T and delegates to the T[] overload with its bool argument false.
        /// </summary>
        public static VnaData<T> AddPowerSensorMeasurements<T>(VnaData<T> data,
            double[] powerSensorMeasurements, int nvnaports) where T : IRealNumber<T>, new()
        {
            T[] tmp = Convert.ToReal<T>(powerSensorMeasurements);
            return AddPowerSensorMeasurements<T>(data, tmp, nvnaports, false);
        }

        /// <summary>
        /// Succeeds only with at least one port and one parameter, a source port shared by every
        /// parameter, and that port present in Ports. The outputs start as port 0 and 50, but
        /// srcPort keeps the first parameter's source port when a later check fails.
        /// </summary>
        public static bool GetCommonSourcePort<T>(VnaData<T> data, out VnaPortDescription srcPort,
            out Complex<T> srcPortZr) where T : IRealNumber<T>, new()
        {
            srcPort = 0;
            srcPortZr = 50.0;
            if ((data?.Ports.Length ?? 0) < 1)
                return false;
            int k = data.ParameterData.Length;
            if (k < 1)
                return false;
            srcPort = data.ParameterData[0].Parameter.SrcPort;
            for (int i = 1; i < k; i++)
            {
                if (data.ParameterData[i].Parameter.SrcPort != srcPort)
                    return false;
            }
            var index = data.FindPortIndex(srcPort);
            if (index < 0)
                return false;
            // PortZr is indexed in step with Ports.
            srcPortZr = data.PortZr[index];
            return true;
        }

        /// <summary>
        /// Unwraps the T[] overload's measurements to doubles through each element's Value; null
        /// stays null.
        /// </summary>
        public static VnaData<T> SplitVnaDataAndPowerSensorMeasurements<T>(VnaData<T> data,
            out double[] powerSensorMeasurements) where T : IRealNumber<T>, new()
        {
            T[] psm;
            var x = SplitVnaDataAndPowerSensorMeasurements<T>(data, out psm);
            if (psm == null)
                powerSensorMeasurements = null;
            else
            {
                powerSensorMeasurements = new double[psm.Length];
                for (int i = 0; i < psm.Length; i++)
                {
                    powerSensorMeasurements[i] = psm[i].Value;
                }
            }
            return x;
        }

        /// <summary>
        /// Data with one port or mixed source ports is reported as having no power-sensor entry.
        /// </summary>
        public static bool ContainsPowerSensorMeasurements<T>(VnaData<T> data) where T : IRealNumber<T>, new()
        {
            int nports = data?.Ports.Length ?? 0;
            if (nports > 1)
            {
                if (GetCommonSourcePort(data, out VnaPortDescription srcPort, out Complex<T> srcZr))
                {
                    //pr has been measured by the vna if the last parameter is the wave parameter b(maxPort, srcPort)
                    VnaParameter p = VnaParameter.Receiver(VnaReceiverType.b, data.Ports[nports - 1], srcPort);
                    int k = data.ParameterData.Length;
                    if (k > 0 && data.ParameterData[k - 1].Parameter.Equals(p))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Also requires the next-to-last parameter to be the S-parameter from the source port to
        /// the last port; fewer than two parameters gives false.
        /// </summary>
        public static bool ContainsPowerSensorCalibrationFactor<T>(VnaData<T> data) where T : IRealNumber<T>, new()
        {
            if (ContainsPowerSensorMeasurements(data))
            {
                int k = data.ParameterData.Length;
                if (k > 1)
                {
                    int n = data.Ports.Length;
                    // This equals the common source port, since ContainsPowerSensorMeasurements
                    // already confirmed that all source ports match.
                    VnaPortDescription srcPort = data.ParameterData[0].Parameter.SrcPort;
                    VnaParameter p = VnaParameter.SParameter(data.Ports[n - 1], srcPort);
                    if (data.ParameterData[k - 2].Parameter.Equals(p))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Valid wave-parameter data goes through WaveParamTools.Power. Anything else yields an
        /// nfrq by nports NaN matrix, with sourcePorts being the input's own Ports array.
        /// </summary>
        public static T[][] Power<T>(VnaData<T> x, out VnaPortDescription[] sourcePorts) 
    where T : IRealNumber<T>, new()
        {
            if (WaveParamTools.ContainsValidWaveParameterData(x))
            {
                var wdata = new WaveParamData<T>(x, false);
                return WaveParamTools.Power(wdata, out sourcePorts);
            }
            else
            {
                int nfrq = x.Frequency.Length;
                int nports = x.Ports.Length;
                sourcePorts = x.Ports;
                T nan = Convert.ToReal<T>(double.NaN);
                T[][] power = new T[nfrq][];
                for (int i = 0; i < nfrq; i++)
                {
                    power[i] = new T[nports];
                    for (int j = 0; j < nports; j++)
                    {
                        power[i][j] = nan;
                    }
                }
                return power;
            }
        }
    }
}
