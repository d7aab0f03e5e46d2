namespace Sellania.Vna.Data.Gui
{
    using Sellania.UncLib.Core;
    using Sellania.UncLib.Core.Interface;
    using Sellania.Vna.Data.MaterialParameters;
    using System.ComponentModel;
    using System.Windows.Forms;

    /// <summary>
    /// Graph of material parameters against frequency: the real and imaginary parts of the
    /// relative permittivity and permeability in four plots, one trace per data set, with an
    /// optional legend of the data sets' names.
    /// </summary>
    public class GuiMaterialParamDataGraph<T> : UserControl where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// The parts plotted, also the table's column names.
        /// </summary>
        internal static readonly string[] PartNames = new string[] { "Re(\u03B5r)", "Im(\u03B5r)", "Re(\u00B5r)", "Im(\u00B5r)" };

        private MaterialParamData<T>[] data = new MaterialParamData<T>[0];
        private GuiXYPlotAdvanced<T>[] plots = new GuiXYPlotAdvanced<T>[PartNames.Length];

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiMaterialParamDataGraph&lt;T&gt;"/> class.
        /// </summary>
        public GuiMaterialParamDataGraph()
        {
            InitializeComponent();
        }

        #region Properties

        /// <summary>
        /// Gets / sets the root path of the calling application.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RootPath { get; set; }

        /// <summary>
        /// Gets / sets the data sets to plot, one trace each.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MaterialParamData<T>[] Data
        {
            get => data;
            set
            {
                data = value ?? new MaterialParamData<T>[0];
                UpdatePlots();
            }
        }

        /// <summary>
        /// The names of the data sets, shown in the legend.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] Names
        {
            get => legend.Items;
            set => legend.Items = value ?? new string[0];
        }

        /// <summary>
        /// Gets / sets whether the legend is shown.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LegendVisible
        {
            get => legend.Visible;
            set => legend.Visible = value;
        }

        #endregion Properties

        #region Private methods

        /// <summary>
        /// Plots each part of every data set against its frequencies.
        /// </summary>
        private void UpdatePlots()
        {
            int n = data.Length;
            for (int k = 0; k < PartNames.Length; k++)
            {
                double[][] x = new double[n][];
                T[][] y = new T[n][];
                for (int i = 0; i < n; i++)
                {
                    x[i] = data[i].Frequency;
                    Complex<T>[] c = k < 2 ? data[i].RelativePermittivity : data[i].RelativePermeability;
                    y[i] = new T[c.Length];
                    for (int f = 0; f < c.Length; f++)
                    {
                        y[i][f] = k % 2 == 0 ? c[f].Real() : c[f].Imag();
                    }
                }
                plots[k].UncPlotXY(x, y, "ff3", "Hz", PartNames[k]);
            }
        }

        #endregion Private methods

        #region Component Designer generated code

        private TableLayoutPanel table;
        private GuiXYPlotLegend legend;

        private void InitializeComponent()
        {
            this.table = new TableLayoutPanel();
            this.legend = new GuiXYPlotLegend();
            this.table.SuspendLayout();
            this.SuspendLayout();
            // 
            // table: two rows (permittivity, permeability), two columns (real, imaginary part)
            // 
            this.table.ColumnCount = 2;
            this.table.RowCount = 2;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
            this.table.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.table.RowStyles.Add(new RowStyle(SizeType.Percent, 50f));
            this.table.Dock = DockStyle.Fill;
            for (int k = 0; k < PartNames.Length; k++)
            {
                this.plots[k] = new GuiXYPlotAdvanced<T> { Dock = DockStyle.Fill, XLabel = "Frequency (Hz)", YLabel = PartNames[k] };
                this.table.Controls.Add(this.plots[k], k % 2, k / 2);
            }
            // 
            // legend
            // 
            this.legend.Dock = DockStyle.Bottom;
            this.legend.Height = 80;
            this.legend.Visible = false;
            // 
            // GuiMaterialParamDataGraph
            // 
            this.Controls.Add(this.table);
            this.Controls.Add(this.legend);
            this.Name = "GuiMaterialParamDataGraph";
            this.Size = new System.Drawing.Size(800, 600);
            this.table.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code
    }
}
