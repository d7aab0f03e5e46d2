/*
 * Builds a fill-docked GuiVnaData control that shows a single VnaData set, for debug display.
 */
using System.Windows.Forms;
using Sellania.UncLib.Core.Interface;
using Sellania.Vna.Data.Gui;

namespace Sellania.Vna.Data.Debug
{
	internal static class DebugVnaData
	{

		public static Control DebugControl<T> (VnaData<T> data) where T : IRealNumber<T>, new()
		{
			GuiVnaData<T> gui = new GuiVnaData<T>();
			// The graph takes its parameter layout from the same data set that it displays.
			gui.Graph.ParameterMatrix = VnaParameter.ParameterMatrixFromVnaData(data);
			gui.Data = new VnaData<T>[] { data };
			gui.Dock = DockStyle.Fill;
			return gui;
		}
	}
}
