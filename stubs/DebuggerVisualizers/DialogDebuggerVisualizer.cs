// Stand-in for the Visual Studio debugger host (stubs/DebuggerVisualizers): not Visual Studio,
// only the base class of a dialog visualizer and the two services its Show is handed.
using System.Windows.Forms;

namespace Microsoft.VisualStudio.DebuggerVisualizers
{
    /// <summary>
    /// Shows the dialogs of a visualizer; here modally in this process.
    /// </summary>
    public interface IDialogVisualizerService
    {
        DialogResult ShowDialog(Form form);
    }

    /// <summary>
    /// Hands the inspected object to a visualizer; here the object itself, not a copy.
    /// </summary>
    public interface IVisualizerObjectProvider
    {
        object GetObject();
    }

    /// <summary>
    /// Base class of a visualizer that shows the inspected object in a dialog.
    /// </summary>
    public abstract class DialogDebuggerVisualizer
    {
        protected abstract void Show(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider);

        /// <summary>
        /// Lets the host call the protected Show.
        /// </summary>
        internal void ShowFromHost(IDialogVisualizerService windowService, IVisualizerObjectProvider objectProvider)
        {
            Show(windowService, objectProvider);
        }
    }
}
