/*
 * Shows an UncNumber in a modal debugger-visualizer dialog. Show fetches the debugged object, sets
 * it as the value of a GuiUncBudget that fills a MyForm, and displays the form. TestShowVisualizer
 * opens this same visualizer for a given object through VisualizerDevelopmentHost.
 */
using System.Windows.Forms;
using Sellania.UncLib.Core.Gui;
using Microsoft.VisualStudio.DebuggerVisualizers;

namespace Sellania.UncLib.LinProp.Gui
{
    public class VisualizerUncNumber : DialogDebuggerVisualizer
    {
        protected override void Show(IDialogVisualizerService windowService,
                                        IVisualizerObjectProvider objectProvider)
        {
            // The cast throws InvalidCastException when the debugged object is not an UncNumber.
            var _Value = (UncNumber)objectProvider.GetObject();
            // The using block disposes the form, and with it the added control, once the modal
            // dialog closes.
            using (var _Form = new MyForm())
            {
                var _GuiUncBudget = new GuiUncBudget();
                _GuiUncBudget.Value = _Value;
                _GuiUncBudget.Dock = DockStyle.Fill;
                _Form.Controls.Add(_GuiUncBudget);
                _Form.Text = "UncNumber Debugger Visualizer";
                _Form.Size = new System.Drawing.Size(640 , 480);
                windowService.ShowDialog(_Form);
            }
        }

        public static void TestShowVisualizer(object objectToVisualize)
        {
            var _VisualizerObjectSource = new VisualizerDevelopmentHost(objectToVisualize, typeof(VisualizerUncNumber));
            _VisualizerObjectSource.ShowVisualizer();
        }
    }
}
