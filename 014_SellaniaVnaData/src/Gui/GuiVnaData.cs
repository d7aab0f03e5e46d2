using System.ComponentModel;
using System.Windows.Forms;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Gui
{
    /// <summary>
    /// Viewer of VNA data: the graph of the parameter matrix over frequency, and for the first
    /// data set the uncertainty budget at a point and the covariance view, each on its own tab.
    /// </summary>
    public class GuiVnaData<T> : UserControl where T : IRealNumber<T>, new()
    {
        private VnaData<T>[] data = new VnaData<T>[0];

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
        /// Gets / sets the data sets to view. The graph shows all of them, the point and
        /// covariance tabs the first.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaData<T>[] Data
        {
            get { return data; }
            set
            {
                data = value ?? new VnaData<T>[0];
                graph.Data = data;
                VnaData<T> first = data.Length > 0 ? data[0] : new VnaData<T>();
                point.Data = first;
                covariance.Data = first;
            }
        }

        #region Component Designer generated code

        private TabControl tabControl1;
        private TabPage tabPageGraph;
        private TabPage tabPagePoint;
        private TabPage tabPageCovariance;
        private GuiVnaGraph<T> graph;
        private GuiVnaPoint<T> point;
        private GuiVnaCovariance<T> covariance;

        private void InitializeComponent()
        {
            this.tabControl1 = new TabControl();
            this.tabPageGraph = new TabPage();
            this.tabPagePoint = new TabPage();
            this.tabPageCovariance = new TabPage();
            this.graph = new GuiVnaGraph<T>();
            this.point = new GuiVnaPoint<T>();
            this.covariance = new GuiVnaCovariance<T>();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageGraph);
            this.tabControl1.Controls.Add(this.tabPagePoint);
            this.tabControl1.Controls.Add(this.tabPageCovariance);
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.Name = "tabControl1";
            // 
            // tab pages
            // 
            this.tabPageGraph.Text = "Graph";
            this.tabPageGraph.Controls.Add(this.graph);
            this.tabPagePoint.Text = "Point";
            this.tabPagePoint.Controls.Add(this.point);
            this.tabPageCovariance.Text = "Covariance";
            this.tabPageCovariance.Controls.Add(this.covariance);
            this.graph.Dock = DockStyle.Fill;
            this.point.Dock = DockStyle.Fill;
            this.covariance.Dock = DockStyle.Fill;
            // 
            // GuiVnaData
            // 
            this.Controls.Add(this.tabControl1);
            this.Name = "GuiVnaData";
            this.Size = new System.Drawing.Size(800, 600);
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
