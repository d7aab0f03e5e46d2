namespace Sellania.Vna.Data.Gui
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using NationalInstruments.UI;
    using NationalInstruments.UI.WindowsForms;

    /// <summary>
    /// A plot control with the option to support customized axe scales and other
    /// features.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class GuiXYPlotSimple : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The graph control.
        /// </summary>
        private ScatterGraph plot;

        /// <summary>
        /// The initial plot of the graph.
        /// </summary>
        private ScatterPlot scatterPlot1;

        /// <summary>
        /// The X axe of the graph.
        /// </summary>
        private XAxis xAxis1;

        /// <summary>
        /// The Y axe of the graph.
        /// </summary>
        private YAxis yAxis1;

        /// <summary>
        /// True if the X axe scaling should be automatically
        /// determined from the data, false if it is explicitly set.
        /// </summary>
        private bool autoScaleX = true;

        /// <summary>
        /// True if the Y axe scaling should be automatically
        /// determined from the data, false if it is explicitly set.
        /// </summary>
        private bool autoScaleY = true;

        /// <summary>
        /// Initializes a new instance of the GuiXYPlotSimple class.
        /// </summary>
        public GuiXYPlotSimple()
        {
            this.InitializeComponent();
        }

        #region X/Y-axis scaling properties

        /// <summary>
        /// Gets or sets a value indicating whether the scaling of the X axe is automatically
        /// derived from the data or should be explicitly set.
        /// </summary>
        public bool AutoScaleX
        {
            get
            {
                return this.autoScaleX;
            }

            set
            {
                // Only a real change touches the axis mode, so repeating the current value leaves
                // a mode set through PlotControl alone.
                if (value != this.autoScaleX)
                {
                    this.autoScaleX = value;
                    if (value)
                    {
                        // In auto mode the scale type picks the mode: log uses AutoScaleExact,
                        // linear uses AutoScaleLoose. XScaleLog applies the same pairing, so keep
                        // the two setters in step.
                        if (this.XScaleLog)
                        {
                            this.plot.XAxes[0].Mode = AxisMode.AutoScaleExact;
                        }
                        else
                        {
                            this.plot.XAxes[0].Mode = AxisMode.AutoScaleLoose;
                        }
                    }
                    else
                    {
                        this.plot.XAxes[0].Mode = AxisMode.Fixed;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the scaling of the Y axe is automatically
        /// derived from the data or should be explicitly set.
        /// </summary>
        public bool AutoScaleY
        {
            get
            {
                return this.autoScaleY;
            }

            set
            {
                if (value != this.autoScaleY)
                {
                    this.autoScaleY = value;
                    if (value)
                    {
                        // The Y axis uses AutoScaleLoose whether or not YScaleLog is set, because
                        // YScaleLog never changes Mode.
                        this.plot.YAxes[0].Mode = AxisMode.AutoScaleLoose;
                    }
                    else
                    {
                        this.plot.YAxes[0].Mode = AxisMode.Fixed;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the X axe label
        /// </summary>
        public string XLabel
        {
            get
            {
                return this.plot.XAxes[0].Caption;
            }

            set
            {
                this.plot.XAxes[0].Caption = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the X scale is a
        /// logarithmic (Base 10) scale.
        /// </summary>
        public bool XScaleLog
        {
            get
            {
                return this.plot.XAxes[0].ScaleType == ScaleType.Logarithmic;
            }

            set
            {
                // Compared with the axis' current scale type, so repeating the value leaves Mode
                // untouched.
                if (value != this.XScaleLog)
                {
                    if (value)
                    {
                        this.plot.XAxes[0].ScaleType = ScaleType.Logarithmic;
                        if (this.AutoScaleX)
                        {
                            this.plot.XAxes[0].Mode = AxisMode.AutoScaleExact;
                        }
                        else
                        {
                            this.plot.XAxes[0].Mode = AxisMode.Fixed;
                        }
                    }
                    else
                    {
                        this.plot.XAxes[0].ScaleType = ScaleType.Linear;
                        if (this.AutoScaleX)
                        {
                            this.plot.XAxes[0].Mode = AxisMode.AutoScaleLoose;
                        }
                        else
                        {
                            this.plot.XAxes[0].Mode = AxisMode.Fixed;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the minimum for the X axe either explicitly set or set
        /// by autoscaling.
        /// </summary>
        public double XScaleMin
        {
            get
            {
                // Reads whatever range the axis holds now, so the result can change after
                // autoscaling or interactive zoom, pan or range edits.
                return this.plot.XAxes[0].Range.Minimum;
            }
        }

        /// <summary>
        /// Gets the maximum for the X axe either explicitly set or set
        /// by autoscaling.
        /// </summary>
        public double XScaleMax
        {
            get
            {
                return this.plot.XAxes[0].Range.Maximum;
            }
        }

        /// <summary>
        /// Explicitly set the minimum and maximum for the X axe.
        /// </summary>
        /// <param name="min">The new minimum value, ignored if NaN or greater than max.</param>
        /// <param name="max">The new maximum value, ignored if NaN</param>
        public void SetXRange(double min, double max)
        {
            // Bad input is dropped silently, with no exception: NaN, infinities and min >= max.
            // SetXRange(5, 5) leaves the range as it was.
            if (!double.IsNaN(min) && !double.IsInfinity(min) &&
                !double.IsNaN(max) && !double.IsInfinity(max) &&
                min < max)
            {
                this.plot.XAxes[0].Range = new Range(min, max);
            }
        }

        /// <summary>
        /// Gets or sets the Y axe label.
        /// </summary>
        public string YLabel
        {
            get
            {
                return this.plot.YAxes[0].Caption;
            }

            set
            {
                this.plot.YAxes[0].Caption = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Y axe has a Log (Base 10) scale.
        /// </summary>
        public bool YScaleLog
        {
            get
            {
                return this.plot.YAxes[0].ScaleType == ScaleType.Logarithmic;
            }

            set
            {
                if (value)
                {
                    this.plot.YAxes[0].ScaleType = ScaleType.Logarithmic;
                }
                else
                {
                    this.plot.YAxes[0].ScaleType = ScaleType.Linear;
                }
            }
        }

        /// <summary>
        /// Gets the minimum of the Y axe either explicitly set or set
        /// by autoscaling.
        /// </summary>
        public double YScaleMin
        {
            get
            {
                return this.plot.YAxes[0].Range.Minimum;
            }
        }

        /// <summary>
        /// Gets the maximum of the Y axe either explicitly set or set
        /// by autoscaling.
        /// </summary>
        public double YScaleMax
        {
            get
            {
                return this.plot.YAxes[0].Range.Maximum;
            }
        }

        /// <summary>
        /// Explicitly set the Y axe limits.
        /// </summary>
        /// <param name="min">The minimum value for the axe, ignored if NaN or greater than max value.</param>
        /// <param name="max">The maximum value for the axe, ignored if NaN.</param>
        public void SetYRange(double min, double max)
        {
            // Same checks as SetXRange, so equal limits are ignored too.
            if (!double.IsNaN(min) && !double.IsInfinity(min) &&
                !double.IsNaN(max) && !double.IsInfinity(max) &&
                min < max)
            {
                this.plot.YAxes[0].Range = new Range(min, max);
            }
        }
        #endregion

        /// <summary>
        /// Gets the underlying plot control for advanced access.
        /// </summary>
        public ScatterGraph PlotControl
        {
            get
            {
                return this.plot;
            }
        }

        #region plotting routines
        /// <summary>
        /// Plot a single set of X vs Y data (a callable overload)
        /// </summary>
        /// <param name="x">The X points.</param>
        /// <param name="y">The Y points.</param>
        public void PlotXY(double[] x, double[] y)
        {
            // Wraps the pair so a single trace goes through the same path as many.
            this.PlotXY(new double[][] { x }, new double[][] { y });
        }

        /// <summary>
        /// Plot multiple pairs of XY data.
        /// </summary>
        /// <param name="x">
        /// The array of X vectors, there must be a corresponding Y vector of the same
        /// length for each X vector.
        /// </param>
        /// <param name="y">An array of Y vectors.</param>
        public void PlotXY(double[][] x, double[][] y)
        {
            // The trace count comes from x and the point count from y. So y needs at least
            // x.Length vectors, and each x[i] needs at least y[i].Length values; extra X values
            // are ignored.
            int count = x.Length;
            int points;
            List<double> xs;
            List<double> ys;

            ScatterPlot[] plots = new ScatterPlot[count];

            // Every call replaces all traces, including the designer's scatterPlot1, which is not
            // added back.
            this.plot.ClearData();
            this.plot.Plots.Clear();

            for (int indexXyPair = 0; indexXyPair < count; indexXyPair++)
            {
                points = y[indexXyPair].Length;

                // set up a XY series
                ScatterPlot scatterPlot = new ScatterPlot
                {
                    Tag = "Trace " + (indexXyPair + 1),
                    XAxis = this.plot.XAxes[0],
                    YAxis = this.plot.YAxes[0],
                    LineWidth = 2,
                    LineColor = GuiXYPlot.Colors[indexXyPair % GuiXYPlot.Colors.Length],
                    PointColor = GuiXYPlot.Colors[indexXyPair % GuiXYPlot.Colors.Length],
                    PointStyle = points > 1 ? PointStyle.None : PointStyle.Plus,
                    ProcessSpecialValues = true
                };

                // Set the data
                // calls to RoundToSignificantDigits eliminates previously observed
                // floating point display errors in the plot.
                xs = new List<double>(points);
                ys = new List<double>(points);
                for (int indexPoint = 0; indexPoint < points; indexPoint++)
                {
                    xs.Add(x[indexXyPair][indexPoint]);
                    // Only Y values are rounded; X values go to the plot as given.
                    ys.Add(this.RoundToSignificantDigits(y[indexXyPair][indexPoint], 15));
                }

                scatterPlot.PlotXY(xs.ToArray(), ys.ToArray());
                plots[indexXyPair] = scatterPlot;
            }

            // Traces are added together once all are built. Trace i takes Colors[i % length],
            // matching legend item i.
            this.plot.Plots.AddRange(plots);
            // Repaints at once rather than waiting for the next paint message.
            this.Refresh();
        }
        #endregion

        /// <summary>
        /// Rounds a double-precision floating-point value to a specified number of
        /// significant decimal digits.
        /// </summary>
        /// <param name="d">A decimal number to be rounded.</param>
        /// <param name="digits">The number of significant digits.</param>
        /// <returns>The rounded number.</returns>
        private double RoundToSignificantDigits(double d, int digits)
        {
            // Zero must return early: Log10(0) is negative infinity, which makes the scale 0 and
            // the result 0 * NaN, which is NaN.
            if (d == 0)
            {
                return d;
            }

            double scale;
            if (d > 0)
            {
                // The scale is the power of ten just above d, putting d / scale in [0.1, 1). For
                // 1234.5678, Log10 is 3.09, floor 3, scale 10^4, d / scale 0.12345678; for 1000
                // the scale is also 10^4, giving 0.1.
                scale = Math.Pow(10, Math.Floor(Math.Log10(d)) + 1);
            }
            else
            {
                // A negative value takes its scale from its magnitude, so -1234.5678 also gets
                // 10^4.
                scale = Math.Pow(10, Math.Floor(Math.Log10(-d)) + 1);
            }

            // Rounding d / scale to digits decimal places keeps digits significant digits.
            // Math.Round allows at most 15 decimals, so a larger digits throws
            // ArgumentOutOfRangeException. A NaN input comes back as NaN.
            return scale * Math.Round(d / scale, digits);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.plot = new ScatterGraph();
            this.scatterPlot1 = new ScatterPlot();
            this.xAxis1 = new XAxis();
            this.yAxis1 = new YAxis();
            ((ISupportInitialize)this.plot).BeginInit();
            this.SuspendLayout();

            // plot
            this.plot.Dock = DockStyle.Fill;
            this.plot.InteractionMode =
                GraphInteractionModes.ZoomX |
                GraphInteractionModes.ZoomY |
                GraphInteractionModes.ZoomAroundPoint |
                GraphInteractionModes.PanX |
                GraphInteractionModes.PanY |
                GraphInteractionModes.DragCursor |
                GraphInteractionModes.DragAnnotationCaption |
                GraphInteractionModes.EditRange;
            this.plot.Location = new Point(0, 0);
            this.plot.Name = "plot";
            this.plot.PlotAreaColor = Color.White;
            this.plot.Plots.AddRange(new ScatterPlot[] { this.scatterPlot1 });
            this.plot.Size = new Size(320, 240);
            this.plot.TabIndex = 0;
            this.plot.XAxes.AddRange(new XAxis[] { this.xAxis1 });
            this.plot.YAxes.AddRange(new YAxis[] { this.yAxis1 });

            // scatterPlot1
            this.scatterPlot1.LineColor = Color.Black;
            this.scatterPlot1.LineColorPrecedence = ColorPrecedence.UserDefinedColor;
            this.scatterPlot1.XAxis = this.xAxis1;
            this.scatterPlot1.YAxis = this.yAxis1;

            // xAxis1
            this.xAxis1.AutoMinorDivisionFrequency = 4;
            this.xAxis1.EditRangeNumericFormatMode = NumericFormatMode.CreateEngineeringMode("ee", true);
            this.xAxis1.MajorDivisions.GridColor = Color.Gray;
            this.xAxis1.MajorDivisions.GridVisible = true;
            this.xAxis1.MinorDivisions.GridColor = Color.LightGray;
            this.xAxis1.MinorDivisions.GridVisible = true;
            this.xAxis1.Range = new Range(0, 1);

            // yAxis1
            this.yAxis1.AutoMinorDivisionFrequency = 4;
            this.yAxis1.MajorDivisions.GridColor = Color.Gray;
            this.yAxis1.MajorDivisions.GridVisible = true;
            this.yAxis1.MinorDivisions.GridColor = Color.LightGray;
            this.yAxis1.MinorDivisions.GridVisible = true;
            this.yAxis1.Range = new Range(0, 1);

            // GuiXYPlotSimple
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.plot);
            this.Name = "GuiXYPlotSimple";
            this.Size = new Size(320, 240);
            ((ISupportInitialize)this.plot).EndInit();
            this.ResumeLayout(false);
        }
    }
}
