/*
 * Binds the generic uncertain value to this library's list and number types.
 */
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.MCProp {
	public class Unc : GenericUnc<UncList, UncNumber> {
	}
}
