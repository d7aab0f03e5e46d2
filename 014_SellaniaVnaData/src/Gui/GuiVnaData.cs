using System.ComponentModel;
using System.Windows.Forms;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Gui
{
    /// <summary>
    /// Viewer of VNA data: the graph of the parameter matrix over frequency.
    /// </summary>
    public class GuiVnaData<T> : UserControl where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GuiVnaData&lt;T&gt;"/> class.
        /// </summary>
        public GuiVnaData()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The graph; set its <see cref="GuiVnaGraph{T}.ParameterMatrix"/> to choose what is plotted.
        /// </summary>
        public GuiVnaGraph<T> Graph => graph;

        /// <summary>
        /// Gets / sets the data sets to view, one trace each.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaData<T>[] Data
        {
            get { return graph.Data; }
            set { graph.Data = value; }
        }

        #region Component Designer generated code

        private GuiVnaGraph<T> graph;

        private void InitializeComponent()
        {
            this.graph = new GuiVnaGraph<T>();
            this.SuspendLayout();
            // 
            // graph
            // 
            this.graph.Dock = DockStyle.Fill;
            this.graph.Name = "graph";
            // 
            // GuiVnaData
            // 
            this.Controls.Add(this.graph);
            this.Name = "GuiVnaData";
            this.Size = new System.Drawing.Size(800, 600);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
