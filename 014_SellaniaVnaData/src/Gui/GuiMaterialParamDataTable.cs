/*
 * A WinForms user control that shows a MaterialParamData<T> in a read-only numeric grid, with
 * toolbar combos for frequency unit, numeric format and uncertainty mode. Assigning Data, changing
 * the frequency unit or uncertainty mode, or changing the checked influence IDs while uncertainty
 * is shown all call UpdateTable. Changing the numeric format only pushes the new format string to
 * the grid. A double-click maps the clicked grid cell back into formatted_data and opens a modal
 * uncertainty budget for UncNumber values. Saving and copying go through the grid and run only
 * when the data, its frequency, its permittivity and its permeability are all non-null.
 */
namespace Sellania.Vna.Data.Gui
{
    using Sellania.GuiControls;
    using Sellania.UncLib.Core.Interface;
    using Sellania.UncLib.LinProp.Gui;
    using Sellania.Vna.Data.MaterialParameters;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    public partial class GuiMaterialParamDataTable<T> : UserControl where T : IRealNumber<T>, new()
    {
        private string filename;
        /// <summary>
        /// Column header strings; the double-click handler reads them by grid column index, where
        /// column 0 is frequency and, with uncertainty shown, parameter i's value column is 2*i+1.
        /// </summary>
        private List<string> header_text;
        private List<RoundMode> round_modes;
        /// <summary>
        /// Indexed as [frequency row][parameter]; the double-click handler treats the length of row
        /// 0 as the parameter count for every row.
        /// </summary>
        private T[][] formatted_data;
        private List<VnaDataFormat> columns_format;
        /// <summary>
        /// Items for the numeric format combo; that combo is not a DropDownList, so its Text can
        /// also hold a format string typed by the user.
        /// </summary>
        private static string[] NumericFormats = new string[] { "f2", "f3", "f6", "f9", "e3", "e6", "e9", "ee3", "g5", "0.000", "0.000e+00" };

        private MaterialParamData<T> data = new MaterialParamData<T>();
        private string rootPath = "";
        private string[] magnitudeItems = EnumTools.GetNames(typeof(VnaDataMagFormat));
        private bool updating;

        public GuiMaterialParamDataTable()
        {
            InitializeComponent();
            // Init fills and selects the combos that InitializeComponent creates, so it must run
            // second.
            Init();
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private MyToolStrip toolStrip1;
        private NumericTable numericTable1;
        private ToolStripLabel labelUnc;
        private ToolStripComboBox cUnc;
        private GuiDropDownUncIdDefs ddUncIdDefs;
        private MyToolStrip toolStrip2;
        private ToolStripLabel labelFreq;
        private ToolStripComboBox cFreq;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripLabel labelNumericFormat;
        private ToolStripComboBox cNumericFormat;
        private ToolStripButton bSaveTable;
        private Panel panel;
        private ToolStripButton bSaveData;
        private ToolStripButton bCopyTable;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripLabel labelDescription;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolStrip1 = new MyToolStrip();
            this.labelFreq = new ToolStripLabel();
            this.cFreq = new ToolStripComboBox();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.labelNumericFormat = new ToolStripLabel();
            this.cNumericFormat = new ToolStripComboBox();
            this.toolStripSeparator6 = new ToolStripSeparator();
            this.labelUnc = new ToolStripLabel();
            this.cUnc = new ToolStripComboBox();
            this.ddUncIdDefs = new GuiDropDownUncIdDefs();
            this.toolStripSeparator7 = new ToolStripSeparator();
            this.bSaveData = new ToolStripButton();
            this.bSaveTable = new ToolStripButton();
            this.bCopyTable = new ToolStripButton();
            this.numericTable1 = new NumericTable();
            this.toolStrip2 = new MyToolStrip();
            this.labelDescription = new ToolStripLabel();
            this.panel = new Panel();
            this.toolStrip1.SuspendLayout();
            this.numericTable1.BeginInit();
            this.toolStrip2.SuspendLayout();
            this.panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.labelFreq,
            this.cFreq,
            this.toolStripSeparator4,
            this.labelNumericFormat,
            this.cNumericFormat,
            this.toolStripSeparator6,
            this.labelUnc,
            this.cUnc,
            this.ddUncIdDefs,
            this.toolStripSeparator7,
            this.bSaveData,
            this.bSaveTable,
            this.bCopyTable});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // labelFreq
            // 
            this.labelFreq.Name = "labelFreq";
            this.labelFreq.Size = new System.Drawing.Size(33, 22);
            this.labelFreq.Text = "Freq:";
            // 
            // cFreq
            // 
            this.cFreq.AutoSize = false;
            this.cFreq.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cFreq.Name = "cFreq";
            this.cFreq.Size = new System.Drawing.Size(50, 23);
            this.cFreq.SelectedIndexChanged += new EventHandler(this.cFreq_SelectedIndexChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // labelNumericFormat
            // 
            this.labelNumericFormat.Name = "labelNumericFormat";
            this.labelNumericFormat.Size = new System.Drawing.Size(97, 22);
            this.labelNumericFormat.Text = "Numeric Format:";
            // 
            // cNumericFormat
            // 
            this.cNumericFormat.MaxDropDownItems = 12;
            this.cNumericFormat.Name = "cNumericFormat";
            this.cNumericFormat.Size = new System.Drawing.Size(80, 25);
            this.cNumericFormat.TextChanged += new EventHandler(this.cNumericFormat_TextChanged);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // labelUnc
            // 
            this.labelUnc.Name = "labelUnc";
            this.labelUnc.Size = new System.Drawing.Size(31, 22);
            this.labelUnc.Text = "Unc:";
            // 
            // cUnc
            // 
            this.cUnc.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cUnc.Name = "cUnc";
            this.cUnc.Size = new System.Drawing.Size(75, 25);
            this.cUnc.SelectedIndexChanged += new EventHandler(this.cUnc_SelectedIndexChanged);
            // 
            // ddUncIdDefs
            // 
            this.ddUncIdDefs.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.ddUncIdDefs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ddUncIdDefs.Name = "ddUncIdDefs";
            this.ddUncIdDefs.Size = new System.Drawing.Size(34, 22);
            this.ddUncIdDefs.Text = "All";
            this.ddUncIdDefs.CheckedUncIdDefsChanged += new EventHandler(this.guiDropDownUncIdDefs1_CheckedUncIdDefsChanged);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
            // 
            // bSaveData
            // 
            this.bSaveData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bSaveData.Name = "bSaveData";
            this.bSaveData.Size = new System.Drawing.Size(62, 22);
            this.bSaveData.Text = "Save Data";
            this.bSaveData.Click += new EventHandler(this.bSaveData_Click);
            // 
            // bSaveTable
            // 
            this.bSaveTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bSaveTable.Name = "bSaveTable";
            this.bSaveTable.Size = new System.Drawing.Size(66, 22);
            this.bSaveTable.Text = "Save Table";
            this.bSaveTable.Click += new EventHandler(this.bSaveTable_Click);
            // 
            // bCopyTable
            // 
            this.bCopyTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bCopyTable.Name = "bCopyTable";
            this.bCopyTable.Size = new System.Drawing.Size(70, 22);
            this.bCopyTable.Text = "Copy Table";
            this.bCopyTable.Click += new EventHandler(this.bCopyTable_Click);
            // 
            // numericTable1
            // 
            this.numericTable1.AllowUserToResizeColumns = false;
            this.numericTable1.AllowUserToResizeRows = false;
            this.numericTable1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.numericTable1.Dock = DockStyle.Fill;
            this.numericTable1.Header = new string[0];
            this.numericTable1.Location = new System.Drawing.Point(0, 0);
            this.numericTable1.Name = "numericTable1";
            this.numericTable1.NumericFormat = "";
            this.numericTable1.ReadOnly = true;
            this.numericTable1.RoundModes = new RoundMode[0];
            this.numericTable1.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.numericTable1.Size = new System.Drawing.Size(800, 550);
            this.numericTable1.SortMode = DataGridViewColumnSortMode.Automatic;
            this.numericTable1.TabIndex = 0;
            this.numericTable1.CellDoubleClick += new DataGridViewCellEventHandler(this.numericTable1_CellDoubleClick);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new ToolStripItem[] {
            this.labelDescription});
            this.toolStrip2.Location = new System.Drawing.Point(0, 25);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(800, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // labelDescription
            // 
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(67, 22);
            this.labelDescription.Text = "Description";
            // 
            // panel
            // 
            this.panel.Controls.Add(this.numericTable1);
            this.panel.Dock = DockStyle.Fill;
            this.panel.Location = new System.Drawing.Point(0, 50);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(800, 550);
            this.panel.TabIndex = 3;
            // 
            // GuiMaterialParameterDataTable
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.toolStrip2);
            this.Controls.Add(this.toolStrip1);
            this.Name = "GuiMaterialParameterDataTable";
            this.Size = new System.Drawing.Size(800, 600);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.numericTable1.EndInit();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Component Designer generated code.

        private void InitToolTips()
        {
            this.cUnc.ToolTipText =
                "Unc sets the uncertainty mode to None, Standard or U95.\r\n\r\n" +
                "- None hides the uncertainty.\r\n\r\n" +
                "- Standard shows the standard uncertainty. In a scalar case this means 68% coverage and k=1.\r\n" +
                "In a two dimensional case this means 39% coverage and k=1.\r\n\r\n" +
                "- U95 shows the expanded uncertainty. In a scalar case this means 95% coverage and k=2.\r\n" +
                "In a two dimensional case this means 95% coverage and k=2.45.";

            this.cFreq.ToolTipText = "Freq sets the frequency format to Hz, kHz, MHz, GHz or THz";

            this.cNumericFormat.ToolTipText = "Numeric Format sets the numeric format.";

            this.bSaveTable.ToolTipText = "Save Table saves the current formatted data in a file. \r\n\r\nSupported file formats are:\r\n  - Text (*.txt)\r\n  - LaTeX (*.tex)";

            this.bCopyTable.ToolTipText = "Copy Table copies the current formatted data to the clipboard.";
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RootPath
        {
            get => rootPath;
            set => rootPath = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MaterialParamData<T> Data
        {
            get => data;
            // Every assignment rebuilds the table at once with the current unit, uncertainty mode
            // and checked IDs.
            set
            {
                data = value;
                UpdateTable();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FileName
        {
            get => filename;
            set => filename = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Description
        {
            get => labelDescription.Text;
            set => labelDescription.Text = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaDataFreqFormat FreqFormat
        {
            // The selected index is cast straight to the enum, so the combo items must stay in
            // enum declaration order, as Init builds them; with no selection this yields -1.
            get => (VnaDataFreqFormat)this.cFreq.SelectedIndex;

            set
            {
                // The index is assigned only when it differs; an actual change raises
                // SelectedIndexChanged, which rebuilds the table.
                if (cFreq.SelectedIndex != (int)value)
                {
                    cFreq.SelectedIndex = (int)value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string NumericFormat
        {
            get => this.cNumericFormat.Text;

            set
            {
                // Setting Text raises TextChanged, which copies the format to the grid.
                if (cNumericFormat.Text != value)
                {
                    cNumericFormat.Text = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaDataUncFormat UncFormat
        {
            // Same index-to-enum cast as FreqFormat, relying on Init filling cUnc from
            // Enum.GetNames.
            get => (VnaDataUncFormat)this.cUnc.SelectedIndex;

            set
            {
                if (cUnc.SelectedIndex != (int)value)
                {
                    cUnc.SelectedIndex = (int)value;
                }
            }
        }

        public ushort[] CheckedUncIdDefs => ddUncIdDefs.CheckedUncIdDefs;

        #region Private methods

        private void Init()
        {
            // Initiatilizse images
            bSaveData.Image = HighDPIIcons.Save;
            bSaveTable.Image = HighDPIIcons.SaveAsText;
            bCopyTable.Image = HighDPIIcons.Copy;

            bSaveData.Visible = false;

            // Updating combo boxes.

            this.cFreq.Items.Clear();
            cFreq.Items.AddRange(Enum.GetNames(typeof(VnaDataFreqFormat)));
            // Selecting MHz here raises SelectedIndexChanged, so the table is first built during
            // construction from the default empty data.
            this.FreqFormat = VnaDataFreqFormat.MHz;

            this.cNumericFormat.Items.Clear();
            cNumericFormat.Items.AddRange(NumericFormats);
            // Raises TextChanged, so the grid starts with the "f3" format.
            this.cNumericFormat.Text = "f3";

            this.cUnc.Items.Clear();
            cUnc.Items.AddRange(Enum.GetNames(typeof(VnaDataUncFormat)));
            this.UncFormat = VnaDataUncFormat.None;

            // Init tool tips

            InitToolTips();
        }

        /// <summary>
        /// Gates Save Table, Copy Table, SaveTextFile and SaveLaTexFile; each does nothing when
        /// this is false.
        /// </summary>
        private bool ExportEnabled =>
            (data != null)
            && (data.Frequency != null)
            && (data.RelativePermittivity != null)
            && (data.RelativePermeability != null);

        private void UpdateNumericFormat() => numericTable1.NumericFormat = this.NumericFormat;

        /// <summary>
        /// Uses the current uncertainty mode and only the influence IDs checked in the drop-down.
        /// </summary>
        private double GetUncertainty(T d) => VnaDataMath.GetUncertainty(d, UncFormat, CheckedUncIdDefs);
        #endregion Private methods

        #region Event handles

        private void cFreq_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTable();
        }

        private void cNumericFormat_TextChanged(object sender, EventArgs e) => UpdateNumericFormat();

        private void cUnc_SelectedIndexChanged(object sender, EventArgs e) => UpdateTable();

        private void guiDropDownUncIdDefs1_CheckedUncIdDefsChanged(object sender, EventArgs e)
        {
            // The checked IDs only affect displayed uncertainty, so no rebuild is needed when the
            // mode is None.
            if (UncFormat != VnaDataUncFormat.None)
            {
                UpdateTable();
            }
        }

        private void numericTable1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (formatted_data != null)
            {
                int f = formatted_data is null ? 0: formatted_data.Length;
                // Both counts fall to zero on an empty array, which makes the bounds check below
                // reject every click.
                int parameter = f > 0 ? formatted_data[0].Length : 0;

                // The grid may be sorted, so the clicked row's own table row gives the data index.
                int freq = e.RowIndex < 0 ? e.RowIndex : numericTable1.DataTableSource.Rows.IndexOf((numericTable1.Rows[e.RowIndex].DataBoundItem as System.Data.DataRowView)?.Row);
                int i;

                // With uncertainty shown each parameter takes two columns, value then uncertainty,
                // after the frequency column. Column 3 gives (3-1)/2 = 1 and column 4 gives 1 too,
                // so both cells open parameter 1; without uncertainty, column 2 gives 1.
                if (UncFormat != VnaDataUncFormat.None && e.ColumnIndex > 0)
                {
                    i = (e.ColumnIndex - 1) / 2;
                }
                else
                {
                    // Column 0, the frequency column, lands here in either mode and gives -1.
                    i = e.ColumnIndex - 1;
                }

                // Rejects the header row (negative row index), the frequency column and any index
                // beyond formatted_data.
                if (0 <= freq && freq < f && 0 <= i && i < parameter)
                {
                    T d = formatted_data[freq][i];
                    // Only values of type UncNumber carry a budget; any other T makes the
                    // double-click do nothing.
                    if (d is Sellania.UncLib.LinProp.UncNumber x)
                    {
                        string freq_unit = FreqFormat.ToString();

                        // Taken from the grid's displayed text, so the title shows the frequency
                        // in the unit currently chosen.
                        string freq_txt = (string)numericTable1.Rows[e.RowIndex].Cells[0].FormattedValue + " " + freq_unit;
                        string parameter_txt;
                        if (UncFormat != VnaDataUncFormat.None)
                        {
                            // Uses the value column's header; newlines become spaces and "Value"
                            // is removed to leave the parameter name.
                            parameter_txt = header_text[2 * i + 1].Replace('\n', ' ').Replace("Value", "");
                        }
                        else
                        {
                            parameter_txt = header_text[i + 1].Replace('\n', ' ').Replace("Value", "");
                        }

                        GuiUncBudget control = new GuiUncBudget();
                        control.Dock = DockStyle.Fill;
                        // Lets the budget view turn influence IDs into readable names.
                        control.UnknownIdDecoder = UncIdDefs.GetInfluenceInfo2;
                        control.Value = x;

                        Form r = new MyForm
                        {
                            Controls = { control},
                            Text = "Frequency: " + freq_txt + ", Parameter: " + parameter_txt,
                            Size = new System.Drawing.Size(HighDPI.ScaleValueX(640), HighDPI.ScaleValueY(480)),
                            StartPosition = FormStartPosition.CenterParent,
                            MinimizeBox = false,
                            ShowIcon = true,
                            Icon = Sellania.GuiControls.Properties.Resources.ShowDetails1,
                            ShowInTaskbar = false
                        };

                        // Modal; the control is blocked until the dialog is closed.
                        r.ShowDialog();
                    }
                }
            }
        }

        private void bSaveData_Click(object sender, EventArgs e)
        {
        }

        private void bSaveTable_Click(object sender, EventArgs e)
        {
            if (this.ExportEnabled)
            {
                // Saves to the path set through FileName.
                numericTable1.Save(filename);
            }
        }

        private void bCopyTable_Click(object sender, EventArgs e)
        {
            if (ExportEnabled)
            {
                int nRow = numericTable1.RowCount;
                int nCol = numericTable1.ColumnCount;

                // Backup current selected cells
                bool[,] selected = new bool[nRow, nCol];

                // Records each cell's selection and then selects every cell, because
                // CopyWithHeader copies the selected cells and the whole table is wanted.
                for (int i = 0; i < nRow; i++)
                {
                    for (int j = 0; j < nCol; j++)
                    {
                        selected[i, j] = this.numericTable1.Rows[i].Cells[j].Selected;
                        this.numericTable1.Rows[i].Cells[j].Selected = true;
                    }
                }

                // Copy all selected:
                numericTable1.CopyWithHeader();

                // Restore saved setting.
                for (int i = 0; i < nRow; i++)
                {
                    for (int j = 0; j < nCol; j++)
                    {
                        // Restores the user's own selection, so copying leaves the grid looking as
                        // it did.
                        this.numericTable1.Rows[i].Cells[j].Selected = selected[i, j];
                    }
                }
            }
        }

        public void SaveTextFile(string fp)
        {
            // Callable from outside; nothing is written when ExportEnabled is false.
            if (this.ExportEnabled)
            {
                numericTable1.SaveTextFile(fp);
            }
        }

        public void SaveLaTexFile(string fp)
        {
            // Same gate as SaveTextFile; nothing is written when ExportEnabled is false.
            if (this.ExportEnabled)
            {
                numericTable1.SaveLaTexFile(fp);
            }
        }

        #endregion Event handles
    }
}
