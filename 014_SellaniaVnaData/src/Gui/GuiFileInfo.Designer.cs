namespace Sellania.Vna.Data.Gui
{
    partial class GuiFileInfo
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgvFileInfo = new Sellania.GuiControls.AdvDataGridView();
            this.toolStrip1 = new Sellania.GuiControls.MyToolStrip();
            this.toolStripLabelVisible = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonSize = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonDate = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.bSaveTable = new System.Windows.Forms.ToolStripButton();
            this.bCopyTable = new System.Windows.Forms.ToolStripButton();
            this.toolStripComboBoxHashAlgorithm = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelHashAlgorithm = new System.Windows.Forms.ToolStripLabel();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnSize = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnHash = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileInfo)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgvFileInfo
            // 
            this.dgvFileInfo.AllowUserToAddRows = false;
            this.dgvFileInfo.AllowUserToResizeRows = false;
            this.dgvFileInfo.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFileInfo.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnSize,
            this.ColumnDate,
            this.ColumnHash});
            this.dgvFileInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFileInfo.Location = new System.Drawing.Point(0, 25);
            this.dgvFileInfo.Name = "dgvFileInfo";
            this.dgvFileInfo.ReadOnly = true;
            this.dgvFileInfo.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFileInfo.Size = new System.Drawing.Size(800, 575);
            this.dgvFileInfo.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelVisible,
            this.toolStripButtonSize,
            this.toolStripSeparator1,
            this.toolStripButtonDate,
            this.toolStripSeparator2,
            this.toolStripLabelHashAlgorithm,
            this.toolStripComboBoxHashAlgorithm,
            this.toolStripSeparator3,
            this.bSaveTable,
            this.bCopyTable});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripLabelVisible
            // 
            this.toolStripLabelVisible.Name = "toolStripLabelVisible";
            this.toolStripLabelVisible.Size = new System.Drawing.Size(44, 22);
            this.toolStripLabelVisible.Text = "Visible:";
            // 
            // toolStripButtonSize
            // 
            this.toolStripButtonSize.Checked = true;
            this.toolStripButtonSize.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonSize.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonSize.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonSize.Name = "toolStripButtonSize";
            this.toolStripButtonSize.Size = new System.Drawing.Size(31, 22);
            this.toolStripButtonSize.Text = "Size";
            this.toolStripButtonSize.Click += new System.EventHandler(this.toolStripButtonSize_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButtonDate
            // 
            this.toolStripButtonDate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonDate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonDate.Name = "toolStripButtonDate";
            this.toolStripButtonDate.Size = new System.Drawing.Size(86, 22);
            this.toolStripButtonDate.Text = "Date modified";
            this.toolStripButtonDate.Click += new System.EventHandler(this.toolStripButtonDate_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // bSaveTable
            // 
            this.bSaveTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bSaveTable.Name = "bSaveTable";
            this.bSaveTable.Size = new System.Drawing.Size(67, 22);
            this.bSaveTable.Text = "Save Table";
            this.bSaveTable.Click += new System.EventHandler(this.bSaveTable_Click);
            // 
            // bCopyTable
            // 
            this.bCopyTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bCopyTable.Name = "bCopyTable";
            this.bCopyTable.Size = new System.Drawing.Size(71, 22);
            this.bCopyTable.Text = "Copy Table";
            this.bCopyTable.Click += new System.EventHandler(this.bCopyTable_Click);
            // 
            // toolStripComboBoxHashAlgorithm
            // 
            this.toolStripComboBoxHashAlgorithm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxHashAlgorithm.Name = "toolStripComboBoxHashAlgorithm";
            this.toolStripComboBoxHashAlgorithm.Size = new System.Drawing.Size(75, 25);
            this.toolStripComboBoxHashAlgorithm.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxHashAlgorithm_SelectedIndexChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabelHashAlgorithm
            // 
            this.toolStripLabelHashAlgorithm.Name = "toolStripLabelHashAlgorithm";
            this.toolStripLabelHashAlgorithm.Size = new System.Drawing.Size(94, 22);
            this.toolStripLabelHashAlgorithm.Text = "Hash Algorithm:";
            // 
            // ColumnName
            // 
            this.ColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnName.FillWeight = 320F;
            this.ColumnName.HeaderText = "Name";
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // ColumnSize
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle2.Format = "N0";
            dataGridViewCellStyle2.NullValue = null;
            this.ColumnSize.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnSize.FillWeight = 80F;
            this.ColumnSize.HeaderText = "Size (KB)";
            this.ColumnSize.Name = "ColumnSize";
            this.ColumnSize.ReadOnly = true;
            this.ColumnSize.Width = 80;
            // 
            // ColumnDate
            // 
            dataGridViewCellStyle3.Format = "yyyy.MM.dd HH:mm:ss";
            dataGridViewCellStyle3.NullValue = null;
            this.ColumnDate.DefaultCellStyle = dataGridViewCellStyle3;
            this.ColumnDate.FillWeight = 120F;
            this.ColumnDate.HeaderText = "Date modified";
            this.ColumnDate.Name = "ColumnDate";
            this.ColumnDate.ReadOnly = true;
            this.ColumnDate.Visible = false;
            this.ColumnDate.Width = 120;
            // 
            // ColumnHash
            // 
            this.ColumnHash.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.ColumnHash.FillWeight = 216F;
            this.ColumnHash.HeaderText = "Hash";
            this.ColumnHash.Name = "ColumnHash";
            this.ColumnHash.ReadOnly = true;
            this.ColumnHash.Width = 216;
            // 
            // GuiFileInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvFileInfo);
            this.Controls.Add(this.toolStrip1);
            this.Name = "GuiFileInfo";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(800, 600);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFileInfo)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Sellania.GuiControls.AdvDataGridView dgvFileInfo;
        private Sellania.GuiControls.MyToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabelVisible;
        private System.Windows.Forms.ToolStripButton toolStripButtonSize;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonDate;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton bCopyTable;
        private System.Windows.Forms.ToolStripButton bSaveTable;
        private System.Windows.Forms.ToolStripLabel toolStripLabelHashAlgorithm;
        private System.Windows.Forms.ToolStripComboBox toolStripComboBoxHashAlgorithm;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnSize;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnHash;
    }
}
