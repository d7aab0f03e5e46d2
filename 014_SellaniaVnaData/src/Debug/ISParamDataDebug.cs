/*
 * Lets an object supply the control that VisualizerSParamData shows.
 */
using System.Windows.Forms;

namespace Sellania.Vna.Data.Debug
{
	interface ISParamDataDebug
	{
		Control DebugControl();
	}
}
