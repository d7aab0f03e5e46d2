namespace Sellania.Vna.Data.Gui
{
    partial class GuiVnaChangePortZrDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip1 = new Sellania.GuiControls.MyToolStrip();
            this.bOriginal = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.b50Ohm = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.b75Ohm = new System.Windows.Forms.ToolStripButton();
            this.splitContainer1 = new Sellania.GuiControls.MySplitContainer();
            this.dgvPortZr = new Sellania.GuiControls.AdvDataGridView();
            this.ColumnPortsOld = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnZrReal = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnZrImag = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvPortZr)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bOriginal,
            this.toolStripSeparator1,
            this.b50Ohm,
            this.toolStripSeparator2,
            this.b75Ohm});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(284, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // bOriginal
            // 
            this.bOriginal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bOriginal.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bOriginal.Name = "bOriginal";
            this.bOriginal.Size = new System.Drawing.Size(53, 22);
            this.bOriginal.Text = "Original";
            this.bOriginal.Click += new System.EventHandler(this.bOriginal_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // b50Ohm
            // 
            this.b50Ohm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.b50Ohm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b50Ohm.Name = "b50Ohm";
            this.b50Ohm.Size = new System.Drawing.Size(53, 22);
            this.b50Ohm.Text = "50 Ohm";
            this.b50Ohm.Click += new System.EventHandler(this.b50Ohm_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // b75Ohm
            // 
            this.b75Ohm.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.b75Ohm.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.b75Ohm.Name = "b75Ohm";
            this.b75Ohm.Size = new System.Drawing.Size(53, 22);
            this.b75Ohm.Text = "75 Ohm";
            this.b75Ohm.Click += new System.EventHandler(this.b75Ohm_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel2;
            this.splitContainer1.IsSplitterFixed = true;
            this.splitContainer1.Location = new System.Drawing.Point(0, 25);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.dgvPortZr);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.buttonOK);
            this.splitContainer1.Panel2.Controls.Add(this.buttonCancel);
            this.splitContainer1.Size = new System.Drawing.Size(284, 237);
            this.splitContainer1.SplitterDistance = 192;
            this.splitContainer1.TabIndex = 8;
            // 
            // dgvPortZr
            // 
            this.dgvPortZr.AllowUserToResizeColumns = false;
            this.dgvPortZr.AllowUserToResizeRows = false;
            this.dgvPortZr.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvPortZr.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvPortZr.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnPortsOld,
            this.ColumnZrReal,
            this.ColumnZrImag});
            this.dgvPortZr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvPortZr.Location = new System.Drawing.Point(0, 0);
            this.dgvPortZr.Name = "dgvPortZr";
            this.dgvPortZr.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvPortZr.Size = new System.Drawing.Size(284, 192);
            this.dgvPortZr.TabIndex = 0;
            this.dgvPortZr.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvPortZr_CellBeginEdit);
            this.dgvPortZr.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvPortZr_CellEndEdit);
            this.dgvPortZr.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvPortZr_CellValidating);
            // 
            // ColumnPortsOld
            // 
            this.ColumnPortsOld.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnPortsOld.FillWeight = 118.2334F;
            this.ColumnPortsOld.HeaderText = "Port";
            this.ColumnPortsOld.Name = "ColumnPortsOld";
            this.ColumnPortsOld.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.ColumnPortsOld.Width = 50;
            // 
            // ColumnZrReal
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle1.Format = "f3";
            dataGridViewCellStyle1.NullValue = "50";
            this.ColumnZrReal.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnZrReal.FillWeight = 90.39602F;
            this.ColumnZrReal.HeaderText = "Zr Real (Ohm)";
            this.ColumnZrReal.Name = "ColumnZrReal";
            this.ColumnZrReal.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnZrImag
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "f3";
            dataGridViewCellStyle2.NullValue = "0";
            this.ColumnZrImag.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnZrImag.FillWeight = 91.37056F;
            this.ColumnZrImag.HeaderText = "Zr Imag (Ohm)";
            this.ColumnZrImag.Name = "ColumnZrImag";
            this.ColumnZrImag.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(112, 8);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(200, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // GuiVnaChangePortZrDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.toolStrip1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GuiVnaChangePortZrDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GuiVnaChangePortZrDialog";
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvPortZr)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Sellania.GuiControls.MyToolStrip toolStrip1;
        private Sellania.GuiControls.MySplitContainer splitContainer1;
        private Sellania.GuiControls.AdvDataGridView dgvPortZr;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPortsOld;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnZrReal;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnZrImag;
        private System.Windows.Forms.ToolStripButton bOriginal;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton b50Ohm;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton b75Ohm;
    }
}
