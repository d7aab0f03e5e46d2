namespace Sellania.Vna.Data.Gui {

	partial class GuiXYPlot {
		/// <summary> 
		/// Erforderliche Designervariable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Verwendete Ressourcen bereinigen.
		/// </summary>
		/// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Vom Komponenten-Designer generierter Code

		/// <summary> 
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent() {
			this.plot = new NationalInstruments.UI.WindowsForms.ScatterGraph();
			this.xyCursor1 = new NationalInstruments.UI.XYCursor();
			this.scatterPlot1 = new NationalInstruments.UI.ScatterPlot();
			this.xAxis1 = new NationalInstruments.UI.XAxis();
			this.yAxis1 = new NationalInstruments.UI.YAxis();
			this.xyCursor2 = new NationalInstruments.UI.XYCursor();
			((System.ComponentModel.ISupportInitialize)(this.plot)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xyCursor1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.xyCursor2)).BeginInit();
			this.SuspendLayout();
			// 
			// plot
			// 
			this.plot.Cursors.AddRange(new NationalInstruments.UI.XYCursor[] {
            this.xyCursor1,
            this.xyCursor2});
			this.plot.Dock = System.Windows.Forms.DockStyle.Fill;
			this.plot.InteractionMode = ( (NationalInstruments.UI.GraphInteractionModes)(255));
			this.plot.Location = new System.Drawing.Point(0, 0);
			this.plot.Name = "plot";
			this.plot.PlotAreaColor = System.Drawing.Color.White;
			this.plot.Plots.AddRange(new NationalInstruments.UI.ScatterPlot[] {
            this.scatterPlot1});
			this.plot.Size = new System.Drawing.Size(320, 240);
			this.plot.TabIndex = 0;
			this.plot.XAxes.AddRange(new NationalInstruments.UI.XAxis[] {
            this.xAxis1});
			this.plot.YAxes.AddRange(new NationalInstruments.UI.YAxis[] {
            this.yAxis1});
			this.plot.XAxisRangeChanged += new NationalInstruments.UI.XAxisEventHandler(this.plot_XAxisRangeChanged);
			this.plot.KeyDown += new System.Windows.Forms.KeyEventHandler(this.plot_KeyDown);
			// 
			// xyCursor1
			// 
			this.xyCursor1.LabelVisible = true;
			this.xyCursor1.Plot = this.scatterPlot1;
			this.xyCursor1.SnapMode = NationalInstruments.UI.CursorSnapMode.SnapToDataPoint;
			this.xyCursor1.AfterMove += new NationalInstruments.UI.AfterMoveXYCursorEventHandler(this.xyCursor1_AfterMove);
			// 
			// scatterPlot1
			// 
			this.scatterPlot1.LineColor = System.Drawing.Color.Black;
			this.scatterPlot1.LineColorPrecedence = NationalInstruments.UI.ColorPrecedence.UserDefinedColor;
			this.scatterPlot1.XAxis = this.xAxis1;
			this.scatterPlot1.YAxis = this.yAxis1;
			// 
			// xAxis1
			// 
			this.xAxis1.AutoMinorDivisionFrequency = 4;
			this.xAxis1.EditRangeNumericFormatMode = NationalInstruments.UI.NumericFormatMode.CreateEngineeringMode("ee", true);
			this.xAxis1.MajorDivisions.GridColor = System.Drawing.Color.Gray;
			this.xAxis1.MajorDivisions.GridVisible = true;
			this.xAxis1.MinorDivisions.GridColor = System.Drawing.Color.LightGray;
			this.xAxis1.MinorDivisions.GridVisible = true;
			this.xAxis1.Range = new NationalInstruments.UI.Range(0, 1);
			// 
			// yAxis1
			// 
			this.yAxis1.AutoMinorDivisionFrequency = 4;
			this.yAxis1.MajorDivisions.GridColor = System.Drawing.Color.Gray;
			this.yAxis1.MajorDivisions.GridVisible = true;
			this.yAxis1.MinorDivisions.GridColor = System.Drawing.Color.LightGray;
			this.yAxis1.MinorDivisions.GridVisible = true;
			this.yAxis1.Mode = NationalInstruments.UI.AxisMode.AutoScaleVisibleLoose;
			this.yAxis1.Range = new NationalInstruments.UI.Range(0, 1);
			// 
			// xyCursor2
			// 
			this.xyCursor2.LabelVisible = true;
			this.xyCursor2.LabelXFormat = new NationalInstruments.UI.FormatString(NationalInstruments.UI.FormatStringMode.Numeric, "G5");
			this.xyCursor2.LineStyle = NationalInstruments.UI.LineStyle.Dash;
			this.xyCursor2.Plot = this.scatterPlot1;
			this.xyCursor2.SnapMode = NationalInstruments.UI.CursorSnapMode.SnapToDataPoint;
			this.xyCursor2.AfterMove += new NationalInstruments.UI.AfterMoveXYCursorEventHandler(this.xyCursor2_AfterMove);
			// 
			// GuiXYPlot
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.plot);
			this.Name = "GuiXYPlot";
			this.Size = new System.Drawing.Size(320, 240);
			((System.ComponentModel.ISupportInitialize)(this.plot)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xyCursor1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.xyCursor2)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private NationalInstruments.UI.WindowsForms.ScatterGraph plot;
		private NationalInstruments.UI.ScatterPlot scatterPlot1;
		private NationalInstruments.UI.XAxis xAxis1;
		private NationalInstruments.UI.YAxis yAxis1;
		private NationalInstruments.UI.XYCursor xyCursor1;
		private NationalInstruments.UI.XYCursor xyCursor2;
	}

}
