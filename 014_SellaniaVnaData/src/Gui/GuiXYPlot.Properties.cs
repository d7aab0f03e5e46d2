/*
 * Maps the public axis settings (auto-scaling, log scale, captions, ranges) onto the graph's first
 * x- and y-axis, and rebuilds the graph's traces from jagged arrays. PlotXY and PlotCartesian both
 * clear every plot, create one ScatterPlot per trace with a colour cycling through Colors, and add
 * shaded uncertainty bands or covariance-ellipse fills. After the traces, both methods bind the
 * two cursors to the first non-empty trace: cursor 1 goes to the first point and cursor 2 to the
 * last. PreparePlotXY2ndYScale caches a series and adds a hidden right-hand axis; PlotXY redraws
 * that series on each call. The cursor AfterMove handlers build label text from the bound plot's
 * Tag and then raise the public cursor events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using NationalInstruments.UI;
using NationalInstruments.UI.WindowsForms;

namespace Sellania.Vna.Data.Gui {

	partial class GuiXYPlot {

		#region AutoScalingY

		/// <summary>
		/// Mirrors whether the first x-axis auto-scales. The axis mode is written only when this
		/// value actually flips.
		/// </summary>
		bool autoScaleX = true;

		/// <summary>Specifies whether ranges are automatically scaled.</summary>
		public bool AutoScaleX {
			get {
				return autoScaleX;
			}
			set {
				if(value != autoScaleX) {
					autoScaleX = value;
					// Auto mode depends on the scale type: loose for logarithmic, exact for
					// linear. The XScaleLog setter picks the same modes, so the result does not
					// depend on which of the two properties is set first.
					if(value) {
						if(this.XScaleLog) {
							this.plot.XAxes[0].Mode = AxisMode.AutoScaleLoose;
						}else {
							this.plot.XAxes[0].Mode = AxisMode.AutoScaleExact;
						}
					}else {
						this.plot.XAxes[0].Mode = AxisMode.Fixed;
					}
				}
			}
		}

		bool autoScaleY = true;

		/// <summary>Specifies whether ranges are automatically scaled.</summary>
		public bool AutoScaleY {
			get {
				return autoScaleY;
			}
			set {
				if(value != autoScaleY) {
					autoScaleY = value;
					if(value) {
						// This is the same mode the designer gives the y-axis.
						this.plot.YAxes[0].Mode = AxisMode.AutoScaleVisibleLoose;
					}else {
						this.plot.YAxes[0].Mode = AxisMode.Fixed;
					}
				}
			}
		}

		#endregion AutoScalingY

		#region XAxis

		/// <summary>The name of the domain resp. the x-axis.</summary>
		public string XLabel {
			get { return this.plot.XAxes[0].Caption; }
			set { this.plot.XAxes[0].Caption = value; }
		}

		/// <summary>Use logarithmic scaling for the x-axis.</summary>
		public bool XScaleLog {
			// There is no backing field; the state is read straight from the axis ScaleType.
			get { return this.plot.XAxes[0].ScaleType == ScaleType.Logarithmic; }
			set {
				// Changing the scale type also re-derives the axis mode from AutoScaleX, matching
				// the modes the AutoScaleX setter chooses.
				if(value != this.XScaleLog) {
					if(value) {
						this.plot.XAxes[0].ScaleType = ScaleType.Logarithmic;
						if(AutoScaleX) {
							this.plot.XAxes[0].Mode = AxisMode.AutoScaleLoose;
						}else {
							this.plot.XAxes[0].Mode = AxisMode.Fixed;
						}
					}else {
						this.plot.XAxes[0].ScaleType = ScaleType.Linear;
						if(AutoScaleX) {
							this.plot.XAxes[0].Mode = AxisMode.AutoScaleExact;
						}else {
							this.plot.XAxes[0].Mode = AxisMode.Fixed;
						}
					}
				}
			}
		}

		/// <summary>The minimum of the x-axis range.</summary>
		/// <remarks>Use <see cref="SetXRange"/> to change it.</remarks>
		public double XScaleMin { get { return this.plot.XAxes[0].Range.Minimum; } }

		/// <summary>The maximum of the x-axis range.</summary>
		/// <remarks>Use <see cref="SetXRange"/> to change it.</remarks>
		public double XScaleMax { get { return this.plot.XAxes[0].Range.Maximum; } }

		/// <summary>Sets the x-axis scale range.</summary>
		public void SetXRange(double min, double max) {
			// The range is replaced only when both ends are finite and min < max. Otherwise the
			// call does nothing, e.g. SetXRange(5, 5) or SetXRange(0, double.NaN) leaves the range
			// unchanged.
			if(!double.IsNaN(min) && !double.IsInfinity(min) && !double.IsNaN(max) && !double.IsInfinity(max)
			  && min < max) {
				this.plot.XAxes[0].Range = new NationalInstruments.UI.Range(min, max);
			}
		}

		#endregion XAxis

		#region YScale

		/// <summary>The name of the range resp. the y-axis.</summary>
		public string YLabel {
			get { return this.plot.YAxes[0].Caption; }
			set { this.plot.YAxes[0].Caption = value; }
		}

		/// <summary>Use logarithmic scaling for the y-axis.</summary>
		public bool YScaleLog {
			get { return this.plot.YAxes[0].ScaleType == ScaleType.Logarithmic; }
			set {
				// Unlike XScaleLog, this setter leaves the axis mode untouched.
				if(value) {
					this.plot.YAxes[0].ScaleType = ScaleType.Logarithmic;
				}else {
					this.plot.YAxes[0].ScaleType = ScaleType.Linear;
				}
			}
		}

		/// <summary>The minimum of the y-axis range.</summary>
		/// <remarks>Use <see cref="SetYRange"/> to change it.</remarks>
		public double YScaleMin { get { return this.plot.YAxes[0].Range.Minimum; } }

		/// <summary>The maximum of the y-axis range.</summary>
		/// <remarks>Use <see cref="SetYRange"/> to change it.</remarks>
		public double YScaleMax { get { return this.plot.YAxes[0].Range.Maximum; } }

		/// <summary>Sets the range axis scale range.</summary>
		public void SetYRange(double min, double max) {
			if(!double.IsNaN(min) && !double.IsInfinity(min) && !double.IsNaN(max) && !double.IsInfinity(max)
			  && min < max) {
				this.plot.YAxes[0].Range = new NationalInstruments.UI.Range(min, max);
			}
		}

		#endregion YScale

		#region Plot

		/// <summary>The graph control with data and cursors.</summary>
		public ScatterGraph PlotControl { get { return this.plot; } }

		/// <summary>The cursor's visibility.</summary>
		public bool Cursor1 {
			get { return this.xyCursor1.Visible; }
			set {
				// The cursor's plot is read before the visibility change and assigned back after
				// it, so the cursor stays bound to the same trace.
				var plot = this.xyCursor1.Plot;
				this.xyCursor1.Visible = value;
				this.xyCursor1.Plot = plot;
				// Only when the cursor is being shown and its x lies outside the visible x-range
				// is it moved to the centre of both ranges. For example, x 0..10 and y -1..1 gives
				// (5, 0). Any exception from MoveCursor is swallowed, and the cursor stays where
				// it was.
				if(!((XScaleMin <= xyCursor1.XPosition && xyCursor1.XPosition <= XScaleMax))  &&  value) {
					try {
						this.xyCursor1.MoveCursor(((XScaleMax - XScaleMin) / 2.0 + XScaleMin),
						                          ((YScaleMax - YScaleMin) / 2.0 + YScaleMin));
					}catch{}
				}
			}
		}

		/// <summary>The cursor's visibility.</summary>
		public bool Cursor2 {
			get { return this.xyCursor2.Visible; }
			set {
				var plot = this.xyCursor2.Plot;
				this.xyCursor2.Visible = value;
				this.xyCursor2.Plot = plot;
				if(!((XScaleMin <= xyCursor2.XPosition && xyCursor2.XPosition <= XScaleMax))  &&  value) {
					try {
						this.xyCursor2.MoveCursor(((XScaleMax - XScaleMin) / 2.0 + XScaleMin),
						                          ((YScaleMax - YScaleMin) / 2.0 + YScaleMin));
					}catch{}
				}
			}
		}

		#region Cartesian

		/// <summary>
		/// The single-trace overloads wrap their arrays into one-element jagged arrays and delegate
		/// to the jagged-array form.
		/// </summary>
		public void PlotXY(double[] x, double[] y) {
			PlotXY(new double[][] { x }, new double[][] { y });
		}

		public void PlotXY(double[] x, double[] y, double[] u_y) {
			PlotXY(new double[][] { x }, new double[][] { y }, new double[][] { u_y });
		}

		public void PlotXY(double[][] x, double[][] y) {
			PlotXY(x, y, null);
		}

		/// <summary>Plots the traces, with uncertainty bands where <paramref name="u_y"/> is given.</summary>
		public void PlotXY(double[][] x, double[][] y, double[][] u_y) {
			// The trace count comes from x, so y (and u_y when given) must have at least that many
			// entries. A null u_y becomes an array of n nulls, so every trace takes the no-band
			// path.
			int n = x.Length;
			double[][] _u_y;
			if(u_y == null) {
				_u_y = new double[n][];
			}else {
				_u_y = u_y;
			}
			int m;
			List<double> sx, sy, upper, lower;
			double val;
			ScatterPlot[] scatterPlot = new ScatterPlot[n];
			// Everything is removed, including earlier bands and the secondary-scale plot. The
			// secondary plot is re-added first and therefore sits ahead of all traces in the Plots
			// collection.
			plot.ClearData();
			plot.Plots.Clear();
			this.PlotXY2ndYScale();

			for(int i = 0; i < n; i++) {
				// The point count comes from y[i], so x[i] must hold at least that many values.
				m = y[i].Length;
				scatterPlot[i] = new ScatterPlot();
				scatterPlot[i].Tag = "Trace " + (i + 1).ToString();
				scatterPlot[i].XAxis = this.plot.XAxes[0];
				scatterPlot[i].YAxis = this.plot.YAxes[0];
				scatterPlot[i].LineWidth = 2;
				scatterPlot[i].LineColor = Colors[i % Colors.Length];
				scatterPlot[i].PointColor = Colors[i % Colors.Length];
				// A trace with a single point is drawn with a plus marker instead of only a line.
				scatterPlot[i].PointStyle = (m>1 ? PointStyle.None : PointStyle.Plus);
				scatterPlot[i].ProcessSpecialValues = true;
				bool ok;
				if(_u_y[i] != null) {
					// A band is drawn only when the uncertainty array has exactly one value per
					// point. A length mismatch drops the band for that trace without any error.
					ok = (_u_y[i].Length == m);
				} else {
					ok = false;
				}
				sx = new List<double>(m);
				sy = new List<double>(m);
				if(ok) {
					upper = new List<double>(m);
					lower = new List<double>(m);
				}else {
					upper = null;
					lower = null;
				}
				for(int j = 0; j < m; j++) {
					sx.Add(x[i][j]);
					sy.Add(this.RoundToSignificantDigits(y[i][j], 15));
					if(ok) {
						val = _u_y[i][j];
						// A NaN uncertainty is treated as zero, so at that point the band
						// collapses onto the trace instead of taking NaN.
						if(double.IsNaN(val)) val = 0.0;
						upper.Add(this.RoundToSignificantDigits(y[i][j] + val, 15));
						lower.Add(this.RoundToSignificantDigits(y[i][j] - val, 15));
					}
				}
				scatterPlot[i].PlotXY(sx.ToArray(), sy.ToArray());

				if(ok) {
					// Alpha 63 out of 255 gives the band about a quarter of the trace colour's
					// opacity.
					var bandColor = Color.FromArgb(63, Colors[i % Colors.Length]);
					ScatterPlot plot2 = new ScatterPlot();
					plot2.Tag = "Trace " + (i + 1).ToString() + " + Unc";
					plot2.XAxis = this.plot.XAxes[0];
					plot2.YAxis = this.plot.YAxes[0];
					plot2.LineWidth = 1;
					plot2.LineColor = bandColor;
					plot2.PointColor = bandColor;
					plot2.PointStyle = (m>1 ? PointStyle.None : PointStyle.Plus);
					plot2.ProcessSpecialValues = true;
					plot2.PlotXY(sx.ToArray(), upper.ToArray());
					// Both bound curves fill toward the trace itself as the reference line. The
					// upper curve shades between the trace and trace+u, and the lower curve
					// (below) shades between the trace and trace-u.
					plot2.BasePlot = scatterPlot[i];
					plot2.FillBase = XYPlotFillBase.ReferenceLine;
					plot2.FillMode = PlotFillMode.FillToBase;
					plot2.FillToBaseColor = bandColor;
					this.plot.Plots.Add(plot2);
					ScatterPlot plot1 = new ScatterPlot();
					plot1.Tag = "Trace " + (i + 1).ToString() + " - Unc";
					plot1.XAxis = this.plot.XAxes[0];
					plot1.YAxis = this.plot.YAxes[0];
					plot1.LineWidth = 1;
					plot1.LineColor = bandColor;
					plot1.PointColor = bandColor;
					plot1.PointStyle = (m>1 ? PointStyle.None : PointStyle.Plus);
					plot1.ProcessSpecialValues = true;
					plot1.PlotXY(sx.ToArray(), lower.ToArray());
					plot1.BasePlot = scatterPlot[i];
					plot1.FillBase = XYPlotFillBase.ReferenceLine;
					plot1.FillMode = PlotFillMode.FillToBase;
					plot1.FillToBaseColor = bandColor;
					this.plot.Plots.Add(plot1);
				}

			}
			// Traces are appended after all band plots. In the Plots collection, which
			// Cursor1TraceIndex and MoveCursor1 use, a trace's index is therefore shifted. For
			// example, two traces that both have bands and no secondary plot sit at indices 4 and
			// 5.
			plot.Plots.AddRange(scatterPlot);
			// Both cursors go to the first trace with any x values. Cursor 1 snaps to its first
			// point and cursor 2 to its last. The break stops after that trace.
			for(int i = 0; i < n; i++) {
				if(x[i].Length != 0) {
					this.xyCursor1.Plot = scatterPlot[i];
					this.xyCursor1.SnapMode = CursorSnapMode.SnapToDataPoint;
					xyCursor1.MoveCursorSafe(0);
					this.xyCursor2.Plot = scatterPlot[i];
					this.xyCursor2.SnapMode = CursorSnapMode.SnapToDataPoint;
					xyCursor2.MoveCursorSafe(x[i].Length - 1);
					break;
				}
			}
			Refresh();
		}

		/// <summary>
		/// The arrays are stored by reference. Changes the caller makes to them later show up at
		/// the next PlotXY call.
		/// </summary>
		double[] _x2ndYScaleCache = null;
		double[] _y2ndYScaleCache = null;

		internal void PreparePlotXY2ndYScale(double[] x, double[] y) {
			_x2ndYScaleCache = x;
			_y2ndYScaleCache = y;
			// The second y-axis is created only once; later calls just replace the cached data.
			if(plot.YAxes.Count < 2) {
				YAxis axis = new YAxis();
				axis.Position = YAxisPosition.Right;
				axis.Range = new Range(0, 1);
				// The right-hand axis is hidden and fixed to 0..1, and it does not respond to user
				// interaction. The cached y values are therefore drawn against a constant 0..1
				// scale.
				axis.Mode = AxisMode.Fixed;
				axis.InteractionMode = ScaleInteractionMode.NoChange;
				axis.Visible = false;
				axis.RangeChanged += yAxis2_RangeChanged;
				plot.YAxes.Add(axis);
			}
		}

		/// <summary>
		/// Any change to the second axis's range is reset to 0..1, which keeps that scale pinned.
		/// </summary>
		void yAxis2_RangeChanged(object sender, EventArgs e) {
			this.plot.YAxes[1].Range = new Range(0, 1);
		}

		/// <summary>
		/// This does nothing until PreparePlotXY2ndYScale has supplied data. That method is also
		/// what guarantees YAxes[1] exists for the lines below.
		/// </summary>
		void PlotXY2ndYScale() {
			if(_x2ndYScaleCache == null || _y2ndYScaleCache == null) {
				return;
			}
			ScatterPlot plot = new ScatterPlot();
			plot.XAxis = this.plot.XAxes[0];
			plot.YAxis = this.plot.YAxes[1];
			Color color = Color.SteelBlue;
			plot.LineWidth = 1;
			plot.LineStyle = LineStyle.Dot;
			plot.LineColor = color;
			// The series is drawn as a dotted steel-blue line. Below it, a translucent fill runs
			// down to y = 0.
			plot.FillBase = XYPlotFillBase.YValue;
			plot.BaseYValue = 0;
			Color transparent = Color.FromArgb(63, color);
			plot.FillMode = PlotFillMode.FillToBase;
			plot.FillToBaseColor = transparent;
			plot.ProcessSpecialValues = true;
			plot.PlotXY(_x2ndYScaleCache, _y2ndYScaleCache);
			this.plot.Plots.Add(plot);
		}

		#endregion Cartesian

		#region Cartesian

		public void PlotCartesian(double[] x, double[] y) {
			PlotCartesian(new double[][] {x}, new double[][] {y});
		}

		public void PlotCartesian(double[] x, double[] y, string[] info) {
			PlotCartesian(new double[][] { x }, new double[][] { y }, new string[][] {info});
		}

		public void PlotCartesian(double[] x, double[] y, double[][,] cv) {
			PlotCartesian(new double[][] { x }, new double[][] { y }, new double[][][,] { cv });
		}

		public void PlotCartesian(double[] x, double[] y, double[][,] cv, string[] info) {
			PlotCartesian(new double[][] { x }, new double[][] { y }, new double[][][,] { cv }, new string[][] { info });
		}

		public void PlotCartesian(double[][] x, double[][] y) {
			PlotCartesian(x, y, null, null);
		}

		public void PlotCartesian(double[][] x, double[][] y, string[][] info) {
			PlotCartesian(x, y, null, info);
		}

		/// <summary>Plot cartesian data with covariance information.</summary>
		/// <param name="x">domain values</param>
		/// <param name="y">range values</param>
		/// <param name="cv">covariance matrix</param>
		public void PlotCartesian(double[][] x, double[][] y, double[][][,] cv) {
			PlotCartesian(x, y, cv, null);
		}

		/// <summary>Plot cartesian data with covariance information and additional info.</summary>
		/// <param name="x">domain values</param>
		/// <param name="y">range values</param>
		/// <param name="cv">covariance matrix</param>
		public void PlotCartesian(double[][] x, double[][] y, double[][][,] cv, string[][] info) {
			// The structure is the same as PlotXY, but each point carries a 2x2 covariance matrix
			// instead of a scalar uncertainty. This method does not redraw the secondary-scale
			// series.
			int n = x.Length;
			double[][][,] _cv;
			if(cv == null) {
				_cv = new double[n][][,];
			}else {
				_cv = cv;
			}
			int m;
			List<double> sx, sy;
			List<double[,]> sCv;
			ScatterPlot[] scatterPlot = new ScatterPlot[n];
			plot.ClearData();
			plot.Plots.Clear();

			for(int i = 0; i < n; i++) {
				m = y[i].Length;
				scatterPlot[i] = new ScatterPlot();
				var tag = "Trace " + (i + 1).ToString();
				scatterPlot[i].XAxis = this.plot.XAxes[0];
				scatterPlot[i].YAxis = this.plot.YAxes[0];
				scatterPlot[i].LineWidth = 2;
				scatterPlot[i].LineColor = Colors[i % Colors.Length];
				scatterPlot[i].PointColor = Colors[i % Colors.Length];
				scatterPlot[i].PointStyle = (m>1 ? PointStyle.None : PointStyle.Plus);
				scatterPlot[i].ProcessSpecialValues = true;
				bool ok;
				// Ellipses are drawn only when there is one covariance matrix per point.
				if(_cv[i] != null) {
					ok = (_cv[i].Length == y[i].Length);
				} else {
					ok = false;
				}
				sx = new List<double>(m);
				sy = new List<double>(m);
				if(ok) {
					sCv = new List<double[,]>(m);
				}else {
					sCv = null;
				}
				var info2 = new string[m];
				for(int j = 0; j < m; j++) {
					// When both x and y of a point are non-finite, x is replaced by 0. A point
					// with only a non-finite x keeps it, and RoundToSignificantDigits turns it
					// into NaN.
					if((double.IsNaN(x[i][j]) || double.IsInfinity(x[i][j])) && (double.IsNaN(y[i][j]) || double.IsInfinity(y[i][j]))) {
						sx.Add(0.0);
					}else {
						sx.Add(this.RoundToSignificantDigits(x[i][j], 15));
					}
					sy.Add(this.RoundToSignificantDigits(y[i][j], 15));
					if(ok) {
						sCv.Add(_cv[i][j]);
					}
					if(info != null) {
						// When info is given, info[i] must have an entry for every point. Each
						// label is prefixed with the trace name, e.g. "Trace 2; " + info[1][j].
						info2[j] = tag + "; " + info[i][j];
					}else {
						info2[j] = tag + "; Point " + (j + 1).ToString();
					}
				}
				// The Tag holds one label per point. The cursor handlers index this array by the
				// cursor's current point.
				scatterPlot[i].Tag = info2;
				scatterPlot[i].PlotXY(sx.ToArray(), sy.ToArray());

				if(ok) {
					int pointCount = sx.Count;
					var bandColor = Color.FromArgb(63, Colors[i % Colors.Length]);
					var ellipses = new Ellipse[pointCount];
					var localEllipse1 = new EllipseParameterPlotPoints[pointCount];
					var localEllipse2 = new EllipseParameterPlotPoints[pointCount];
					// Each half of every ellipse is sampled with 101 segments. The outlines of all
					// points are appended into one x/y list per half.
					int localEllipseSegments = 101;
					var localEllipseX1 = new List<double>(pointCount*localEllipseSegments);
					var localEllipseX2 = new List<double>(pointCount*localEllipseSegments);
					var localEllipseY1 = new List<double>(pointCount*localEllipseSegments);
					var localEllipseY2 = new List<double>(pointCount*localEllipseSegments);
					for (int k = 0; k < pointCount; k++) {
						ellipses[k] = new Ellipse(sx[k], sy[k], sCv[k]);
						// A point with zero or non-finite variance on either axis contributes no
						// outline, although its Ellipse is still constructed.
						if(sCv[k][0, 0] == 0.0 || sCv[k][1, 1] == 0.0 || double.IsNaN(sCv[k][0, 0]) || double.IsNaN(sCv[k][1, 1])
						  || double.IsInfinity(sCv[k][0, 0]) || double.IsInfinity(sCv[k][1, 1])) {
							continue;
						}
						// The first half takes the parameters 0 to π, and the second takes 2π back
						// to π.
						localEllipse1[k] = new EllipseParameterPlotPoints(ellipses[k], 0.0, Math.PI, localEllipseSegments);
						localEllipse2[k] = new EllipseParameterPlotPoints(ellipses[k], 2.0*Math.PI, Math.PI, localEllipseSegments);
						localEllipseX1.AddRange(localEllipse1[k].x);
						localEllipseY1.AddRange(localEllipse1[k].y);
						localEllipseX2.AddRange(localEllipse2[k].x);
						localEllipseY2.AddRange(localEllipse2[k].y);
					}
					ScatterPlot plot2 = new ScatterPlot();
					plot2.Tag = "Trace " + (i + 1).ToString() + " + Unc";
					plot2.XAxis = this.plot.XAxes[0];
					plot2.YAxis = this.plot.YAxes[0];
					// The outline plots draw no lines themselves and are not snappable. Only the
					// fill between the two halves, added below, is visible.
					plot2.LineStyle = LineStyle.None;
					plot2.LineToBaseStyle = LineStyle.None;
					plot2.ProcessSpecialValues = true;
					plot2.Snappable = false;
					plot2.ProcessSpecialValues = true;
					plot2.PlotXY(localEllipseX1.ToArray(), localEllipseY1.ToArray());
					this.plot.Plots.Add(plot2);
					ScatterPlot plot1 = new ScatterPlot();
					plot1.Tag = "Trace " + (i + 1).ToString() + " - Unc";
					plot1.XAxis = this.plot.XAxes[0];
					plot1.YAxis = this.plot.YAxes[0];
					plot1.LineStyle = LineStyle.None;
					plot1.LineToBaseStyle = LineStyle.None;
					plot1.ProcessSpecialValues = true;
					plot1.Snappable = false;
					plot1.ProcessSpecialValues = true;
					plot1.PlotXY(localEllipseX2.ToArray(), localEllipseY2.ToArray());
					// The second half fills toward the first half as its reference line, shading
					// the area between the concatenated ellipse halves in the band colour.
					plot1.BasePlot = plot2;
					plot1.FillBase = XYPlotFillBase.ReferenceLine;
					plot1.FillMode = PlotFillMode.FillToBase;
					plot1.FillToBaseColor = bandColor;
					this.plot.Plots.Add(plot1);
				}

			}
			plot.Plots.AddRange(scatterPlot);
			for(int i = 0; i < n; i++) {
				if(x[i].Length != 0) {
					this.xyCursor1.Plot = scatterPlot[i];
					this.xyCursor1.SnapMode = CursorSnapMode.SnapToDataPoint;
					xyCursor1.MoveCursorSafe(0);
					this.xyCursor2.Plot = scatterPlot[i];
					this.xyCursor2.SnapMode = CursorSnapMode.SnapToDataPoint;
					xyCursor2.MoveCursorSafe(x[i].Length - 1);
					break;
				}
			}
			Refresh();
		}

		#endregion Cartesian

		/// <summary>Rounds a value to a specified number of digits.</summary>
		/// <param name="d">the value to round</param>
		/// <param name="digits">The number of digits to which <paramref name="d"/> will be rounded</param>
		/// <remarks><paramref name="digits"/> denotes
		/// significant decimal places on a logarithmic scale.
		/// <para>Example for <paramref name="digits"/> = 2: 3.1415*10^8 -> 3.1*10^8</para></remarks>
		double RoundToSignificantDigits(double d, int digits) {
			// Zero is returned unchanged because Log10(0) would give negative infinity.
			if(d == 0) {
				return d; // add this check because of log10 call below
			}
			double scale;
			if(d > 0) {
				// The scale is the power of ten just above |d|. For example, d = 314150000 gives
				// Log10 ≈ 8.497, floor 8, and scale 1e9. Then d/scale = 0.31415, rounding to 2
				// digits gives 0.31, and the result is 3.1e8. For ±infinity the scale is infinite,
				// so d/scale and the result are NaN.
				scale = Math.Pow(10, Math.Floor(Math.Log10(d)) + 1);
			}else {
				scale = Math.Pow(10, Math.Floor(Math.Log10(-d)) + 1);
			}
			return scale * Math.Round(d / scale, digits);
		}

		#endregion Plot

		#region UI Event Handling

		private void plot_KeyDown(object sender, KeyEventArgs e) {
			// With Ctrl or Shift held the key is ignored. Alt selects cursor 2, and otherwise
			// cursor 1 is used. Only Left and Right step the cursor, to the previous or next
			// point.
			if(e.Control || e.Shift)
				return;
			// cursor 1 or 2 ?
			XYCursor cursor;
			if(e.Alt)
				cursor = this.xyCursor2;
			else
				cursor = this.xyCursor1;
			// move cursor
			switch(e.KeyCode) {
			case Keys.Left: cursor.MovePrevious(); break;
			case Keys.Right: cursor.MoveNext(); break;
			}
		}

		#endregion UI Event Handling

		#region Cursor Events

		private void xyCursor1_AfterMove(object sender, AfterMoveXYCursorEventArgs e) {
			String info = null;
			// A string Tag (as PlotXY sets) is appended to the label as-is. A string array Tag (as
			// PlotCartesian sets) is indexed by the cursor's current point. An empty entry or an
			// index outside the array adds no extra text.
			if(xyCursor1.Plot.Tag is String) {
				var tag = xyCursor1.Plot.Tag as String;
				if(!String.IsNullOrEmpty(tag)) {
					info = "; " + tag;
				}
			} else if(xyCursor1.Plot.Tag is String[]) {
				var infos = xyCursor1.Plot.Tag as String[];
				if(infos != null) {
					int index = xyCursor1.GetCurrentIndex();
					if(0 <= index && index < infos.Length) {
						var tag = infos[index];
						if(!String.IsNullOrEmpty(tag)) {
							info = "; " + tag;
						}
					}
				}
			}
			// The y-label format is rebuilt on every move so the text follows the current point.
			// The public event is raised only after that.
			xyCursor1.LabelYFormat = new FormatStringLabelY(FormatStringMode.Numeric, "G5", info);
			OnCursor1AfterMove(EventArgs.Empty);
		}

		/// <summary>
		/// This is the same label logic as for cursor 1, applied to cursor 2 and raising
		/// Cursor2AfterMove.
		/// </summary>
		private void xyCursor2_AfterMove(object sender, AfterMoveXYCursorEventArgs e) {
			String info = null;
			if(xyCursor2.Plot.Tag is String) {
				var tag = xyCursor2.Plot.Tag as String;
				if(!String.IsNullOrEmpty(tag)) {
					info = "; " + tag;
				}
			} else if(xyCursor2.Plot.Tag is String[]) {
				var infos = xyCursor2.Plot.Tag as String[];
				if(infos != null) {
					int index = xyCursor2.GetCurrentIndex();
					if(0 <= index && index < infos.Length) {
						var tag = infos[index];
						if(!String.IsNullOrEmpty(tag)) {
							info = "; " + tag;
						}
					}
				}
			}
			xyCursor2.LabelYFormat = new FormatStringLabelY(FormatStringMode.Numeric, "G5", info);
			OnCursor2AfterMove(EventArgs.Empty);
		}

		#endregion Cursor Events

	}

}
