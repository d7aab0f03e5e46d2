/*
 * Shows a rectangular grid of doubles in a data grid whose backing DataTable comes from the base
 * class's DataTableSource. Header and Data reshape that table through AddRemoveRowsAndColumns,
 * which unbinds the grid, adds or drops typed columns and rows, rebinds, and resets column widths.
 * Both setters raise the inherited edit flag around the change. Display goes through
 * OnCellFormatting, which formats each value with the shared NumericFormat and the per-column
 * RoundModes via AdvFormatter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;

namespace Sellania.GuiControls
{
    public class NumericTable : AdvDataGridView
    {
        private DataTable table { get { return DataTableSource; } }
        /// <summary>
        /// The array length also sets the column count, so a shorter array removes trailing
        /// columns, while the row count is kept.
        /// </summary>
        public string[] Header
        {
            get { return headerText; }
            set
            {
                edit = true;
                headerText = value;
                AddRemoveRowsAndColumns(table.Rows.Count, headerText.Length);
                UpdateHeaderText();
                edit = false;
            }
        }
        /// <summary>
        /// Starts empty so OnColumnAdded and UpdateHeaderText can index it before any header is
        /// set.
        /// </summary>
        private string[] headerText = new string[0];
        private DataGridViewColumnSortMode sortMode;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double[,] Data
        {
            get
            {
                // Copies into a new array; null or DBNull cells become NaN, and other cells are
                // unboxed, so they must hold a double. Example: a 2 by 3 table with an empty cell
                // at row 1, column 2 gives data[1,2] = NaN.
                int n1 = table.Rows.Count;
                int n2 = table.Columns.Count;
                double[,] data = new double[n1, n2];
                for (int r = 0; r < n1; r++)
                {
                    for (int c = 0; c < n2; c++)
                    {
                        object o = table.Rows[r].ItemArray[c];
                        if (o != null && o != DBNull.Value)
                        {
                            data[r, c] = (double)o;
                        }
                        else
                        {
                            data[r, c] = Double.NaN;
                        }
                    }
                }
                return data;
            }
            set
            {
                edit = true;
                // Reshapes first; if the row count differs, all rows are recreated empty, and
                // every row is then overwritten, so no old value survives. Example: a 3 by 2 array
                // on an empty table creates columns data0 and data1 and three rows.
                int n1 = value.GetLength(0);
                int n2 = value.GetLength(1);
                AddRemoveRowsAndColumns(n1, n2);
                for (int r = 0; r < n1; r++)
                {
                    object[] values = new object[n2];
                    for (int c = 0; c < n2; c++)
                    {
                        values[c] = value[r, c];
                    }
                    table.Rows[r].ItemArray = values;
                }
                AutoSizeColumnHeaders();
                edit = false;
            }
        }
        /// <summary>
        /// Stored so that columns the grid creates later get the same mode in OnColumnAdded;
        /// setting it also updates every existing column.
        /// </summary>
        public DataGridViewColumnSortMode SortMode
        {
            get { return sortMode; }
            set
            {
                sortMode = value;
                foreach (DataGridViewColumn column in Columns)
                {
                    column.SortMode = value;
                }
            }
        }
        /// <summary>
        /// Last format that passed validation; it starts empty and is the fallback when a new
        /// format fails.
        /// </summary>
        private string lastNumericFormat = "";
        public string NumericFormat
        {
            get { return DefaultCellStyle.Format; }
            set
            {
                // Formats zero with the candidate as a test; if AdvFormatter throws, the setter
                // calls itself with the last accepted format, so the bad string is dropped
                // silently.
                try
                {
                    AdvFormatter.Double2String(0, value);
                    DefaultCellStyle.Format = value;
                    lastNumericFormat = value;
                }
                catch (Exception)
                {
                    NumericFormat = lastNumericFormat;
                    return;
                }
            }
        }
        private RoundMode[] roundModes = new RoundMode[0];
        public RoundMode[] RoundModes
        {
            get { return roundModes; }
            set
            {
                // Re-applies the last accepted format through NumericFormat after storing the
                // modes; the modes themselves are read per cell in OnCellFormatting.
                roundModes = value;
                NumericFormat = lastNumericFormat;
            }
        }
        private int defaultColumnWidth = HighDPI.ScaleValueXFontSize(100); 
        public NumericTable()
        {
            Init();
        }
        /// <summary>
        /// Users cannot resize rows or columns, since widths are managed in code below; header
        /// height follows its text, row headers align left and numbers align right.
        /// </summary>
        private void Init()
        {
            AllowUserToResizeColumns = false;
            AllowUserToResizeRows = false;
            ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            RowHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            this.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }
        /// <summary>
        /// Names only existing columns; surplus names wait for OnColumnAdded, and columns without a
        /// name keep their generated one.
        /// </summary>
        private void UpdateHeaderText()
        {
            int n1 = Columns.Count;
            int n2 = headerText.Length;
            int n = Math.Min(n1, n2);
            for (int i = 0; i < n; i++)
            {
                Columns[i].HeaderText = headerText[i];
            }
            AutoSizeColumnHeaders();
        }
        private void AddRemoveRowsAndColumns(int n1, int n2)
        {
            // Does nothing when the shape already matches, so values and widths are kept.
            if (n1 != table.Rows.Count || n2 != table.Columns.Count)
            {
                // The grid is unbound while the schema changes and rebound afterward, so it builds
                // its columns from the final schema, each one passing through OnColumnAdded.
                DataSource = null;
                // With zero requested columns the table is emptied completely, rows included; any
                // rows requested by n1 are then added without columns.
                if (n2 == 0 && table.Columns.Count > 0)
                {
                    table.Clear();
                    table.Rows.Clear();
                    table.Columns.Clear();
                }
                else if (table.Columns.Count < n2)
                {
                    // Numbering continues: a 2-column table asked for 4 gets data2 and data3 in
                    // array slots 0 and 1; their cells are DBNull until set.
                    DataColumn[] newColumns = new DataColumn[n2 - table.Columns.Count];
                    for (int i = table.Columns.Count; i < n2; i++)
                    {
                        newColumns[i - table.Columns.Count] = new DataColumn("data" + i.ToString(), typeof(Double));
                    }
                    table.Columns.AddRange(newColumns);
                }
                else if (table.Columns.Count > n2)
                {
                    // Removes from the end so that the lower indexes stay valid.
                    for (int i = table.Columns.Count - 1; i >= n2; i--)
                    {
                        table.Columns.RemoveAt(i);
                    }
                }
                // Any change in row count discards all rows and adds n1 empty ones.
                if (n1 != table.Rows.Count)
                {
                    table.Rows.Clear();
                    for (int i = 0; i < n1; i++)
                    {
                        table.Rows.Add(table.NewRow());
                    }
                }
                DataSource = table;
                FixHighDPIColumnWidth();
            }
        }
        /// <summary>
        /// Runs for each column the grid creates, including on every rebind, so sort mode, equal
        /// fill weight and header text by position survive a reshape.
        /// </summary>
        protected override void OnColumnAdded(DataGridViewColumnEventArgs e)
        {
            base.OnColumnAdded(e);
            e.Column.SortMode = sortMode;
            e.Column.FillWeight = 1;
            int index = Columns.IndexOf(e.Column);
            if (index < headerText.Length)
            {
                e.Column.HeaderText = headerText[index];
            }
        }
        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            base.OnCellFormatting(e);
            if (e.Value != null && e.Value != DBNull.Value)
            {
                try
                {
                    double value = (double)e.Value;
                    // A null roundModes array, or a column past its end, uses RoundMode.Round.
                    RoundMode roundMode = RoundMode.Round;
                    if (roundModes != null)
                    {
                        int index = e.ColumnIndex;
                        if (index < roundModes.Length)
                        {
                            roundMode = roundModes[index];
                        }
                    }
                    e.Value = AdvFormatter.Double2String(value, e.CellStyle.Format, roundMode);
                    e.FormattingApplied = true;
                }
                catch
                {
                    // A non-double value or a rejected format leaves FormattingApplied false, so
                    // the grid uses its own formatting.
                    e.FormattingApplied = false;
                }
            }
        }
        private void FixHighDPIColumnWidth()
        {
            // Only above 96 DPI with no auto-size mode; the layout is suspended so that all width
            // changes are applied in one pass.
            if (HighDPI.DpiX > 96 && AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None)
            {
                this.SuspendLayout();
                for (int i = 0; i < Columns.Count; i++)
                {
                    Columns[i].Width = defaultColumnWidth;
                }
                this.ResumeLayout();
            }
        }
        private void AutoSizeColumnHeaders()
        {
            // The header's preferred width wins when it exceeds the default: with a default of
            // 100, a header needing 140 gives 140, and one needing 60 gives 100.
            if (AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.None)
            {
                this.SuspendLayout();
                for (int i = 0; i < Columns.Count; i++)
                {
                    int requiredWidth = Columns[i].GetPreferredWidth(DataGridViewAutoSizeColumnMode.ColumnHeader, true);
                    if (requiredWidth > defaultColumnWidth)
                    {
                        Columns[i].Width = requiredWidth;
                    }
                    else
                    {
                        if (Columns[i].Width != defaultColumnWidth)
                        {
                            Columns[i].Width = defaultColumnWidth;   
                        }
                    }
                }
                this.ResumeLayout();
            }
        }

    }
}
