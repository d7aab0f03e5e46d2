/*
 * Extracts material parameters from one or more S-parameter data sets, using a sample length with
 * uncertainty, a cutoff frequency and up to four checkable algorithms. It shows every result as a
 * curve in the graph tab and the first result in the table tab. Setting Data, Names or Ids, or
 * editing any input control, runs UpdateData, which rebuilds the result and label lists. Results
 * are cached per data set and algorithm: input changes clear the cache, while algorithm toggles
 * and renames reuse it.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Sellania.GuiControls;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Identifier;
using Sellania.UncLib.Core.Values;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Calculus;

using Sellania.Vna.Data.MaterialParameters;

#endregion

namespace Sellania.Vna.Data.Gui
{
	/// <summary>
	/// A Material Parameter Extraction Dialog.
	/// </summary>
	public class GuiMaterialParamDataDialog : MyForm
	{
	    #region constructors

        /// <summary>
        /// Constructs an instance of this class.
        /// </summary>
        public GuiMaterialParamDataDialog() {
            InitializeComponent();
            // Init must follow InitializeComponent because it fills the tab pages created there,
            // and it creates the graph and table that RootPath and UpdateData write to.
            Init();
        }
	    #endregion

        #region private fields

        /// <summary>
        /// Index i of data lines up with names, _ids and the four result caches below.
        /// </summary>
        private SParamData<UncNumber>[] data;
        private String[] names;
        private Guid[] _ids;
        private GuiMaterialParamDataGraph<UncNumber> graph;
        private GuiMaterialParamDataTable<UncNumber> table;
        /// <summary>
        /// One cache per algorithm, each holding one result per data set. A null slot means that
        /// result has not been computed yet. They start empty so that a run with no data never
        /// indexes them.
        /// </summary>
        private MaterialParamData<UncNumber>[] m_nrw = new MaterialParamData<UncNumber>[0];
        private MaterialParamData<UncNumber>[] m_nist = new MaterialParamData<UncNumber>[0];
        private MaterialParamData<UncNumber>[] m_nni = new MaterialParamData<UncNumber>[0];
        private MaterialParamData<UncNumber>[] m_direct = new MaterialParamData<UncNumber>[0];
        private string rootPath = "";

	    #endregion

        #region Public Properties

        /// <summary>
        /// The directory to write the GUI controls to when they are used to 
        /// generate external files for documentation and reporting purposes.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RootPath {
            get { return rootPath; }
            set {
                rootPath = value;
                // Forwarded so that files written by the graph and table controls land in the same
                // directory.
                graph.RootPath = value;
                table.RootPath = value;
            }
        }

        /// <summary>
        /// The S-Parameter Data to display.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SParamData<UncNumber>[] Data {
            get { return data; }
            set {
                data = value;
                // Assigning null skips the update, so the graph and table keep showing the
                // previous results.
                if (data != null) {
                    UpdateData(true);
                }
            }
        }

        /// <summary>
        /// Gets the count of data sets.
        /// </summary>
        public int NData {
            get { return this.Data == null ? 0 : this.Data.Length; }
        }


        /// <summary>
        /// Names of the data sets.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string[] Names {
            get { return names; }
            set {
                names = value;
                // Names only affect labels, so cached results are kept. The change is ignored
                // until Data has been set.
                if (data != null) {
                    UpdateData(false);
                }
            }
        }

        /// <summary>
        /// Optionally, gets or sets the IDs of the input data.
        /// </summary>
        /// <remarks>
        /// If the IDs are set to null, automatically new GUIDs are generated and computed.
        /// </remarks>
        public Guid[] Ids {
            get { return _ids; }
            set {
                _ids = value;
                // New IDs change the identifiers of the uncertain length, so every cached result
                // is discarded.
                if (data != null) {
                    UpdateData(true);
                }
            }
        }

        /// <summary>
        /// Gets or sets which algorithms to use.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool[] Algorithm {
            // The index order is 0 Nicholson-Ross-Weir, 1 NIST iterative, 2 new non-iterative, 3
            // direct, and UpdateData reads the flags in exactly this order.
            get { return new bool[] {bNicholsonRossWeir.Checked, bNIST_Iterative.Checked, bNewNonIterative.Checked, bDirect.Checked}; }
            set {
                // Missing entries uncheck their boxes: null unchecks all, and {true} checks only
                // Nicholson-Ross-Weir. Each box whose state changes raises CheckedChanged and so
                // runs UpdateData(false).
                int n = value == null ? 0 : value.Length;
                bNicholsonRossWeir.Checked = 0 < n ? value[0] : false;
                bNIST_Iterative.Checked = 1 < n ? value[1] : false;
                bNewNonIterative.Checked = 2 < n ? value[2] : false;
                bDirect.Checked = 3 < n ? value[3] : false;
            }
        }

        /// <summary>
        /// Gets or sets the length value in m.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double LengthValue {
            get { return nLengthValue.Value; }
            set { nLengthValue.Value = value; }
        }

        /// <summary>
        /// Gets or sets the length uncertainty in m (k=2).
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double LengthUnc {
            get { return nLengthUnc.Value; }
            set { nLengthUnc.Value = value; }
        }

        /// <summary>
        /// Gets or sets the cutoff frequency in Hz.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double CutoffFrequency {
            get { return nCutoffFrequency.Value; }
            set { nCutoffFrequency.Value = value; }
        }

        
        /// <summary>
        /// Gets or sets the property with which you can store the current tab selection.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int TabSelectedIndex {
            get { return tabControl1.SelectedIndex; }
            set { tabControl1.SelectedIndex = value; }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Initializes the GUI elements.
        /// </summary>
        void Init() {
            // Images are added in the order graph, table, which is what ImageIndex 0 and 1 below
            // refer to.
            tabControl1.ImageList = HighDPIIcons.NewImageList();
            tabControl1.ImageList.Images.Add(HighDPIIcons.SplineChart);
            tabControl1.ImageList.Images.Add(HighDPIIcons.Table);

            tabPageGraph.ImageIndex = 0;
            tabPageTable.ImageIndex = 1;

            // The graph and table are built here rather than by the designer, and any designer
            // content on the pages is cleared first.
            graph = new GuiMaterialParamDataGraph<UncNumber>();
            graph.Dock = DockStyle.Fill;
            tabPageGraph.Controls.Clear();
            tabPageGraph.Controls.Add(graph);

            table = new GuiMaterialParamDataTable<UncNumber>();
            table.Dock = DockStyle.Fill;
            tabPageTable.Controls.Clear();
            tabPageTable.Controls.Add(table);

            InitToolTips();
        }
        void InitToolTips() {
            ToolTip tt = new ToolTip();
            tt.SetToolTip(groupBoxAlgorithm, "Algorithm specifies one or multiple algorithm");
            tt.SetToolTip(nLengthValue, "Length (m) sets the value of the length / thickness of the sample in m.");
            tt.SetToolTip(nLengthUnc, "Length (m) sets the uncertainty (k=2) of the length / thickness of the sample in m.");
            tt.SetToolTip(nCutoffFrequency, "Cutoff Frequency (Hz) specifies the waveguide cutoff frequency in Hz.");
        }

        /// <summary>
        /// Updates the graphical user elements.
        /// </summary>
        void UpdateData(bool recompute) {
            // With recompute true, the caches are replaced by arrays of ndata nulls, so every
            // checked algorithm runs again. With false, only missing results are computed, such as
            // those of a newly checked algorithm. Results are appended per data set in algorithm
            // order, with a name list kept parallel to them.
            int ndata = NData;

            if (recompute) {
                m_nrw = new MaterialParamData<UncNumber>[ndata];
                m_nist = new MaterialParamData<UncNumber>[ndata];
                m_nni = new MaterialParamData<UncNumber>[ndata];
                m_direct = new MaterialParamData<UncNumber>[ndata];
            }
            double cutoffFreq = CutoffFrequency;
            List<string> resdataNames = new List<string>();
            List<MaterialParamData<UncNumber>> resdata = new List<MaterialParamData<UncNumber>>();
            int nNames = Names == null ? 0 : Names.Length;
            int nIds = Ids == null ? 0 : Ids.Length;
            // Per-set names are used only for two or more data sets with exactly one name each. A
            // single data set is labelled only by length and cutoff.
            bool withIndividualNames = ndata > 1 && ndata == nNames;

            bool[] algorithm = Algorithm;
            for (int i = 0; i < ndata; i++) {
                // Each set is passed to this check before any algorithm uses it.
                MaterialParamTools.CheckSParamData(this.Data[i]);
                // Without a matching ID a new GUID is drawn on every pass, so each recompute gives
                // the length a new identifier.
                Guid guid = i < nIds ? Ids[i] : Guid.NewGuid();
                // LengthUnc is an expanded uncertainty (k=2), halved here to a standard
                // uncertainty. For example, 0.0001 m becomes 0.00005 m, with an identifier derived
                // from the GUID.
                UncNumber length = UncHelper.CreateUncObject<UncNumber>(LengthValue, LengthUnc / 2.0, UncIdDefs.ComputeId(
                    guid, (ushort)TypeCategory.uncNumbers, (byte)TypeSubCategory.variable, 0u, 0u));
                // The label shows the expanded uncertainty exactly as entered.
                string addDataNames = "Length: " + AdvFormatter.ValueAndUnc2String(LengthValue, LengthUnc, "m", 3);
                // The cutoff appears in the label only when it is positive, so the default 0 omits
                // it, although 0 is still passed to the algorithms.
                if (CutoffFrequency > 0.0) { addDataNames += ", Cutoff Freq: " + AdvFormatter.Double2String(CutoffFrequency, "ff3", "Hz"); }
                string basicName = withIndividualNames ? Names[i] + ", " + addDataNames + ", " : addDataNames + ", ";
                string suffix = "";
                // Nicholson-Ross-Weir
                if (algorithm[0]) {
                    resdataNames.Add(basicName + "Nicholson-Ross-Weir" + suffix);
                    // Computed only when its slot is empty, so unchanged inputs reuse earlier
                    // results.
                    if (m_nrw[i] == null) { m_nrw[i] = MaterialParamTools.NicholsonRossWeir(this.Data[i], length, cutoffFreq); }
                    resdata.Add(m_nrw[i]);
                }
                // NIST Iterative
                if (algorithm[1]) {
                    resdataNames.Add(basicName + "NIST Iterative" + suffix);
                    // The extra arguments 1.0 and true are passed to the library as they stand.
                    if (m_nist[i] == null) { m_nist[i] = MaterialParamTools.NIST_Iterative(this.Data[i], length, cutoffFreq, 1.0, true); }
                    resdata.Add(m_nist[i]);
                }
                // New Non-Iterative
                if (algorithm[2]) {
                    resdataNames.Add(basicName + "New Non-Iterative" + suffix);
                    if (m_nni[i] == null) { m_nni[i] = MaterialParamTools.NewNonIterative(this.Data[i], length, cutoffFreq); }
                    resdata.Add(m_nni[i]);
                }
                // Direct
                if (algorithm[3]) {
                    resdataNames.Add(basicName + "Direct" + suffix);
                    // This algorithm takes no length, yet its cache is still cleared when the
                    // length changes.
                    if (m_direct[i] == null) { m_direct[i] = MaterialParamTools.Direct(this.Data[i], cutoffFreq); }
                    resdata.Add(m_direct[i]);
                }
            }
            // The graph receives every result. With two data sets and two checked algorithms it
            // gets four curves.
            graph.Data = resdata.ToArray();
            graph.Names = resdataNames.ToArray();

            // A single curve needs no legend.
            graph.LegendVisible = resdata.Count > 1;

            // The table shows only the first result, for example Nicholson-Ross-Weir of data set 0
            // when that box is checked. With no data or no checked algorithm it gets null and an
            // empty description.
            table.Data = resdata.Count > 0 ? resdata[0] : null;
            table.Description = resdataNames.Count > 0 ? resdataNames[0] : "";
        }
	    #endregion

        #region GUI updates

        private void bAlgorithm_CheckedChanged(object sender, EventArgs e) {
            // Toggling an algorithm does not change any input, so cached results stay valid.
            UpdateData(false);
        }

        private void nLengthValue_ValueChanged(object sender, EventArgs e) {
            // Every result depends on the length value, so the whole cache is recomputed.
            UpdateData(true);
        }

        private void nLengthUnc_ValueChanged(object sender, EventArgs e) {
            // The uncertainty feeds the length object used by the algorithms, so all results are
            // recomputed.
            UpdateData(true);
        }

        private void nCutoffFrequency_ValueChanged(object sender, EventArgs e) {
            // All four algorithms take the cutoff frequency, so every result is recomputed.
            UpdateData(true);
        }
        #endregion

        #region Dispose
	    /// <summary>
	    /// Disposes the resources used.
	    /// </summary>
	    protected override void Dispose( bool disposing ) {
	        // The components container is disposed only during explicit disposal, not from a
	        // finalizer.
	        if ( disposing && (components != null) ) {
                components.Dispose();
            }
            base.Dispose(disposing);
	    }
	    #endregion

        #region Windows Forms Designer generated code

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// This method is required for Windows Forms designer support.
        /// Do not change the method contents inside the source code editor. The Forms designer might
        /// not be able to load this method if it was changed manually.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GuiMaterialParamDataDialog));
            this.splitContainer1 = new Sellania.GuiControls.MySplitContainer();
            this.groupBoxAlgorithm = new System.Windows.Forms.GroupBox();
            this.bDirect = new System.Windows.Forms.CheckBox();
            this.bNewNonIterative = new System.Windows.Forms.CheckBox();
            this.bNicholsonRossWeir = new System.Windows.Forms.CheckBox();
            this.bNIST_Iterative = new System.Windows.Forms.CheckBox();
            this.labelLengthUnc = new System.Windows.Forms.Label();
            this.nLengthUnc = new Sellania.GuiControls.MyNumericEdit();
            this.nCutoffFrequency = new Sellania.GuiControls.MyNumericEdit();
            this.labelCutoffFrequency = new System.Windows.Forms.Label();
            this.labelLengthValue = new System.Windows.Forms.Label();
            this.nLengthValue = new Sellania.GuiControls.MyNumericEdit();
            this.tabControl1 = new Sellania.GuiControls.MyTabControl2();
            this.tabPageGraph = new System.Windows.Forms.TabPage();
            this.tabPageTable = new System.Windows.Forms.TabPage();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxAlgorithm.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.groupBoxAlgorithm);
            this.splitContainer1.Panel1.Controls.Add(this.labelLengthUnc);
            this.splitContainer1.Panel1.Controls.Add(this.nLengthUnc);
            this.splitContainer1.Panel1.Controls.Add(this.nCutoffFrequency);
            this.splitContainer1.Panel1.Controls.Add(this.labelCutoffFrequency);
            this.splitContainer1.Panel1.Controls.Add(this.labelLengthValue);
            this.splitContainer1.Panel1.Controls.Add(this.nLengthValue);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(904, 561);
            this.splitContainer1.SplitterDistance = 56;
            this.splitContainer1.TabIndex = 0;
            // 
            // groupBoxAlgorithm
            // 
            this.groupBoxAlgorithm.Controls.Add(this.bDirect);
            this.groupBoxAlgorithm.Controls.Add(this.bNewNonIterative);
            this.groupBoxAlgorithm.Controls.Add(this.bNicholsonRossWeir);
            this.groupBoxAlgorithm.Controls.Add(this.bNIST_Iterative);
            this.groupBoxAlgorithm.Location = new System.Drawing.Point(8, 8);
            this.groupBoxAlgorithm.Name = "groupBoxAlgorithm";
            this.groupBoxAlgorithm.Padding = new System.Windows.Forms.Padding(3, 5, 3, 3);
            this.groupBoxAlgorithm.Size = new System.Drawing.Size(432, 40);
            this.groupBoxAlgorithm.TabIndex = 0;
            this.groupBoxAlgorithm.TabStop = false;
            this.groupBoxAlgorithm.Text = "Algorithm";
            // 
            // bDirect
            // 
            this.bDirect.AutoSize = true;
            this.bDirect.Location = new System.Drawing.Point(368, 18);
            this.bDirect.Name = "bDirect";
            this.bDirect.Size = new System.Drawing.Size(54, 17);
            this.bDirect.TabIndex = 3;
            this.bDirect.Text = "Direct";
            this.bDirect.UseVisualStyleBackColor = true;
            this.bDirect.CheckedChanged += new System.EventHandler(this.bAlgorithm_CheckedChanged);
            // 
            // bNewNonIterative
            // 
            this.bNewNonIterative.AutoSize = true;
            this.bNewNonIterative.Location = new System.Drawing.Point(248, 18);
            this.bNewNonIterative.Name = "bNewNonIterative";
            this.bNewNonIterative.Size = new System.Drawing.Size(112, 17);
            this.bNewNonIterative.TabIndex = 2;
            this.bNewNonIterative.Text = "New Non-Iterative";
            this.bNewNonIterative.UseVisualStyleBackColor = true;
            this.bNewNonIterative.CheckedChanged += new System.EventHandler(this.bAlgorithm_CheckedChanged);
            // 
            // bNicholsonRossWeir
            // 
            this.bNicholsonRossWeir.AutoSize = true;
            this.bNicholsonRossWeir.Location = new System.Drawing.Point(8, 18);
            this.bNicholsonRossWeir.Name = "bNicholsonRossWeir";
            this.bNicholsonRossWeir.Size = new System.Drawing.Size(125, 17);
            this.bNicholsonRossWeir.TabIndex = 0;
            this.bNicholsonRossWeir.Text = "Nicholson-Ross-Weir";
            this.bNicholsonRossWeir.UseVisualStyleBackColor = true;
            this.bNicholsonRossWeir.CheckedChanged += new System.EventHandler(this.bAlgorithm_CheckedChanged);
            // 
            // bNIST_Iterative
            // 
            this.bNIST_Iterative.AutoSize = true;
            this.bNIST_Iterative.Location = new System.Drawing.Point(144, 18);
            this.bNIST_Iterative.Name = "bNIST_Iterative";
            this.bNIST_Iterative.Size = new System.Drawing.Size(92, 17);
            this.bNIST_Iterative.TabIndex = 1;
            this.bNIST_Iterative.Text = "NIST Iterative";
            this.bNIST_Iterative.UseVisualStyleBackColor = true;
            this.bNIST_Iterative.CheckedChanged += new System.EventHandler(this.bAlgorithm_CheckedChanged);
            // 
            // labelLengthUnc
            // 
            this.labelLengthUnc.AutoSize = true;
            this.labelLengthUnc.Location = new System.Drawing.Point(592, 8);
            this.labelLengthUnc.Name = "labelLengthUnc";
            this.labelLengthUnc.Size = new System.Drawing.Size(102, 13);
            this.labelLengthUnc.TabIndex = 3;
            this.labelLengthUnc.Text = "U(Length) (m) (k\u205F=\u205F2)";
            // 
            // nLengthUnc
            // 
            this.nLengthUnc.Format = "ee3";
            this.nLengthUnc.Increment = 0.0001D;
            this.nLengthUnc.Location = new System.Drawing.Point(592, 24);
            this.nLengthUnc.MaxValue = double.PositiveInfinity;
            this.nLengthUnc.MinValue = 0;
            this.nLengthUnc.Name = "nLengthUnc";
            this.nLengthUnc.Size = new System.Drawing.Size(120, 20);
            this.nLengthUnc.TabIndex = 4;
            this.nLengthUnc.Value = 0.0001D;
            this.nLengthUnc.ValueChanged += new System.EventHandler(this.nLengthUnc_ValueChanged);
            // 
            // nCutoffFrequency
            // 
            this.nCutoffFrequency.Format = "ee3";
            this.nCutoffFrequency.Increment = 1000000000D;
            this.nCutoffFrequency.Location = new System.Drawing.Point(728, 24);
            this.nCutoffFrequency.MaxValue = double.PositiveInfinity;
            this.nCutoffFrequency.MinValue = 0;
            this.nCutoffFrequency.Name = "nCutoffFrequency";
            this.nCutoffFrequency.Size = new System.Drawing.Size(120, 20);
            this.nCutoffFrequency.TabIndex = 6;
            this.nCutoffFrequency.Value = 0D;
            this.nCutoffFrequency.ValueChanged += new System.EventHandler(this.nCutoffFrequency_ValueChanged);
            // 
            // labelCutoffFrequency
            // 
            this.labelCutoffFrequency.AutoSize = true;
            this.labelCutoffFrequency.Location = new System.Drawing.Point(728, 8);
            this.labelCutoffFrequency.Name = "labelCutoffFrequency";
            this.labelCutoffFrequency.Size = new System.Drawing.Size(110, 13);
            this.labelCutoffFrequency.TabIndex = 5;
            this.labelCutoffFrequency.Text = "Cutoff Frequency (Hz)";
            // 
            // labelLengthValue
            // 
            this.labelLengthValue.AutoSize = true;
            this.labelLengthValue.Location = new System.Drawing.Point(456, 8);
            this.labelLengthValue.Name = "labelLengthValue";
            this.labelLengthValue.Size = new System.Drawing.Size(57, 13);
            this.labelLengthValue.TabIndex = 1;
            this.labelLengthValue.Text = "Length (m)";
            // 
            // nLengthValue
            // 
            this.nLengthValue.Format = "ee3";
            this.nLengthValue.Increment = 0.001D;
            this.nLengthValue.Location = new System.Drawing.Point(456, 24);
            this.nLengthValue.MaxValue = double.PositiveInfinity;
            this.nLengthValue.MinValue = 0;
            this.nLengthValue.Name = "nLengthValue";
            this.nLengthValue.Size = new System.Drawing.Size(120, 20);
            this.nLengthValue.TabIndex = 2;
            this.nLengthValue.Value = 0.001D;
            this.nLengthValue.ValueChanged += new System.EventHandler(this.nLengthValue_ValueChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageGraph);
            this.tabControl1.Controls.Add(this.tabPageTable);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(904, 501);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageGraph
            // 
            this.tabPageGraph.Location = new System.Drawing.Point(4, 22);
            this.tabPageGraph.Name = "tabPageGraph";
            this.tabPageGraph.Size = new System.Drawing.Size(896, 475);
            this.tabPageGraph.TabIndex = 0;
            this.tabPageGraph.Text = "Graph";
            this.tabPageGraph.UseVisualStyleBackColor = true;
            // 
            // tabPageTable
            // 
            this.tabPageTable.Location = new System.Drawing.Point(4, 22);
            this.tabPageTable.Name = "tabPageTable";
            this.tabPageTable.Size = new System.Drawing.Size(896, 475);
            this.tabPageTable.TabIndex = 1;
            this.tabPageTable.Text = "Table";
            this.tabPageTable.UseVisualStyleBackColor = true;
            // 
            // GuiMaterialParamDataDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(904, 561);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.Name = "GuiMaterialParamDataDialog";
            this.Text = "Material Parameters";
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxAlgorithm.ResumeLayout(false);
            this.groupBoxAlgorithm.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        private MySplitContainer splitContainer1;
        private MyTabControl2 tabControl1;
        private TabPage tabPageGraph;
        private TabPage tabPageTable;
        private MyNumericEdit nCutoffFrequency;
        private Label labelCutoffFrequency;
        private Label labelLengthValue;
        private MyNumericEdit nLengthValue;
        private Label labelLengthUnc;
        private MyNumericEdit nLengthUnc;
        /// <summary>
        /// These four boxes are read and written as the Algorithm flags; all share one
        /// CheckedChanged handler.
        /// </summary>
        private System.Windows.Forms.CheckBox bNewNonIterative;
        private System.Windows.Forms.CheckBox bNicholsonRossWeir;
        private System.Windows.Forms.CheckBox bNIST_Iterative;
        private System.Windows.Forms.GroupBox groupBoxAlgorithm;
        private CheckBox bDirect;

        #endregion
	}
}
