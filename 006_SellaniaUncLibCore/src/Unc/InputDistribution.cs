using System;
using System.Xml.Serialization;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary>
    /// An input with the distribution its values follow. The Distribution is required; the
    /// input registry (DependsOn) keys on the Id alone.
    /// </summary>
    [Serializable]
    [XmlType("InputDistribution")]
    public class InputDistribution : Input
    {
        public Distribution Distribution { get; set; }
    }
}
