/*
 * Extends Input with a settable double IDof that satisfies IInputIDof; XmlSerializer writes it
 * under the type name InputIDof.
 */
using System;
using System.Xml.Serialization;
using Sellania.UncLib.Core.Unc.Attribute;
using Sellania.UncLib.Core.Unc.Interface;

namespace Sellania.UncLib.Core.Unc
{
    [Serializable]
    [XmlType("InputIDof")]
    public class InputIDof : Input, IInputIDof
    {

        public double IDof { get; set; }
    }
}
