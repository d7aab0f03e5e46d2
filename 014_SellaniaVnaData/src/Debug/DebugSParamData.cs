/*
 * Wraps S-parameter data in a docked VNA data view: the graph's parameter matrix is built from the
 * data's ports, and the data is converted into a single-element VnaData array for display.
 */
using System;
using System.Windows.Forms;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core;
using Sellania.Vna.Data;
using Sellania.Vna.Data.FileIO;
using Sellania.Vna.Data.Gui;

namespace Sellania.Vna.Data.Debug {
	#warning Temporary Debug code
	internal static class DebugSParamData {
		public static Control DebugControl<T>(SParamData<T> data) where T : IRealNumber<T>, new() {
			GuiVnaData<T> dataGui = new GuiVnaData<T>();
			dataGui.Graph.ParameterMatrix = VnaParameter.SParameterMatrix(data.Ports);
			dataGui.Data = new VnaData<T>[] { Sellania.Vna.Data.Convert.SParamData2VnaData(data) };
			dataGui.Dock = DockStyle.Fill;
			return dataGui;
		}
	}
}
