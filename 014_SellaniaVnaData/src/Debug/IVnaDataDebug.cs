/*
 * Lets an object supply the control that VisualizerVnaData shows.
 */
using System.Windows.Forms;

namespace Sellania.Vna.Data.Debug
{
	interface IVnaDataDebug
	{
		Control DebugControl();
	}
}
