using System;
using System.ComponentModel;
using System.Windows.Forms;
using Sellania.GuiControls;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Gui
{
    /// <summary>
    /// Graph of VNA data: one plot per entry of the parameter matrix, laid out in the matrix's rows
    /// and columns, each showing its parameter of every data set over frequency in the selected
    /// format, with the selected uncertainty.
    /// </summary>
    public class GuiVnaGraph<T> : UserControl where T : IRealNumber<T>, new()
    {
        private VnaData<T>[] data = new VnaData<T>[0];
        private GuiXYPlotAdvanced<T>[,] plots = new GuiXYPlotAdvanced<T>[0, 0];

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiVnaGraph&lt;T&gt;"/> class.
        /// </summary>
        public GuiVnaGraph()
        {
            InitializeComponent();
            Init();
        }

        #region Properties

        /// <summary>
        /// Gets / sets the parameters to plot, one plot per entry (null entries leave their place
        /// empty). Null is ignored. It is the SetUp button's matrix, which the button sets, too.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaParameter[,] ParameterMatrix
        {
            get { return bSetUp.ParameterMatrix; }
            set { bSetUp.ParameterMatrix = value; }
        }

        /// <summary>
        /// Gets / sets the data sets to plot, one trace each.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaData<T>[] Data
        {
            get { return data; }
            set
            {
                data = value ?? new VnaData<T>[0];
                UpdatePlots();
            }
        }

        /// <summary>
        /// Gets / sets the format of the plotted values. <see cref="VnaDataFormat"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaDataFormat Format
        {
            get { return (VnaDataFormat)cFormat.SelectedIndex; }
            set
            {
                if (cFormat.SelectedIndex != (int)value)
                {
                    cFormat.SelectedIndex = (int)value;
                }
            }
        }

        /// <summary>
        /// Gets / sets the uncertainty shown around the traces. <see cref="VnaDataUncFormat"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaDataUncFormat UncFormat
        {
            get { return (VnaDataUncFormat)cUnc.SelectedIndex; }
            set
            {
                if (cUnc.SelectedIndex != (int)value)
                {
                    cUnc.SelectedIndex = (int)value;
                }
            }
        }

        #endregion Properties

        #region Private methods

        private void Init()
        {
            cFormat.Items.Clear();
            cFormat.Items.AddRange(EnumTools.GetNames(typeof(VnaDataFormat)));
            Format = VnaDataFormat.Mag_Log;
            cUnc.Items.Clear();
            cUnc.Items.AddRange(EnumTools.GetNames(typeof(VnaDataUncFormat)));
            UncFormat = VnaDataUncFormat.None;
        }

        /// <summary>
        /// Replaces the plots by one per entry of the parameter matrix.
        /// </summary>
        private void BuildPlots()
        {
            VnaParameter[,] parameterMatrix = ParameterMatrix;
            int n = parameterMatrix.GetLength(0);
            int m = parameterMatrix.GetLength(1);
            table.SuspendLayout();
            table.Controls.Clear();
            table.RowStyles.Clear();
            table.ColumnStyles.Clear();
            table.RowCount = Math.Max(n, 1);
            table.ColumnCount = Math.Max(m, 1);
            for (int i = 0; i < n; i++)
            {
                table.RowStyles.Add(new RowStyle(SizeType.Percent, 100f / n));
            }
            for (int j = 0; j < m; j++)
            {
                table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / m));
            }
            plots = new GuiXYPlotAdvanced<T>[n, m];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < m; j++)
                {
                    if (parameterMatrix[i, j] != null)
                    {
                        plots[i, j] = new GuiXYPlotAdvanced<T> { Dock = DockStyle.Fill };
                        table.Controls.Add(plots[i, j], j, i);
                    }
                }
            }
            table.ResumeLayout();
        }

        /// <summary>
        /// Plots every parameter of every data set in the selected format and uncertainty, over
        /// frequency or, in Cartesian format, as Im over Re. A parameter that a data set lacks
        /// gives an empty trace.
        /// </summary>
        private void UpdatePlots()
        {
            if ((int)Format < 0 || (int)UncFormat < 0)
            {
                return;
            }
            for (int i = 0; i < plots.GetLength(0); i++)
            {
                for (int j = 0; j < plots.GetLength(1); j++)
                {
                    if (plots[i, j] == null)
                    {
                        continue;
                    }
                    // Cartesian plots Im against Re, the frequencies labelling the points.
                    bool cartesian = Format == VnaDataFormat.Cartesian;
                    var math = new VnaDataMath(ParameterMatrix[i, j], VnaDataConv.None, cartesian ? VnaDataFormat.Imag : Format, UncFormat);
                    var mathRe = new VnaDataMath(ParameterMatrix[i, j], VnaDataConv.None, VnaDataFormat.Real, UncFormat);
                    double[][] x = new double[data.Length][];
                    T[][] y = new T[data.Length][];
                    T[][] re = new T[data.Length][];
                    for (int k = 0; k < data.Length; k++)
                    {
                        y[k] = math.FormatData(data[k]);
                        x[k] = y[k].Length > 0 ? data[k].Frequency : new double[0];
                        re[k] = cartesian ? mathRe.FormatData(data[k]) : null;
                    }
                    plots[i, j].XLabel = cartesian ? mathRe.GraphYLabel : "Frequency (Hz)";
                    plots[i, j].YLabel = math.IsValid ? math.GraphYLabel : math.Name;
                    plots[i, j].UncFormat = UncFormat;
                    if (cartesian)
                    {
                        plots[i, j].UncPlotCartesian(re, y, x, "", "ff3", "Hz");
                    }
                    else
                    {
                        plots[i, j].UncPlotXY(x, y, "ff3", "Hz", math.Name);
                    }
                }
            }
        }

        #endregion Private methods

        #region Event handles

        private void bSetUp_ParameterMatrixChanged(object sender, EventArgs e)
        {
            BuildPlots();
            UpdatePlots();
        }

        private void cFormat_SelectedIndexChanged(object sender, EventArgs e) => UpdatePlots();

        private void cUnc_SelectedIndexChanged(object sender, EventArgs e) => UpdatePlots();

        #endregion Event handles

        #region Component Designer generated code

        private MyToolStrip toolStrip1;
        private GuiSplitButtonVnaParameterSetUp bSetUp;
        private ToolStripLabel labelFormat;
        private ToolStripComboBox cFormat;
        private ToolStripLabel labelUnc;
        private ToolStripComboBox cUnc;
        private TableLayoutPanel table;

        private void InitializeComponent()
        {
            this.toolStrip1 = new MyToolStrip();
            this.bSetUp = new GuiSplitButtonVnaParameterSetUp();
            this.labelFormat = new ToolStripLabel();
            this.cFormat = new ToolStripComboBox();
            this.labelUnc = new ToolStripLabel();
            this.cUnc = new ToolStripComboBox();
            this.table = new TableLayoutPanel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.bSetUp, new ToolStripSeparator(), this.labelFormat, this.cFormat,
                new ToolStripSeparator(), this.labelUnc, this.cUnc });
            this.toolStrip1.Name = "toolStrip1";
            // 
            // bSetUp
            // 
            this.bSetUp.Text = "SetUp";
            this.bSetUp.ToolTipText = "SetUp selects the parameters to plot.";
            this.bSetUp.ParameterMatrixChanged += new EventHandler(this.bSetUp_ParameterMatrixChanged);
            // 
            // labelFormat, cFormat
            // 
            this.labelFormat.Text = "Format:";
            this.cFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cFormat.ToolTipText = "Format sets the format of the plotted values.";
            this.cFormat.SelectedIndexChanged += new EventHandler(this.cFormat_SelectedIndexChanged);
            // 
            // labelUnc, cUnc
            // 
            this.labelUnc.Text = "Unc:";
            this.cUnc.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cUnc.ToolTipText = "Unc sets the uncertainty shown to None, Standard or U95.";
            this.cUnc.SelectedIndexChanged += new EventHandler(this.cUnc_SelectedIndexChanged);
            // 
            // table
            // 
            this.table.Dock = DockStyle.Fill;
            this.table.Name = "table";
            // 
            // GuiVnaGraph
            // 
            this.Controls.Add(this.table);
            this.Controls.Add(this.toolStrip1);
            this.Name = "GuiVnaGraph";
            this.Size = new System.Drawing.Size(800, 600);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code
    }
}
