/*
 * Declares one method that renders a distribution as a text histogram with adjustable bins, lines
 * and fill character.
 */
using Sellania.UncLib.MCProp.Misc;

namespace Sellania.UncLib.MCProp.Interface {
	public interface IHistogram {
		string TextHistogram(int nbins = 80, int nlines = 24, char fillchar = 'X');
	}
}
