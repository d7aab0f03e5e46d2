using System;
using System.Xml.Serialization;
using Sellania.UncLib.Core.Unc.Interface;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary>
    /// An uncertainty input, known by its Id. Serializable plus the XmlType name let it be saved
    /// to XML and binary-serialized; the XmlIncludes let a list hold the derived inputs.
    /// </summary>
    [Serializable]
    [XmlType("Input")]
    [XmlInclude(typeof(InputIDof))]
    [XmlInclude(typeof(InputDistribution))]
    public class Input : IInput
    {
        public InputId Id { get; set; }

        public string Description { get; set; }
    }
}
