// Stand-in for the Visual Studio debugger host (stubs/DebuggerVisualizers): runs a visualizer
// on an object outside the debugger, in this process, as the visualizers' test methods do.
using System;
using System.Windows.Forms;

namespace Microsoft.VisualStudio.DebuggerVisualizers
{
    /// <summary>
    /// Creates a visualizer of the given type and shows the object with it.
    /// </summary>
    public class VisualizerDevelopmentHost
    {
        private readonly object objectToVisualize;
        private readonly Type visualizer;

        public VisualizerDevelopmentHost(object objectToVisualize, Type visualizer)
        {
            this.objectToVisualize = objectToVisualize;
            this.visualizer = visualizer;
        }

        /// <summary>
        /// Calls the visualizer's Show; it returns when its dialog is closed.
        /// </summary>
        public void ShowVisualizer()
        {
            var host = new Host(objectToVisualize);
            ((DialogDebuggerVisualizer)Activator.CreateInstance(visualizer)).ShowFromHost(host, host);
        }

        private class Host : IDialogVisualizerService, IVisualizerObjectProvider
        {
            private readonly object value;

            public Host(object value)
            {
                this.value = value;
            }

            public DialogResult ShowDialog(Form form)
            {
                return form.ShowDialog();
            }

            public object GetObject()
            {
                return value;
            }
        }
    }
}
