namespace Sellania.Vna.Data.Gui
{
    partial class GuiVnaParameter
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
            this.cNumRcv = new System.Windows.Forms.ComboBox();
            this.nNumPort = new Sellania.GuiControls.MyNumericEdit();
            this.cDenRcv = new System.Windows.Forms.ComboBox();
            this.nDenPort = new Sellania.GuiControls.MyNumericEdit();
            this.nSrcPort = new Sellania.GuiControls.MyNumericEdit();
            this.labelReceiver = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.labelNum = new System.Windows.Forms.Label();
            this.labelDen = new System.Windows.Forms.Label();
            this.labelSource = new System.Windows.Forms.Label();
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.cSrcMode = new System.Windows.Forms.ComboBox();
            this.cDenMode = new System.Windows.Forms.ComboBox();
            this.cNumMode = new System.Windows.Forms.ComboBox();
            this.labelMode = new System.Windows.Forms.Label();
            this.groupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // cNumRcv
            // 
            this.cNumRcv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cNumRcv.FormattingEnabled = true;
            this.cNumRcv.Location = new System.Drawing.Point(48, 32);
            this.cNumRcv.Name = "cNumRcv";
            this.cNumRcv.Size = new System.Drawing.Size(48, 21);
            this.cNumRcv.TabIndex = 4;
            this.cNumRcv.SelectedIndexChanged += new System.EventHandler(this.cNumRcv_SelectedIndexChanged);
            // 
            // nNumPort
            // 
            this.nNumPort.Format = "f0";
            this.nNumPort.Increment = 1D;
            this.nNumPort.Location = new System.Drawing.Point(104, 33);
            this.nNumPort.MaxValue = double.PositiveInfinity;
            this.nNumPort.MinValue = 0D;
            this.nNumPort.Name = "nNumPort";
            this.nNumPort.Size = new System.Drawing.Size(48, 20);
            this.nNumPort.TabIndex = 5;
            this.nNumPort.Value = 0D;
            this.nNumPort.ValueChanged += new System.EventHandler(this.nNumPort_ValueChanged);
            // 
            // cDenRcv
            // 
            this.cDenRcv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cDenRcv.FormattingEnabled = true;
            this.cDenRcv.Location = new System.Drawing.Point(48, 56);
            this.cDenRcv.Name = "cDenRcv";
            this.cDenRcv.Size = new System.Drawing.Size(48, 21);
            this.cDenRcv.TabIndex = 8;
            this.cDenRcv.SelectedIndexChanged += new System.EventHandler(this.cDenRcv_SelectedIndexChanged);
            // 
            // nDenPort
            // 
            this.nDenPort.Format = "f0";
            this.nDenPort.Increment = 1D;
            this.nDenPort.Location = new System.Drawing.Point(104, 57);
            this.nDenPort.MaxValue = double.PositiveInfinity;
            this.nDenPort.MinValue = 0D;
            this.nDenPort.Name = "nDenPort";
            this.nDenPort.Size = new System.Drawing.Size(48, 20);
            this.nDenPort.TabIndex = 9;
            this.nDenPort.Value = 0D;
            this.nDenPort.ValueChanged += new System.EventHandler(this.nDenPort_ValueChanged);
            // 
            // nSrcPort
            // 
            this.nSrcPort.Format = "f0";
            this.nSrcPort.Increment = 1D;
            this.nSrcPort.Location = new System.Drawing.Point(104, 81);
            this.nSrcPort.MaxValue = double.PositiveInfinity;
            this.nSrcPort.MinValue = 0D;
            this.nSrcPort.Name = "nSrcPort";
            this.nSrcPort.Size = new System.Drawing.Size(48, 20);
            this.nSrcPort.TabIndex = 12;
            this.nSrcPort.Value = 0D;
            this.nSrcPort.ValueChanged += new System.EventHandler(this.nSrcPort_ValueChanged);
            // 
            // labelReceiver
            // 
            this.labelReceiver.AutoSize = true;
            this.labelReceiver.Location = new System.Drawing.Point(48, 16);
            this.labelReceiver.Name = "labelReceiver";
            this.labelReceiver.Size = new System.Drawing.Size(50, 13);
            this.labelReceiver.TabIndex = 0;
            this.labelReceiver.Text = "Receiver";
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(104, 16);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(26, 13);
            this.labelPort.TabIndex = 1;
            this.labelPort.Text = "Port";
            // 
            // labelNum
            // 
            this.labelNum.AutoSize = true;
            this.labelNum.Location = new System.Drawing.Point(8, 35);
            this.labelNum.Name = "labelNum";
            this.labelNum.Size = new System.Drawing.Size(29, 13);
            this.labelNum.TabIndex = 3;
            this.labelNum.Text = "Num";
            // 
            // labelDen
            // 
            this.labelDen.AutoSize = true;
            this.labelDen.Location = new System.Drawing.Point(8, 59);
            this.labelDen.Name = "labelDen";
            this.labelDen.Size = new System.Drawing.Size(27, 13);
            this.labelDen.TabIndex = 7;
            this.labelDen.Text = "Den";
            // 
            // labelSource
            // 
            this.labelSource.AutoSize = true;
            this.labelSource.Location = new System.Drawing.Point(8, 83);
            this.labelSource.Name = "labelSource";
            this.labelSource.Size = new System.Drawing.Size(41, 13);
            this.labelSource.TabIndex = 11;
            this.labelSource.Text = "Source";
            // 
            // groupBox
            // 
            this.groupBox.Controls.Add(this.cSrcMode);
            this.groupBox.Controls.Add(this.cDenMode);
            this.groupBox.Controls.Add(this.cNumMode);
            this.groupBox.Controls.Add(this.labelMode);
            this.groupBox.Controls.Add(this.cNumRcv);
            this.groupBox.Controls.Add(this.cDenRcv);
            this.groupBox.Controls.Add(this.labelPort);
            this.groupBox.Controls.Add(this.nNumPort);
            this.groupBox.Controls.Add(this.labelReceiver);
            this.groupBox.Controls.Add(this.nDenPort);
            this.groupBox.Controls.Add(this.labelSource);
            this.groupBox.Controls.Add(this.nSrcPort);
            this.groupBox.Controls.Add(this.labelDen);
            this.groupBox.Controls.Add(this.labelNum);
            this.groupBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(208, 112);
            this.groupBox.TabIndex = 0;
            this.groupBox.TabStop = false;
            this.groupBox.Text = "VNA Parameter";
            // 
            // cSrcMode
            // 
            this.cSrcMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cSrcMode.FormattingEnabled = true;
            this.cSrcMode.Location = new System.Drawing.Point(160, 80);
            this.cSrcMode.Name = "cSrcMode";
            this.cSrcMode.Size = new System.Drawing.Size(40, 21);
            this.cSrcMode.TabIndex = 13;
            this.cSrcMode.SelectedIndexChanged += new System.EventHandler(this.cSrcMode_SelectedIndexChanged);
            // 
            // cDenMode
            // 
            this.cDenMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cDenMode.FormattingEnabled = true;
            this.cDenMode.Location = new System.Drawing.Point(160, 56);
            this.cDenMode.Name = "cDenMode";
            this.cDenMode.Size = new System.Drawing.Size(40, 21);
            this.cDenMode.TabIndex = 10;
            this.cDenMode.SelectedIndexChanged += new System.EventHandler(this.cDenMode_SelectedIndexChanged);
            // 
            // cNumMode
            // 
            this.cNumMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cNumMode.FormattingEnabled = true;
            this.cNumMode.Location = new System.Drawing.Point(160, 32);
            this.cNumMode.Name = "cNumMode";
            this.cNumMode.Size = new System.Drawing.Size(40, 21);
            this.cNumMode.TabIndex = 6;
            this.cNumMode.SelectedIndexChanged += new System.EventHandler(this.cNumMode_SelectedIndexChanged);
            // 
            // labelMode
            // 
            this.labelMode.AutoSize = true;
            this.labelMode.Location = new System.Drawing.Point(160, 16);
            this.labelMode.Name = "labelMode";
            this.labelMode.Size = new System.Drawing.Size(34, 13);
            this.labelMode.TabIndex = 2;
            this.labelMode.Text = "Mode";
            // 
            // GuiVnaParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Name = "GuiVnaParameter";
            this.Size = new System.Drawing.Size(208, 112);
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            this.ResumeLayout(false);

        }



        #endregion

        private System.Windows.Forms.ComboBox cNumRcv;
        private Sellania.GuiControls.MyNumericEdit nNumPort;
        private System.Windows.Forms.ComboBox cDenRcv;
        private Sellania.GuiControls.MyNumericEdit nDenPort;
        private Sellania.GuiControls.MyNumericEdit nSrcPort;
        private System.Windows.Forms.Label labelReceiver;
        private System.Windows.Forms.Label labelPort;
        private System.Windows.Forms.Label labelNum;
        private System.Windows.Forms.Label labelDen;
        private System.Windows.Forms.Label labelSource;
        private System.Windows.Forms.GroupBox groupBox;
        private System.Windows.Forms.ComboBox cSrcMode;
        private System.Windows.Forms.ComboBox cDenMode;
        private System.Windows.Forms.ComboBox cNumMode;
        private System.Windows.Forms.Label labelMode;
    }
}
