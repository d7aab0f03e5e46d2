/*
 * Pairs one VNA parameter with its complex trace and maps both to XML for XmlSerializer.
 */
using System;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using System.Xml.Serialization;

namespace Sellania.Vna.Data
{
    [Serializable]
    [XmlType("VnaParameterData")]
    public class VnaParameterData<T>: IVnaParameterData<T> where T: IRealNumber<T>, new()
    {
        /// <summary>
        /// XmlSerializer needs this parameterless constructor to create instances.
        /// </summary>
        public VnaParameterData()
        {
        }

        public VnaParameterData(VnaParameter p, Complex<T>[] d)
        {
            Parameter = p;
            Data = d;
        }

        [XmlElement("Parameter")]
        public VnaParameter Parameter { get; set; }

        /// <summary>
        /// Each array element is written as an element named Frequency.
        /// </summary>
        [XmlArray("Data")]
        [XmlArrayItem("Frequency")]
        public Complex<T>[] Data { get; set; }
    }
}
