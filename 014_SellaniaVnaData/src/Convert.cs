/*
 * Converts VNA measurement data between two layouts: an N-port S-parameter matrix container, and a
 * flat list of labelled parameter entries with their frequency-sweep data. It also converts the
 * numeric element type between any IRealNumber type and the uncertainty Number type.
 * SParamData2VnaData flattens the matrix into N*N labelled entries, and VnaData2SParamData
 * rebuilds the matrix by looking each S-parameter up by its label. The switch-term helpers pull
 * out or build the a/b receiver-ratio entries and merge them with a two-port S-parameter set into
 * six entries. The type conversions funnel through Real<T1,T2> and Complex<T1,T2>: the array
 * overloads loop per element, and the To... wrappers fix one side to Number.
 */
using System;
using Uncertainty = Sellania.UncLib.Core.Number;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data
{
    /// <summary>This class gathers static convert functions for S-parameters and VnaData
    /// as well as Phase and Complex number conversions</summary>
    public static partial class Convert
    {
        #region S-parameter data convert functions

        /// <summary>Convert S-parameter data class to Vna data class</summary>
        public static VnaData<T> SParamData2VnaData<T>(SParamData<T> sdata) where T : IRealNumber<T>, new()
        {
            // A null input yields null instead of an exception, so the array overload keeps null
            // slots in place.
            if (sdata == null) return null;
            int numPort = sdata.NPorts;
            VnaPortDescription[] ports = sdata.Ports;
            VnaData<T> vdata = new VnaData<T>();
            vdata.Frequency = sdata.Frequency;
            vdata.Ports = ports;
            vdata.PortZr = sdata.PortZr;

            // One entry per ordered port pair, with the destination port as the outer loop. For
            // ports A and B the entries are: 0 = (src A, dst A), 1 = (src B, dst A), 2 = (src A,
            // dst B), 3 = (src B, dst B). SParamDataAndSwitchTerms2VnaData depends on this order.
            vdata.ParameterData = new VnaParameterData<T>[numPort * numPort];
            int i = 0;
            for (int iPortDst = 0; iPortDst < numPort; iPortDst++) {
                for (int iPortSrc = 0; iPortSrc < numPort; iPortSrc++) {
                    VnaParameter p = VnaParameter.SParameter(ports[iPortSrc], ports[iPortDst]);
                    // The two-index indexer hands over the whole frequency sweep for this port
                    // pair in one step.
                    vdata.ParameterData[i] = new VnaParameterData<T>(p, sdata[iPortSrc, iPortDst]);
                    i++;
                }
            }

            return vdata;
        }

        /// <summary>Convert array of S-parameter data classes to array of Vna data classes</summary>
        public static VnaData<T>[] SParamData2VnaData<T>(SParamData<T>[] sdata) where T : IRealNumber<T>, new()
        {
            // A null array gives an empty result array rather than null.
            int n = sdata != null ? sdata.Length : 0;
            VnaData<T>[] vdata = new VnaData<T>[n];

            for (int i = 0; i < n; i++) {
                vdata[i] = SParamData2VnaData(sdata[i]);
            }

            return vdata;
        }

        /// <summary>Convert object containing S-parameter or Vna data to Vna data class</summary>
        public static VnaData<T> Object2VnaData<T>(object data) where T : IRealNumber<T>, new()
        {
            // The VnaData check comes first, so VnaData is returned as is. SParamData is
            // converted, and any other object, or null, gives null.
            if (data is VnaData<T>)
                return data as VnaData<T>;
            else if (data is SParamData<T>)
                return SParamData2VnaData<T>(data as SParamData<T>);
            else return null;
        }
        
        /// <summary>Convert Vna data to S-parameter data class</summary>
        public static SParamData<T> VnaData2SParamData<T>(VnaData<T> data) where T : IRealNumber<T>, new()
        {
            if (data == null) return null;
            // NaN filler for missing reflection terms, so an absent diagonal value shows up as NaN
            // instead of passing for a real zero.
            Sellania.UncLib.Core.Complex<T> diag0 = new Sellania.UncLib.Core.Complex<T>();
            diag0.InitDblReIm(double.NaN, double.NaN);

            VnaData<T> vdata;
            Complex<T> diag;
            // When the data holds a power-sensor calibration factor, it is used unchanged and
            // missing diagonal terms become zero. Otherwise the VNA part returned by
            // SplitVnaDataAndPowerSensorMeasurements is used, and missing diagonal terms become
            // NaN.
            if (VnaDataTools.ContainsPowerSensorCalibrationFactor(data)) {
                diag = (Complex<T>)0.0;
                vdata = data;
            }
            else {
                diag = diag0;
                T[] psensorData;
                vdata = VnaDataTools.SplitVnaDataAndPowerSensorMeasurements(data, out psensorData);
            }

            // Port count and layout come from vdata, the possibly split data, not from the
            // original argument.
            int numPort = vdata.Ports.Length;
            SParamData<T> sdata = new SParamData<T>(vdata.Frequency, vdata.Ports, vdata.PortZr);

            for (int iSrcPort = 0; iSrcPort < numPort; iSrcPort++) {
                for (int iDstPort = 0; iDstPort < numPort; iDstPort++) {
                    VnaParameter p = VnaParameter.SParameter(vdata.Ports[iSrcPort], vdata.Ports[iDstPort]);
                    // A negative index means no entry with this S-parameter label exists.
                    int i = vdata.FindParameterIndex(p);

                    // Missing entries are filled at every frequency point: diagonal cells get diag
                    // (NaN or zero), off-diagonal cells get zero. For example, two-port data
                    // lacking the B-to-A parameter yields an all-zero sweep in that cell.
                    if (i < 0 && iSrcPort == iDstPort) {
                        for (int iFreq = 0; iFreq < sdata.NFreq; iFreq++)
                            sdata[iFreq, iSrcPort, iDstPort] = diag;
                    } else if (i < 0 && iSrcPort != iDstPort) {
                        for (int iFreq = 0; iFreq < sdata.NFreq; iFreq++)
                            sdata[iFreq, iSrcPort, iDstPort] = (Complex<T>)0.0;
                    } else {
                        // A found entry supplies the full sweep through the two-index indexer.
                        sdata[iSrcPort, iDstPort] = vdata.ParameterData[i].Data;
                    }
                    
                }
            }

            return sdata;
        }

        /// <summary>Convert array of Vna data classes to array of S-parameter data classes</summary>
        public static SParamData<T>[] VnaData2SParamData<T>(VnaData<T>[] data) where T : IRealNumber<T>, new()
        {
            // A null array gives an empty array, and null elements map to null through the
            // single-item overload.
            int n = data != null ? data.Length : 0;
            SParamData<T>[] sdata = new SParamData<T>[n];

            for (int i = 0; i < n; i++) {
                sdata[i] = Convert.VnaData2SParamData(data[i]);
            }

            return sdata;
        }

        /// <summary>Convert object containing S-parameter or Vna data to S-parameter data class</summary>
        public static SParamData<T> Object2SParamData<T>(object data) where T : IRealNumber<T>, new()
        {
            // Mirrors Object2VnaData: SParamData passes through, VnaData is converted, and
            // anything else gives null.
            if (data is SParamData<T>)
                return data as SParamData<T>;
            else if (data is VnaData<T>)
                return VnaData2SParamData<T>(data as VnaData<T>);
            else return null;
        }

        /// <summary>
        /// Builds an all-zero matrix and puts each port's switch term on its diagonal. The switch
        /// term is the entry whose numerator and denominator both sit at that port, with receiver a
        /// over receiver b, and whose source is another port. Off-diagonal cells stay zero. If
        /// several entries match, FindIndex takes the first.
        /// </summary>
        public static SParamData<T> SwitchTerms2SParamData<T>(VnaData<T> data) where T : IRealNumber<T>, new()
        {
            if (data == null) return null;
            int numPort = data.Ports.Length;
            SParamData<T> sdata = new SParamData<T>(data.Frequency, data.Ports, data.PortZr, (Complex<T>)0.0);

            for (int np = 0; np < numPort; np++) {
                VnaPortDescription port = data.Ports[np];
                int i = Array.FindIndex(data.ParameterData,
                    pd => pd.Parameter.NumPort == port &&
                          pd.Parameter.DenPort == port &&
                          pd.Parameter.NumRcv == VnaReceiverType.a &&
                          pd.Parameter.DenRcv == VnaReceiverType.b &&
                          pd.Parameter.SrcPort != port
                );
                // Every port must have a switch term, or the whole conversion fails.
                if (i < 0) throw new Exception("Switch Term of port " + port + " not found in Vna Data");
                sdata[np, np] = data.ParameterData[i].Data;
            }
            return sdata;
        }

        /// <summary>
        /// Reads a legacy two-port container whose diagonal holds switch terms. Element [1,1]
        /// becomes entry 0 as SwitchTerm(port2, port1), and element [0,0] becomes entry 1 as
        /// SwitchTerm(port1, port2). Off-diagonal elements are ignored.
        /// </summary>
        public static VnaData<T> OldSwitchTermsSParamData2SwitchTerms<T>(SParamData<T> data) where T : IRealNumber<T>, new()
        {
            if (data == null) return null;
            // Only exactly two ports are accepted, because the mapping below uses fixed indices 0
            // and 1.
            if (data.NPorts != 2) throw new Exception("Old switch term format has to be stored as two port");
            VnaPortDescription port1 = data.Ports[0];
            VnaPortDescription port2 = data.Ports[1];

            VnaData<T> vdata = new VnaData<T>();
            vdata.Frequency = data.Frequency;
            vdata.Ports = data.Ports;
            vdata.PortZr = data.PortZr;

            vdata.ParameterData = new VnaParameterData<T>[2];
            vdata.ParameterData[0] = new VnaParameterData<T>(VnaParameter.SwitchTerm(port2,port1), data[1, 1]);
            vdata.ParameterData[1] = new VnaParameterData<T>(VnaParameter.SwitchTerm(port1,port2), data[0, 0]);

            return vdata;
        }



        /// <summary>
        /// Merges a two-port S-parameter set with two switch-term entries into one six-entry VNA
        /// record. A null argument gives null, and mismatched sizes throw.
        /// </summary>
        public static VnaData<T> SParamDataAndSwitchTerms2VnaData<T>(SParamData<T> data, VnaData<T> swt) where T : IRealNumber<T>, new()
        {
            if (data == null || swt == null) return null;
            if (data.NPorts != swt.Ports.Length) throw new Exception("Number of ports must agree");
            // Cannot return null here, because data was checked above.
            VnaData<T> vdata = Convert.SParamData2VnaData(data);
            // Four entries means exactly two ports, given the N*N layout of SParamData2VnaData.
            if (vdata.ParameterData.Length != 4) throw new Exception("Number of S-parameters must be four");
            if (swt.ParameterData.Length != 2) throw new Exception("Number of switch terms must be two");

            VnaParameterData<T>[] sparams = vdata.ParameterData;
            // Resulting order: S entries 0 and 1 (destination port A), switch term 0, S entries 2
            // and 3 (destination port B), switch term 1. Each switch term follows the two
            // S-parameters that share a destination port.
            vdata.ParameterData = new VnaParameterData<T>[6];
            vdata.ParameterData[0] = sparams[0];
            vdata.ParameterData[1] = sparams[1];
            vdata.ParameterData[2] = swt.ParameterData[0];
            vdata.ParameterData[3] = sparams[2];
            vdata.ParameterData[4] = sparams[3];
            vdata.ParameterData[5] = swt.ParameterData[1];

            return vdata;
        }

        public static VnaData<T> SParamDataAndOldSwitchTerms2VnaData<T>(SParamData<T> data, SParamData<T> swt) where T : IRealNumber<T>, new()
        {
            // If swt is null, the legacy conversion returns null, and the merge then returns null
            // too.
            return SParamDataAndSwitchTerms2VnaData(data, OldSwitchTermsSParamData2SwitchTerms(swt));
        }
        #endregion

        #region type convert functions

        /// <summary>
        /// Null passes through, and otherwise the container's own ConvertTo does the element
        /// conversion.
        /// </summary>
        public static SParamData<T> ToSParamData<T>(SParamData<Uncertainty> d) where T : IRealNumber<T>, new()
        {
            if (d == null) return null;
            return (d.ConvertTo<T>());
        }
        public static SParamData<Uncertainty> ToSParamDataNumber<T>(SParamData<T> d) where T : IRealNumber<T>, new()
        {
            if (d == null) return null;
            return (d.ConvertTo<Uncertainty>());
        }

        /// <summary>Convert Vna data class from Uncertainty template parameter to user defined Real number template type</summary>
        public static VnaData<T> ToVnaData<T>(VnaData<Uncertainty> d) where T : IRealNumber<T>, new()
        {
            // Each entry keeps its parameter label while its complex data is converted element by
            // element. PortZr is converted as well.
            if (d == null) return null;
            int n = d.ParameterData.Length;
            VnaData<T> v = new VnaData<T>();
            v.Frequency = d.Frequency;
            v.Ports = d.Ports;
            v.PortZr = ToComplex<T>(d.PortZr);

            v.ParameterData = new VnaParameterData<T>[n];
            for (int i = 0; i < n; i++) {
                VnaParameterData<Uncertainty> pd = d.ParameterData[i];
                v.ParameterData[i] = new VnaParameterData<T>(pd.Parameter, ToComplex<T>(pd.Data));
            }

            return v;
        }

        /// <summary>Convert Vna data class from user defined Real number template type to Uncertainty template parameter</summary>
        public static VnaData<Uncertainty> ToVnaDataNumber<T>(VnaData<T> d) where T : IRealNumber<T>, new()
        {
            // Inverse of ToVnaData: same structure, with each complex value converted to Number.
            if (d == null) return null;
            int n = d.ParameterData.Length;
            VnaData<Uncertainty> v = new VnaData<Uncertainty>();
            v.Frequency = d.Frequency;
            v.Ports = d.Ports;
            v.PortZr = ToComplexNumber(d.PortZr);

            v.ParameterData = new VnaParameterData<Uncertainty>[n];
            for (int i = 0; i < n; i++) {
                VnaParameterData<T> pd = d.ParameterData[i];
                v.ParameterData[i] = new VnaParameterData<Uncertainty>(pd.Parameter, ToComplexNumber(pd.Data));
            }

            return v;
        }

        /// <summary>
        /// v must not be null, since its length is read directly. The result has the same length,
        /// converted element by element through the scalar overload.
        /// </summary>
        public static T2[] Real<T1, T2>(T1[] v)
            where T1 : IRealNumber<T1>, new()
            where T2 : IRealNumber<T2>, new()
        {
            int n = v.Length;
            T2[] d = new T2[n];
            for (int i = 0; i < n; i++) d[i] = Real<T1, T2>(v[i]);
            return d;
        }

        /// <summary>
        /// Each row is converted separately, so ragged arrays keep their row lengths.
        /// </summary>
        public static T2[][] Real<T1, T2>(T1[][] v)
            where T1 : IRealNumber<T1>, new()
            where T2 : IRealNumber<T2>, new()
        {
            int n = v.Length;
            T2[][] d = new T2[n][];
            for (int i = 0; i < n; i++) d[i] = Real<T1, T2>(v[i]);
            return d;
        }

        public static Sellania.UncLib.Core.Complex<T2> Complex<T1, T2>(Sellania.UncLib.Core.Complex<T1> v)
            where T1 : IRealNumber<T1>, new()
            where T2 : IRealNumber<T2>, new()
        {
            Sellania.UncLib.Core.Complex<T2> d = new Sellania.UncLib.Core.Complex<T2>();
            // Real and imaginary parts are converted independently through the scalar Real
            // overload.
            d.InitReIm(Real<T1, T2>(v.real), Real<T1, T2>(v.imag));
            return d;
        }

        public static Sellania.UncLib.Core.Complex<T2>[] Complex<T1, T2>(Sellania.UncLib.Core.Complex<T1>[] v)
            where T1 : IRealNumber<T1>, new()
            where T2 : IRealNumber<T2>, new()
        {
            int n = v.Length;
            Sellania.UncLib.Core.Complex<T2>[] d = new Sellania.UncLib.Core.Complex<T2>[n];
            for (int i = 0; i < n; i++) d[i] = Complex<T1, T2>(v[i]);
            return d;
        }

        public static Sellania.UncLib.Core.Complex<T2>[][] Complex<T1, T2>(Sellania.UncLib.Core.Complex<T1>[][] v)
            where T1 : IRealNumber<T1>, new()
            where T2 : IRealNumber<T2>, new()
        {
            int n = v.Length;
            Sellania.UncLib.Core.Complex<T2>[][] d = new Sellania.UncLib.Core.Complex<T2>[n][];
            for (int i = 0; i < n; i++) d[i] = Complex<T1, T2>(v[i]);
            return d;
        }

        /// <summary>
        /// Lifts plain doubles into T element by element. A null array throws on Length.
        /// </summary>
        public static T[] ToReal<T>(double[] v)
            where T : IRealNumber<T>, new()
        {
            int n = v.Length;
            T[] d = new T[n];
            for (int i = 0; i < n; i++) d[i] = ToReal<T>(v[i]);
            return d;
        }

        /// <summary>
        /// Row-by-row version of the array overload above, so rows keep their own lengths.
        /// </summary>
        public static T[][] ToReal<T>(double[][] v)
            where T : IRealNumber<T>, new()
        {
            int n = v.Length;
            T[][] d = new T[n][];
            for (int i = 0; i < n; i++) d[i] = ToReal<T>(v[i]);
            return d;
        }

        /// <summary>
        /// These ToReal overloads are thin wrappers around Real with the source type fixed to
        /// Number.
        /// </summary>
        public static T ToReal<T>(Sellania.UncLib.Core.Number v)
            where T : IRealNumber<T>, new()
        {
            return Real<Sellania.UncLib.Core.Number, T>(v);
        }

        public static T[] ToReal<T>(Sellania.UncLib.Core.Number[] v)
            where T : IRealNumber<T>, new()
        {
            return Real<Sellania.UncLib.Core.Number, T>(v);
        }

        public static T[][] ToReal<T>(Sellania.UncLib.Core.Number[][] v)
            where T : IRealNumber<T>, new()
        {
            return Real<Sellania.UncLib.Core.Number, T>(v);
        }

        /// <summary>
        /// These ToRealNumber overloads mirror ToReal with the target type fixed to Number.
        /// </summary>
        public static Sellania.UncLib.Core.Number ToRealNumber<T>(T v)
            where T : IRealNumber<T>, new()
        {
            return Real<T, Sellania.UncLib.Core.Number>(v);
        }

        public static Sellania.UncLib.Core.Number[] ToRealNumber<T>(T[] v)
            where T : IRealNumber<T>, new()
        {
            return Real<T, Sellania.UncLib.Core.Number>(v);
        }

        public static Sellania.UncLib.Core.Number[][] ToRealNumber<T>(T[][] v)
            where T : IRealNumber<T>, new()
        {
            return Real<T, Sellania.UncLib.Core.Number>(v);
        }

        /// <summary>
        /// These ToComplex overloads fix the source to Number and defer to the matching
        /// Complex&lt;T1,T2&gt; overload.
        /// </summary>
        public static Sellania.UncLib.Core.Complex<T> ToComplex<T>(Sellania.UncLib.Core.Complex<Sellania.UncLib.Core.Number> c)
            where T : IRealNumber<T>, new()
        {
            return Complex<Sellania.UncLib.Core.Number, T>(c);
        }

        public static Sellania.UncLib.Core.Complex<T>[] ToComplex<T>(Sellania.UncLib.Core.Complex<Sellania.UncLib.Core.Number>[] c)
            where T : IRealNumber<T>, new()
        {
            return Complex<Sellania.UncLib.Core.Number, T>(c);
        }

        public static Sellania.UncLib.Core.Complex<T>[][] ToComplex<T>(Sellania.UncLib.Core.Complex<Sellania.UncLib.Core.Number>[][] c)
            where T : IRealNumber<T>, new()
        {
            return Complex<Sellania.UncLib.Core.Number, T>(c);
        }

        /// <summary>
        /// These ToComplexNumber overloads fix the target to Number and are used by
        /// ToVnaDataNumber.
        /// </summary>
        public static Sellania.UncLib.Core.Complex<Sellania.UncLib.Core.Number> ToComplexNumber<T>(Sellania.UncLib.Core.Complex<T> c)
            where T : IRealNumber<T>, new()
        {
            return Complex<T, Sellania.UncLib.Core.Number>(c);
        }

        /// <summary>
        /// Uncertainty is an alias for Number, so this return type matches its sibling overloads.
        /// </summary>
        public static Sellania.UncLib.Core.Complex<Uncertainty>[] ToComplexNumber<T>(Sellania.UncLib.Core.Complex<T>[] c)
            where T : IRealNumber<T>, new()
        {
            return Complex<T, Sellania.UncLib.Core.Number>(c);
        }

        public static Sellania.UncLib.Core.Complex<Sellania.UncLib.Core.Number>[][] ToComplexNumber<T>(Sellania.UncLib.Core.Complex<T>[][] c)
            where T : IRealNumber<T>, new()
        {
            return Complex<T, Sellania.UncLib.Core.Number>(c);
        }
        #endregion
    }
}
