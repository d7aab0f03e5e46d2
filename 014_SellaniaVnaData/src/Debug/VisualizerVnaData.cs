/*
 * Dialog debugger visualizer for VNA data objects. Show casts the inspected object to
 * IVnaDataDebug, places the control it builds in a 1024x768 form and shows that form modally
 * through the debugger's service. TestShowVisualizer runs the same visualizer through a
 * development host, outside a debugging session.
 */
using Microsoft.VisualStudio.DebuggerVisualizers;
using Sellania.UncLib.Core.MathHelper;
using System.Windows.Forms;
using System.Drawing;
using Sellania.UncLib.Core.Interface;
using Sellania.Vna.Data.Gui;

namespace Sellania.Vna.Data.Debug
{
	public class VisualizerVnaData : DialogDebuggerVisualizer
	{
		protected override void  Show (IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
		{
			var vd = (IVnaDataDebug)objectProvider.GetObject();
			// The using block disposes the form once the modal dialog returns.
			using (var f = new GuiControls.MyForm())
			{
				f.Controls.Add(vd.DebugControl());
				f.Text = "VNA Data Debugger Visualizier";
				f.Size = new System.Drawing.Size(1024, 768);
				windowService.ShowDialog(f);
			}
		}

		public static void TestShowVisualizer (object objectToVisualize)
		{
			VisualizerDevelopmentHost visualizerHost = new VisualizerDevelopmentHost(objectToVisualize, typeof(VisualizerVnaData));
			visualizerHost.ShowVisualizer();
		}
	}
}
