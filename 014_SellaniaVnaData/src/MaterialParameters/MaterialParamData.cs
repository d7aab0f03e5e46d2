/*
 * Holds complex relative permittivity and permeability for each point of a frequency list, and the
 * length of Frequency sets the point count. Each Init overload replaces all three arrays and fills
 * both parameter arrays through Array.Ones1d, so earlier values are discarded. ConvertTo copies
 * the values point by point into an instance of another number type.
 */
using System;
using System.Xml.Serialization;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.LinProp;

using Sellania.UncLib.Core.Collections;
using Sellania.UncLib.Core.ExtensionMethods;
using Sellania.UncLib.Core.Interface.Serialization;

namespace Sellania.Vna.Data.MaterialParameters
{
    /// <summary>
    /// Material Parameter Data
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class MaterialParamData<T> : IMaterialParamData<T> where T : IRealNumber<T>, new() {
        public MaterialParamData() {
            Init(0);
        }

        public MaterialParamData(int nfreq) {
            Init(nfreq);
        }

        public MaterialParamData(double[] freq) {
            Init(freq);
        }

        public double[] Frequency { get; set; }

        public Complex<T>[] RelativePermittivity { get; set; }

        public Complex<T>[] RelativePermeability { get; set; }

        public int NFreq {
            get {
                // Reads Frequency directly, so it needs a non-null array.
                return Frequency.Length;
            }
        }

        public void Init(int nfreq) {
            Frequency = new double[nfreq];
            RelativePermittivity = Sellania.UncLib.Core.Array.Ones1d<Complex<T>>(nfreq);
            RelativePermeability = Sellania.UncLib.Core.Array.Ones1d<Complex<T>>(nfreq);
        }

        public void Init(double[] freq) {
            int nFreq = freq == null ? 0 : freq.Length;
            // The caller's array is stored as is, so later changes to that array show up here.
            Frequency = freq;
            RelativePermittivity = Sellania.UncLib.Core.Array.Ones1d<Complex<T>>(nFreq);
            RelativePermeability = Sellania.UncLib.Core.Array.Ones1d<Complex<T>>(nFreq);
        }

        public MaterialParamData<T2> ConvertTo<T2>() where T2 : IRealNumber<T2>, new() {
            int nFreq = NFreq;
            // The new instance receives this instance's Frequency array itself, so both share one
            // frequency list and only the parameter values are converted.
            MaterialParamData<T2> data2 = new MaterialParamData<T2>(Frequency);

            for (int idx = 0; idx < nFreq; idx++) {
                data2.RelativePermittivity[idx] = Convert.Complex<T, T2>(RelativePermittivity[idx]);
                data2.RelativePermeability[idx] = Convert.Complex<T, T2>(RelativePermeability[idx]);
            }

            return data2;
        }
    }
}
