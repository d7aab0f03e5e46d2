using System;
using System.Windows.Forms;
using System.Drawing;

using NationalInstruments.UI;

namespace Sellania.Vna.Data.Gui {
	/// <summary>Scatter or x-y plot</summary>
	public partial class GuiXYPlot : UserControl {

		/// <summary>Plot colors</summary>
		public static Color[] Colors = new Color[] {
			Color.Black,
			Color.Brown,
			Color.Red,
			Color.Orange,
			Color.Yellow,
			Color.Green,
			Color.Blue,
			Color.Violet,
			Color.Gray,
			Color.LightGray,
		};

		/// <summary>Text colors readable on the matching entries of <see cref="Colors"/></summary>
		public static Color[] TextColors = new Color[] {
			Color.White,
			Color.White,
			Color.White,
			Color.Black,
			Color.Black,
			Color.White,
			Color.White,
			Color.White,
			Color.White,
			Color.Black,
		};

		public GuiXYPlot() {
			InitializeComponent();
		}

		#region Event: Cursor1AfterMove

		/// <summary>Occurs after a cursor have been moved.</summary>
		public event EventHandler Cursor1AfterMove;

		/// <summary>Raises the <see cref="Cursor1AfterMove"/> event.</summary>
		protected virtual void OnCursor1AfterMove(EventArgs e) {
			Cursor1AfterMove?.Invoke(this, e);
		}

		#region XYCursor1

		/// <summary>The trace index of the first cursor.</summary>
		public int Cursor1TraceIndex {
			get {
				if(xyCursor1.Plot is ScatterPlot) {
					return this.PlotControl.Plots.IndexOf(xyCursor1.Plot as ScatterPlot);
				}
				return -1;
			}
		}

		/// <summary>The index of the first cursor in its trace.</summary>
		public int Cursor1Index => xyCursor1.GetCurrentIndex();

		/// <summary>Moves the first cursor.</summary>
		/// <remarks>
		/// Negative indices are ignored.
		/// An index beyond the end of the trace moves the cursor to the first point.
		/// </remarks>
		public void MoveCursor1(int traceIndex, int index) {
			if(traceIndex >= 0 && index >= 0) {
				if(Cursor1TraceIndex != traceIndex || Cursor1Index != index) {
					if(traceIndex < this.PlotControl.Plots.Count) {
						xyCursor1.Plot = (XYPlot)this.PlotControl.Plots[traceIndex];
						int count = xyCursor1.Plot.GetXData().Length;
						if(index < count) {
							xyCursor1.MoveCursorSafe(index);
						}else if(count > 0) {
							xyCursor1.MoveCursorSafe(0);
						}else {
							xyCursor1.Plot = null;
						}
					}
				}
			}
		}

		/// <summary>Moves the first cursor.</summary>
		/// <remarks>
		/// Negative indices are ignored.
		/// An index beyond the end of the trace moves the cursor to the first point.
		/// </remarks>
		/// <param name="index">the new index in the current trace</param>
		public void MoveCursor1(int index) {
			if(index >= 0 && xyCursor1.Plot != null && Cursor1Index != index) {
				int count = xyCursor1.Plot.GetXData().Length;
				if(index < count) {
					xyCursor1.MoveCursorSafe(index);
				}else if(count > 0) {
					xyCursor1.MoveCursorSafe(0);
				}else {
					xyCursor1.Plot = null;
				}
			}
		}

		#endregion

		#endregion Event: Cursor1AfterMove

		#region Local event: Cursor2AfterMove

		/// <summary>Occurs after a cursor have been moved.</summary>
		public event EventHandler Cursor2AfterMove;

		/// <summary>Raises the <see cref="Cursor2AfterMove"/> event.</summary>
		protected virtual void OnCursor2AfterMove(EventArgs e) {
			if(Cursor2AfterMove != null) Cursor2AfterMove(this, e);
		}

		#region XYCursor2

		/// <summary>The trace index of the second cursor.</summary>
		public int Cursor2TraceIndex {
			get {
				if(xyCursor2.Plot is ScatterPlot) {
					return this.PlotControl.Plots.IndexOf(xyCursor2.Plot as ScatterPlot);
				}
				return -1;
			}
		}

		/// <summary>The index of the second cursor in its trace.</summary>
		public int Cursor2Index => xyCursor2.GetCurrentIndex();

		/// <summary>Moves the second cursor.</summary>
		/// <remarks>
		/// Negative indices are ignored.
		/// An index beyond the end of the trace moves the cursor to the last point.
		/// </remarks>
		public void MoveCursor2(int traceIndex, int index) {
			if(traceIndex >= 0 && index >= 0) {
				if(Cursor2TraceIndex != traceIndex || Cursor2Index != index) {
					if(traceIndex < this.PlotControl.Plots.Count) {
						xyCursor2.Plot = (XYPlot)this.PlotControl.Plots[traceIndex];
						int count = xyCursor2.Plot.GetXData().Length;
						if(index < count) {
							xyCursor2.MoveCursorSafe(index);
						}else if(count > 0) {
							xyCursor2.MoveCursorSafe(count-1);
						}else {
							xyCursor2.Plot = null;
						}
					}
				}
			}
		}

		/// <summary>Moves the second cursor.</summary>
		/// <remarks>
		/// Negative indices are ignored.
		/// An index beyond the end of the trace moves the cursor to the last point.
		/// </remarks>
		/// <param name="index">the new index in the current trace</param>
		public void MoveCursor2(int index) {
			if(index >= 0 && xyCursor2.Plot != null && Cursor2Index != index) {
				int count = xyCursor2.Plot.GetXData().Length;
				if(index < count) {
					xyCursor2.MoveCursorSafe(index);
				}else if(count > 0) {
					xyCursor2.MoveCursorSafe(count - 1);
				}else {
					xyCursor2.Plot = null;
				}
			}
		}

		#endregion

		#endregion Event: Cursor2AfterMove

		#region Local event: XAxisRangeChanged

		void plot_XAxisRangeChanged(object sender, NationalInstruments.UI.XAxisEventArgs e) {
			OnXAxisRangeChanged(e);
		}

		/// <summary>Occurs after the X-Axis range has been changed.</summary>
		public event EventHandler XAxisRangeChanged;

		/// <summary>Raises the <see cref="XAxisRangeChanged"/> event.</summary>
		protected virtual void OnXAxisRangeChanged(EventArgs e) {
			if(XAxisRangeChanged != null) XAxisRangeChanged(this, e);
		}

		#endregion Local event: XAxisRangeChanged

	}

}
