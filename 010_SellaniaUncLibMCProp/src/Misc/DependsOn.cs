using Sellania.UncLib.Core.Unc;
using System;
using System.Xml.Serialization;

namespace Sellania.UncLib.MCProp.Misc {
	/// <summary>
	/// The XML type name must stay fixed, or stored data in the mcpropc unc format will no longer
	/// load.
	/// </summary>
	[XmlType("DependsOnMCProp")] // type name needed for compatibility with mcpropc unc format
	[Serializable]
	public class DependsOn : Core.Unc.DependsOn<InputDistribution> {
	}
}
