using System;
using System.Xml.Serialization;

using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp.Misc
{
    /// <summary>
    /// Defines one input quantity by its id in unc, dependent degrees of freedom as well as a
    /// text descriptions.
    /// </summary>
    [Serializable, XmlType("Input")] public struct Input
    {
        /// <summary>
        /// The input identifier in UNC.
        /// </summary>
        public InputId Id { get; set; }
        /// <summary>
        /// A text description of this input.
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// The idof or degree of freedom. This value expresses, on how many half independent measurements
        /// this input is based. If this input corresponds to a type A uncertainty this value quantifies
        /// the independence of further measurements of this input.
        /// </summary>
        public double IDof { get; set; }
    }

}
