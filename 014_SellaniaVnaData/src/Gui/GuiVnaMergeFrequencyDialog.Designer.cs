namespace Sellania.Vna.Data.Gui
{
    partial class GuiVnaMergeFrequencyDialog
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.nLowerStopFreq = new Sellania.GuiControls.MyNumericEdit();
            this.labelLowerStopFreq = new System.Windows.Forms.Label();
            this.groupBoxLower = new System.Windows.Forms.GroupBox();
            this.labelLowerStartFreq = new System.Windows.Forms.Label();
            this.nLowerStartFreq = new Sellania.GuiControls.MyNumericEdit();
            this.nLowerMaxFreq = new Sellania.GuiControls.MyNumericEdit();
            this.labelLowerMaxFreq = new System.Windows.Forms.Label();
            this.textLowerName = new System.Windows.Forms.TextBox();
            this.labelLowerName = new System.Windows.Forms.Label();
            this.groupBoxUpper = new System.Windows.Forms.GroupBox();
            this.labelUpperName = new System.Windows.Forms.Label();
            this.textUpperName = new System.Windows.Forms.TextBox();
            this.nUpperStartFreq = new Sellania.GuiControls.MyNumericEdit();
            this.labelUpperStopFreq = new System.Windows.Forms.Label();
            this.labelUpperStartFreq = new System.Windows.Forms.Label();
            this.labelUpperMinFreq = new System.Windows.Forms.Label();
            this.nUpperMinFreq = new Sellania.GuiControls.MyNumericEdit();
            this.nUpperStopFreq = new Sellania.GuiControls.MyNumericEdit();
            this.groupBoxLower.SuspendLayout();
            this.groupBoxUpper.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(344, 256);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(256, 256);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // nLowerStopFreq
            // 
            this.nLowerStopFreq.Format = "ee3";
            this.nLowerStopFreq.Increment = 1D;
            this.nLowerStopFreq.Location = new System.Drawing.Point(144, 80);
            this.nLowerStopFreq.MaxValue = double.PositiveInfinity;
            this.nLowerStopFreq.MinValue = 0D;
            this.nLowerStopFreq.Name = "nLowerStopFreq";
            this.nLowerStopFreq.ReadOnly = true;
            this.nLowerStopFreq.Size = new System.Drawing.Size(120, 20);
            this.nLowerStopFreq.TabIndex = 5;
            this.nLowerStopFreq.TabStop = false;
            this.nLowerStopFreq.Value = 0D;
            // 
            // labelLowerStopFreq
            // 
            this.labelLowerStopFreq.AutoSize = true;
            this.labelLowerStopFreq.Location = new System.Drawing.Point(144, 64);
            this.labelLowerStopFreq.Name = "labelLowerStopFreq";
            this.labelLowerStopFreq.Size = new System.Drawing.Size(134, 13);
            this.labelLowerStopFreq.TabIndex = 4;
            this.labelLowerStopFreq.Text = "< Stop Frequency (Hz)";
            // 
            // groupBoxLower
            // 
            this.groupBoxLower.Controls.Add(this.labelLowerName);
            this.groupBoxLower.Controls.Add(this.textLowerName);
            this.groupBoxLower.Controls.Add(this.nLowerStopFreq);
            this.groupBoxLower.Controls.Add(this.labelLowerMaxFreq);
            this.groupBoxLower.Controls.Add(this.labelLowerStopFreq);
            this.groupBoxLower.Controls.Add(this.labelLowerStartFreq);
            this.groupBoxLower.Controls.Add(this.nLowerStartFreq);
            this.groupBoxLower.Controls.Add(this.nLowerMaxFreq);
            this.groupBoxLower.Location = new System.Drawing.Point(8, 8);
            this.groupBoxLower.Name = "groupBoxLower";
            this.groupBoxLower.Size = new System.Drawing.Size(408, 112);
            this.groupBoxLower.TabIndex = 0;
            this.groupBoxLower.TabStop = false;
            this.groupBoxLower.Text = "Lower";
            // 
            // labelLowerStartFreq
            // 
            this.labelLowerStartFreq.AutoSize = true;
            this.labelLowerStartFreq.Location = new System.Drawing.Point(8, 64);
            this.labelLowerStartFreq.Name = "labelLowerStartFreq";
            this.labelLowerStartFreq.Size = new System.Drawing.Size(124, 13);
            this.labelLowerStartFreq.TabIndex = 2;
            this.labelLowerStartFreq.Text = "Start Frequency (Hz)";
            // 
            // nLowerStartFreq
            // 
            this.nLowerStartFreq.Format = "ee3";
            this.nLowerStartFreq.Increment = 1D;
            this.nLowerStartFreq.Location = new System.Drawing.Point(8, 80);
            this.nLowerStartFreq.MaxValue = double.PositiveInfinity;
            this.nLowerStartFreq.MinValue = 0D;
            this.nLowerStartFreq.Name = "nLowerStartFreq";
            this.nLowerStartFreq.ReadOnly = true;
            this.nLowerStartFreq.Size = new System.Drawing.Size(120, 20);
            this.nLowerStartFreq.TabIndex = 3;
            this.nLowerStartFreq.TabStop = false;
            this.nLowerStartFreq.Value = 0D;
            // 
            // nLowerMaxFreq
            // 
            this.nLowerMaxFreq.Format = "ee3";
            this.nLowerMaxFreq.Increment = 1D;
            this.nLowerMaxFreq.Location = new System.Drawing.Point(280, 80);
            this.nLowerMaxFreq.MaxValue = double.PositiveInfinity;
            this.nLowerMaxFreq.MinValue = 0D;
            this.nLowerMaxFreq.Name = "nLowerMaxFreq";
            this.nLowerMaxFreq.ReadOnly = true;
            this.nLowerMaxFreq.Size = new System.Drawing.Size(120, 20);
            this.nLowerMaxFreq.TabIndex = 7;
            this.nLowerMaxFreq.TabStop = false;
            this.nLowerMaxFreq.Value = 0D;
            // 
            // labelLowerMaxFreq
            // 
            this.labelLowerMaxFreq.AutoSize = true;
            this.labelLowerMaxFreq.Location = new System.Drawing.Point(280, 64);
            this.labelLowerMaxFreq.Name = "labelLowerMaxFreq";
            this.labelLowerMaxFreq.Size = new System.Drawing.Size(102, 13);
            this.labelLowerMaxFreq.TabIndex = 6;
            this.labelLowerMaxFreq.Text = "Max Frequency (Hz)";
            // 
            // textLowerName
            // 
            this.textLowerName.Location = new System.Drawing.Point(8, 40);
            this.textLowerName.Name = "textLowerName";
            this.textLowerName.ReadOnly = true;
            this.textLowerName.Size = new System.Drawing.Size(392, 20);
            this.textLowerName.TabIndex = 1;
            this.textLowerName.TabStop = false;
            // 
            // labelLowerName
            // 
            this.labelLowerName.AutoSize = true;
            this.labelLowerName.Location = new System.Drawing.Point(8, 24);
            this.labelLowerName.Name = "labelLowerName";
            this.labelLowerName.Size = new System.Drawing.Size(35, 13);
            this.labelLowerName.TabIndex = 0;
            this.labelLowerName.Text = "Name";
            // 
            // groupBoxUpper
            // 
            this.groupBoxUpper.Controls.Add(this.labelUpperName);
            this.groupBoxUpper.Controls.Add(this.textUpperName);
            this.groupBoxUpper.Controls.Add(this.nUpperStartFreq);
            this.groupBoxUpper.Controls.Add(this.labelUpperStopFreq);
            this.groupBoxUpper.Controls.Add(this.labelUpperStartFreq);
            this.groupBoxUpper.Controls.Add(this.labelUpperMinFreq);
            this.groupBoxUpper.Controls.Add(this.nUpperMinFreq);
            this.groupBoxUpper.Controls.Add(this.nUpperStopFreq);
            this.groupBoxUpper.Location = new System.Drawing.Point(8, 128);
            this.groupBoxUpper.Name = "groupBoxUpper";
            this.groupBoxUpper.Size = new System.Drawing.Size(408, 112);
            this.groupBoxUpper.TabIndex = 1;
            this.groupBoxUpper.TabStop = false;
            this.groupBoxUpper.Text = "Upper";
            // 
            // labelUpperName
            // 
            this.labelUpperName.AutoSize = true;
            this.labelUpperName.Location = new System.Drawing.Point(8, 24);
            this.labelUpperName.Name = "labelUpperName";
            this.labelUpperName.Size = new System.Drawing.Size(35, 13);
            this.labelUpperName.TabIndex = 0;
            this.labelUpperName.Text = "Name";
            // 
            // textUpperName
            // 
            this.textUpperName.Location = new System.Drawing.Point(8, 40);
            this.textUpperName.Name = "textUpperName";
            this.textUpperName.ReadOnly = true;
            this.textUpperName.Size = new System.Drawing.Size(392, 20);
            this.textUpperName.TabIndex = 1;
            this.textUpperName.TabStop = false;
            // 
            // nUpperStartFreq
            // 
            this.nUpperStartFreq.Format = "ee3";
            this.nUpperStartFreq.Increment = 1000000D;
            this.nUpperStartFreq.Location = new System.Drawing.Point(144, 80);
            this.nUpperStartFreq.MaxValue = double.PositiveInfinity;
            this.nUpperStartFreq.MinValue = 0D;
            this.nUpperStartFreq.Name = "nUpperStartFreq";
            this.nUpperStartFreq.Size = new System.Drawing.Size(120, 20);
            this.nUpperStartFreq.TabIndex = 5;
            this.nUpperStartFreq.Value = 0D;
            this.nUpperStartFreq.ValueChanged += new System.EventHandler(this.nUpperStartFreq_ValueChanged);
            // 
            // labelUpperStopFreq
            // 
            this.labelUpperStopFreq.AutoSize = true;
            this.labelUpperStopFreq.Location = new System.Drawing.Point(280, 64);
            this.labelUpperStopFreq.Name = "labelUpperStopFreq";
            this.labelUpperStopFreq.Size = new System.Drawing.Size(123, 13);
            this.labelUpperStopFreq.TabIndex = 6;
            this.labelUpperStopFreq.Text = "Stop Frequency (Hz)";
            // 
            // labelUpperStartFreq
            // 
            this.labelUpperStartFreq.AutoSize = true;
            this.labelUpperStartFreq.Location = new System.Drawing.Point(144, 64);
            this.labelUpperStartFreq.Name = "labelUpperStartFreq";
            this.labelUpperStartFreq.Size = new System.Drawing.Size(124, 13);
            this.labelUpperStartFreq.TabIndex = 4;
            this.labelUpperStartFreq.Text = "Start Frequency (Hz)";
            // 
            // labelUpperMinFreq
            // 
            this.labelUpperMinFreq.AutoSize = true;
            this.labelUpperMinFreq.Location = new System.Drawing.Point(8, 64);
            this.labelUpperMinFreq.Name = "labelUpperMinFreq";
            this.labelUpperMinFreq.Size = new System.Drawing.Size(99, 13);
            this.labelUpperMinFreq.TabIndex = 2;
            this.labelUpperMinFreq.Text = "Min Frequency (Hz)";
            // 
            // nUpperMinFreq
            // 
            this.nUpperMinFreq.Format = "ee3";
            this.nUpperMinFreq.Increment = 1D;
            this.nUpperMinFreq.Location = new System.Drawing.Point(8, 80);
            this.nUpperMinFreq.MaxValue = double.PositiveInfinity;
            this.nUpperMinFreq.MinValue = 0D;
            this.nUpperMinFreq.Name = "nUpperMinFreq";
            this.nUpperMinFreq.ReadOnly = true;
            this.nUpperMinFreq.Size = new System.Drawing.Size(120, 20);
            this.nUpperMinFreq.TabIndex = 3;
            this.nUpperMinFreq.TabStop = false;
            this.nUpperMinFreq.Value = 0D;
            // 
            // nUpperStopFreq
            // 
            this.nUpperStopFreq.Format = "ee3";
            this.nUpperStopFreq.Increment = 1D;
            this.nUpperStopFreq.Location = new System.Drawing.Point(280, 80);
            this.nUpperStopFreq.MaxValue = double.PositiveInfinity;
            this.nUpperStopFreq.MinValue = 0D;
            this.nUpperStopFreq.Name = "nUpperStopFreq";
            this.nUpperStopFreq.ReadOnly = true;
            this.nUpperStopFreq.Size = new System.Drawing.Size(120, 20);
            this.nUpperStopFreq.TabIndex = 7;
            this.nUpperStopFreq.TabStop = false;
            this.nUpperStopFreq.Value = 0D;
            // 
            // GuiVnaMergeFrequencyDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(426, 292);
            this.Controls.Add(this.groupBoxUpper);
            this.Controls.Add(this.groupBoxLower);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GuiVnaMergeFrequencyDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "GuiVnaMergeFrequencyDialog";
            this.groupBoxLower.ResumeLayout(false);
            this.groupBoxLower.PerformLayout();
            this.groupBoxUpper.ResumeLayout(false);
            this.groupBoxUpper.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private Sellania.GuiControls.MyNumericEdit nLowerStopFreq;
        private System.Windows.Forms.Label labelLowerStopFreq;
        private System.Windows.Forms.GroupBox groupBoxLower;
        private System.Windows.Forms.Label labelLowerStartFreq;
        private Sellania.GuiControls.MyNumericEdit nLowerStartFreq;
        private Sellania.GuiControls.MyNumericEdit nLowerMaxFreq;
        private System.Windows.Forms.Label labelLowerMaxFreq;
        private System.Windows.Forms.TextBox textLowerName;
        private System.Windows.Forms.Label labelLowerName;
        private System.Windows.Forms.GroupBox groupBoxUpper;
        private System.Windows.Forms.Label labelUpperName;
        private System.Windows.Forms.TextBox textUpperName;
        private Sellania.GuiControls.MyNumericEdit nUpperStartFreq;
        private System.Windows.Forms.Label labelUpperStopFreq;
        private System.Windows.Forms.Label labelUpperStartFreq;
        private System.Windows.Forms.Label labelUpperMinFreq;
        private Sellania.GuiControls.MyNumericEdit nUpperMinFreq;
        private Sellania.GuiControls.MyNumericEdit nUpperStopFreq;
    }
}
