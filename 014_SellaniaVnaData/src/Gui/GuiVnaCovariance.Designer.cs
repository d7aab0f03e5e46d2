using System.Windows.Forms;
using Sellania.GuiControls;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Gui
    {
    partial class GuiVnaCovariance<T> where T : IRealNumber<T>, new()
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
                } //if
            base.Dispose(disposing);
            } //Dispose

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
            {
            this.toolStrip1 = new Sellania.GuiControls.MyToolStrip();
            this.labelFreq = new System.Windows.Forms.ToolStripLabel();
            this.cFreq = new System.Windows.Forms.ToolStripComboBox();
            this.bAll = new System.Windows.Forms.ToolStripButton();
            this.bFirst = new System.Windows.Forms.ToolStripButton();
            this.bLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.labelParameter = new System.Windows.Forms.ToolStripLabel();
            this.cParameter = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.labelFormat = new System.Windows.Forms.ToolStripLabel();
            this.cFormat = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.bRefresh = new System.Windows.Forms.ToolStripButton();
            this.guiCovarianceViewer1 = new GuiCovarianceViewer();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.labelFreq,
                this.cFreq,
                this.bAll,
                this.bFirst,
                this.bLast,
                this.toolStripSeparator1,
                this.labelParameter,
                this.cParameter,
                this.toolStripSeparator2,
                this.labelFormat,
                this.cFormat,
                this.toolStripSeparator3,
                this.bRefresh});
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
            this.cFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cFreq.MaxDropDownItems = 64;
            this.cFreq.Name = "cFreq";
            this.cFreq.Size = new System.Drawing.Size(128, 25);
            this.cFreq.SelectedIndexChanged += new System.EventHandler(this.cFreq_SelectedIndexChanged);
            // 
            // bAll
            // 
            this.bAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bAll.Name = "bAll";
            this.bAll.Size = new System.Drawing.Size(25, 22);
            this.bAll.Text = "All";
            this.bAll.ToolTipText = "All frequency points";
            this.bAll.Click += new System.EventHandler(this.bAll_Click);
            // 
            // bFirst
            // 
            this.bFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bFirst.Name = "bFirst";
            this.bFirst.Size = new System.Drawing.Size(33, 22);
            this.bFirst.Text = "First";
            this.bFirst.ToolTipText = "First Frequency Point";
            this.bFirst.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // bLast
            // 
            this.bLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bLast.Name = "bLast";
            this.bLast.Size = new System.Drawing.Size(32, 22);
            this.bLast.Text = "Last";
            this.bLast.ToolTipText = "Last Frequency Point";
            this.bLast.Click += new System.EventHandler(this.bLast_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // labelParameter
            // 
            this.labelParameter.Name = "labelParameter";
            this.labelParameter.Size = new System.Drawing.Size(64, 22);
            this.labelParameter.Text = "Parameter:";
            // 
            // cParameter
            // 
            this.cParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cParameter.Name = "cParameter";
            this.cParameter.Size = new System.Drawing.Size(96, 25);
            this.cParameter.SelectedIndexChanged += new System.EventHandler(this.cParameter_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // labelFormat
            // 
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.Size = new System.Drawing.Size(48, 22);
            this.labelFormat.Text = "Format:";
            // 
            // cFormat
            // 
            this.cFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cFormat.Name = "cFormat";
            this.cFormat.Size = new System.Drawing.Size(75, 25);
            this.cFormat.SelectedIndexChanged += new System.EventHandler(this.cFormat_SelectedIndexChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator3.Visible = false;
            // 
            // bRefresh
            // 
            this.bRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bRefresh.Name = "bRefresh";
            this.bRefresh.Size = new System.Drawing.Size(50, 22);
            this.bRefresh.Text = "Refresh";
            this.bRefresh.Visible = false;
            this.bRefresh.Click += new System.EventHandler(this.bRefresh_Click);
            // 
            // guiCovarianceViewer1
            // 
            this.guiCovarianceViewer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.guiCovarianceViewer1.Location = new System.Drawing.Point(0, 25);
            this.guiCovarianceViewer1.Name = "guiCovarianceViewer1";
            this.guiCovarianceViewer1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.guiCovarianceViewer1.Size = new System.Drawing.Size(800, 575);
            this.guiCovarianceViewer1.TabIndex = 1;
            // 
            // GuiVnaCovariance
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.guiCovarianceViewer1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "GuiVnaCovariance";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(800, 600);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
            } //InitializeComponent

        #endregion

        private Sellania.GuiControls.MyToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel labelFreq;
        private System.Windows.Forms.ToolStripComboBox cFreq;
        private System.Windows.Forms.ToolStripButton bFirst;
        private System.Windows.Forms.ToolStripButton bLast;
        private GuiCovarianceViewer guiCovarianceViewer1;
        private System.Windows.Forms.ToolStripButton bAll;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton bRefresh;
        private System.Windows.Forms.ToolStripLabel labelParameter;
        private System.Windows.Forms.ToolStripComboBox cParameter;
        private System.Windows.Forms.ToolStripLabel labelFormat;
        private System.Windows.Forms.ToolStripComboBox cFormat;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        } //class GuiVnaCovariance
    } //namespace Sellania.Vna.Data.Gui
