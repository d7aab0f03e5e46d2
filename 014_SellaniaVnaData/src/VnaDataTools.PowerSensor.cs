using System.Collections.Generic;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    public static partial class VnaDataTools
    {
        /// <summary>
        /// Splits off power sensor readings: when the data end with the bare b receiver of their
        /// last port (see ContainsPowerSensorMeasurements), that port and every parameter measured
        /// at it (the reading and a calibration factor S-parameter) are removed, and the readings
        /// (real parts) are returned per frequency. Otherwise the data are returned as they are
        /// and the readings are null.
        /// </summary>
        public static VnaData<T> SplitVnaDataAndPowerSensorMeasurements<T>(VnaData<T> data,
            out T[] powerSensorMeasurements) where T : IRealNumber<T>, new()
        {
            powerSensorMeasurements = null;
            if (!ContainsPowerSensorMeasurements(data))
                return data;

            int nports = data.Ports.Length;
            int k = data.ParameterData.Length;
            VnaPortDescription psPort = data.Ports[nports - 1];
            Complex<T>[] readings = data.ParameterData[k - 1].Data;
            powerSensorMeasurements = new T[readings.Length];
            for (int i = 0; i < readings.Length; i++)
                powerSensorMeasurements[i] = readings[i].real;

            VnaData<T> x = new VnaData<T>();
            x.Frequency = data.Frequency;
            x.Ports = new VnaPortDescription[nports - 1];
            x.PortZr = new Complex<T>[nports - 1];
            System.Array.Copy(data.Ports, x.Ports, nports - 1);
            System.Array.Copy(data.PortZr, x.PortZr, nports - 1);
            var list = new List<VnaParameterData<T>>();
            foreach (VnaParameterData<T> pd in data.ParameterData)
            {
                if (pd.Parameter.NumPort != psPort)
                    list.Add(pd);
            }
            x.ParameterData = list.ToArray();
            return x;
        }

        /// <summary>
        /// Adds power sensor readings taken with several readings per frequency
        /// (powerSensorMeasurements[frequency][reading]); their mean is added.
        /// </summary>
        public static VnaData<T> AddPowerSensorMeasurements<T>(VnaData<T> data,
            T[][] powerSensorMeasurements, int nvnaports) where T : IRealNumber<T>, new()
        {
            int n = powerSensorMeasurements.Length;
            T[] mean = new T[n];
            for (int i = 0; i < n; i++)
            {
                int m = powerSensorMeasurements[i].Length;
                T sum = Convert.ToReal<T>(0);
                for (int j = 0; j < m; j++)
                    sum = sum.Add(powerSensorMeasurements[i][j]);
                mean[i] = sum.Divide(Convert.ToReal<T>(m));
            }
            return AddPowerSensorMeasurements<T>(data, mean, nvnaports, false);
        }

        /// <summary>
        /// Adds power sensor readings (one per frequency) as a new last port, numbered nvnaports +
        /// 1 with the source port's reference impedance, and the bare b receiver parameter of that
        /// port driven from the common source port of the data, the inverse of
        /// SplitVnaDataAndPowerSensorMeasurements. With replace set, readings already present are
        /// split off first.
        /// </summary>
        public static VnaData<T> AddPowerSensorMeasurements<T>(VnaData<T> data,
            T[] powerSensorMeasurements, int nvnaports, bool replace) where T : IRealNumber<T>, new()
        {
            if (replace)
            {
                T[] old;
                data = SplitVnaDataAndPowerSensorMeasurements<T>(data, out old);
            }
            VnaPortDescription srcPort;
            Complex<T> srcPortZr;
            if (!GetCommonSourcePort(data, out srcPort, out srcPortZr))
                throw new System.Exception("VNA data must have one common source port");

            int nports = data.Ports.Length;
            VnaPortDescription psPort = nvnaports + 1;
            VnaData<T> x = new VnaData<T>();
            x.Frequency = data.Frequency;
            x.Ports = new VnaPortDescription[nports + 1];
            x.PortZr = new Complex<T>[nports + 1];
            System.Array.Copy(data.Ports, x.Ports, nports);
            System.Array.Copy(data.PortZr, x.PortZr, nports);
            x.Ports[nports] = psPort;
            x.PortZr[nports] = srcPortZr;

            Complex<T>[] readings = new Complex<T>[powerSensorMeasurements.Length];
            for (int i = 0; i < readings.Length; i++)
                readings[i] = powerSensorMeasurements[i];
            x.ParameterData = new VnaParameterData<T>[data.ParameterData.Length + 1];
            System.Array.Copy(data.ParameterData, x.ParameterData, data.ParameterData.Length);
            x.ParameterData[data.ParameterData.Length] = new VnaParameterData<T>(VnaParameter.Receiver(VnaReceiverType.b, psPort, srcPort), readings);
            return x;
        }
    }
}
