/*
 * Dialog that edits a working parameter matrix held in one field. The number boxes resize it, the
 * grid shows each entry's name, and the editor works on the entry under the grid's current cell.
 * The ParameterMatrix setter loads a matrix and sizes the boxes with the updating flag raised, so
 * the resize handler does not run during that load. Every change of size or entry refreshes the
 * grid from the field.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sellania.GuiControls;

namespace Sellania.Vna.Data.Gui
{
    /// <summary>
    /// Dialog to set up a parameter matrix freely: its size, and each entry with a
    /// <see cref="GuiVnaParameter"/> editor. The grid shows the entries' names; the editor edits
    /// the selected one.
    /// </summary>
    public class GuiVnaGraphCustomSetUp : MyForm
    {
        /// <summary>
        /// The working matrix that every handler reads. The setter replaces null, so it is never
        /// null once the constructor has run.
        /// </summary>
        private VnaParameter[,] parameterMatrix;

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiVnaGraphCustomSetUp"/> class.
        /// </summary>
        public GuiVnaGraphCustomSetUp()
        {
            InitializeComponent();
            // Builds the default matrix, sets the boxes and fills the grid before any user event
            // can reach the handlers.
            ParameterMatrix = null;
        }

        /// <summary>
        /// Gets / sets the root path of the calling application.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RootPath { get; set; }

        /// <summary>
        /// Gets / sets whether mixed-mode port modes can be chosen.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MixedModeSParametersEnabled
        {
            get { return editor.MixedModeSParametersEnabled; }
            set { editor.MixedModeSParametersEnabled = value; }
        }

        /// <summary>
        /// Gets / sets the parameter matrix. The dialog edits a copy; null starts with the 1 x 1
        /// matrix S1,1.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaParameter[,] ParameterMatrix
        {
            get { return VnaParameter.CopyParameterMatrix(parameterMatrix); }
            set
            {
                parameterMatrix = value != null ? VnaParameter.CopyParameterMatrix(value) : VnaParameter.SParameterMatrix(1);
                // Any ValueChanged raised by the next two assignments returns early. Otherwise the
                // matrix would be resized from a half-set pair, such as the new row count with the
                // old column count.
                updating = true;
                nRows.Value = parameterMatrix.GetLength(0);
                nColumns.Value = parameterMatrix.GetLength(1);
                updating = false;
                // Refreshes once from the complete matrix, since the resize handler was
                // suppressed.
                UpdateGrid();
            }
        }

        /// <summary>
        /// True only while the setter writes the number boxes.
        /// </summary>
        private bool updating;

        /// <summary>
        /// Shows the entries' names in the grid and the selected entry in the editor.
        /// </summary>
        private void UpdateGrid()
        {
            int n = parameterMatrix.GetLength(0);
            int m = parameterMatrix.GetLength(1);
            grid.ColumnCount = m;
            grid.RowCount = n;
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < m; j++)
                {
                    // The grid indexer takes [column, row] and the matrix takes [row, column],
                    // hence the swapped indices.
                    grid[j, i].Value = parameterMatrix[i, j].Name;
                }
            }
            // Called directly so the editor shows the current cell's entry of the new matrix even
            // when the current cell itself stays put.
            grid_CurrentCellChanged(grid, EventArgs.Empty);
        }

        /// <summary>
        /// Gives the matrix the size of the two number boxes, keeping the entries that stay inside;
        /// new entries are S-parameters of their row and column ports.
        /// </summary>
        private void nSize_ValueChanged(object sender, EventArgs e)
        {
            if (updating)
            {
                return;
            }
            // Floors each size at 1, so the matrix is never empty.
            int n = Math.Max(1, (int)nRows.Value);
            int m = Math.Max(1, (int)nColumns.Value);
            var p = new VnaParameter[n, m];
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < m; j++)
                {
                    // Entries inside both the old and the new size are kept. For example, growing
                    // 2 x 2 to 3 x 2 keeps the four old entries and adds SParameter(3, 1) and
                    // SParameter(3, 2) as row 3. Shrinking drops entries outside.
                    p[i, j] = i < parameterMatrix.GetLength(0) && j < parameterMatrix.GetLength(1)
                        ? parameterMatrix[i, j] : VnaParameter.SParameter((VnaPortDescription)(i + 1), (VnaPortDescription)(j + 1));
                }
            }
            parameterMatrix = p;
            UpdateGrid();
        }

        private void grid_CurrentCellChanged(object sender, EventArgs e)
        {
            Point cell = grid.CurrentCellAddress;
            // CurrentCellAddress is (-1, -1) when there is no current cell. X is the column and Y
            // is the row.
            if (cell.Y >= 0 && cell.X >= 0 && cell.Y < parameterMatrix.GetLength(0) && cell.X < parameterMatrix.GetLength(1))
            {
                // The editor gets the matrix's own entry. editor_ValueChanged only re-reads its
                // name.
                editor.Parameter = parameterMatrix[cell.Y, cell.X];
            }
        }

        /// <summary>
        /// The editor changes the selected entry itself; its name is shown again.
        /// </summary>
        private void editor_ValueChanged(object sender, EventArgs e)
        {
            Point cell = grid.CurrentCellAddress;
            if (cell.Y >= 0 && cell.X >= 0)
            {
                // Reads the name back from the entry, so the grid matches what the editor changed.
                grid[cell.X, cell.Y].Value = parameterMatrix[cell.Y, cell.X].Name;
            }
        }

        #region Windows Forms Designer generated code

        private Panel panelSize;
        private Label labelRows;
        private MyNumericEdit nRows;
        private Label labelColumns;
        private MyNumericEdit nColumns;
        private DataGridView grid;
        private GuiVnaParameter editor;
        private FlowLayoutPanel panelButtons;
        private Button bOK;
        private Button bCancel;

        private void InitializeComponent()
        {
            this.panelSize = new Panel();
            this.labelRows = new Label();
            this.nRows = new MyNumericEdit();
            this.labelColumns = new Label();
            this.nColumns = new MyNumericEdit();
            this.grid = new DataGridView();
            this.editor = new GuiVnaParameter();
            this.panelButtons = new FlowLayoutPanel();
            this.bOK = new Button();
            this.bCancel = new Button();
            ((ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // panelSize
            // 
            this.panelSize.Controls.AddRange(new Control[] { this.labelRows, this.nRows, this.labelColumns, this.nColumns });
            this.panelSize.Dock = DockStyle.Top;
            this.panelSize.Height = 32;
            this.labelRows.Text = "Rows:";
            this.labelRows.Location = new System.Drawing.Point(8, 8);
            this.labelRows.AutoSize = true;
            this.nRows.Location = new System.Drawing.Point(64, 4);
            this.nRows.Size = new System.Drawing.Size(60, 21);
            this.labelColumns.Text = "Columns:";
            this.labelColumns.Location = new System.Drawing.Point(140, 8);
            this.labelColumns.AutoSize = true;
            this.nColumns.Location = new System.Drawing.Point(200, 4);
            this.nColumns.Size = new System.Drawing.Size(60, 21);
            foreach (MyNumericEdit n in new[] { this.nRows, this.nColumns })
            {
                n.Format = "f0";
                n.Increment = 1;
                n.MinValue = 1;
                n.MaxValue = 32;
                n.ValueChanged += new EventHandler(this.nSize_ValueChanged);
            }
            // 
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.ReadOnly = true;
            this.grid.MultiSelect = false;
            this.grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            this.grid.Dock = DockStyle.Fill;
            this.grid.CurrentCellChanged += new EventHandler(this.grid_CurrentCellChanged);
            // 
            // editor
            // 
            this.editor.Dock = DockStyle.Right;
            this.editor.ValueChanged += new EventHandler(this.editor_ValueChanged);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.AddRange(new Control[] { this.bCancel, this.bOK });
            this.panelButtons.Dock = DockStyle.Bottom;
            this.panelButtons.FlowDirection = FlowDirection.RightToLeft;
            this.panelButtons.Height = 36;
            this.bOK.Text = "OK";
            this.bOK.DialogResult = DialogResult.OK;
            this.bCancel.Text = "Cancel";
            this.bCancel.DialogResult = DialogResult.Cancel;
            // 
            // GuiVnaGraphCustomSetUp
            // 
            this.AcceptButton = this.bOK;
            this.CancelButton = this.bCancel;
            this.Controls.Add(this.grid);
            this.Controls.Add(this.editor);
            this.Controls.Add(this.panelButtons);
            this.Controls.Add(this.panelSize);
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.Size = new System.Drawing.Size(640, 360);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Custom Parameter Set Up";
            ((ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion Windows Forms Designer generated code
    }
}
