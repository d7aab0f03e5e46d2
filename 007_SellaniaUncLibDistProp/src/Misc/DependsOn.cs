using Sellania.UncLib.Core.Unc;
using System;
using System.Xml.Serialization;

namespace Sellania.UncLib.DistProp.Misc
{
    /// <summary>
    /// Link of an UncNumber to one of its standardized (standard normal) inputs.
    /// </summary>
    [XmlType("DependsOnDistProp")]
    [Serializable]
    public class DependsOn : Core.Unc.DependsOn<Input>
    {
    }
}
