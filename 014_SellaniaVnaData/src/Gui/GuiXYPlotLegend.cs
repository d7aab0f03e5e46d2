namespace Sellania.Vna.Data.Gui
{
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.Windows.Forms;
    using NationalInstruments.UI;
    using NationalInstruments.UI.WindowsForms;

    /// <summary>
    /// Display a legend of the graphed data series.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class GuiXYPlotLegend : UserControl
    {
        /// <summary>
        /// An NI plot only seems to be able to draw a legend for data
        /// it contains.  We need a plot just to provide a drawing
        /// context for a Series (line) that represents a set of data.
        /// </summary>
        private ScatterGraph dummy;

        /// <summary>
        /// The labels for data series.
        /// </summary>
        private string[] items;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The legend control.
        /// </summary>
        private Legend legend1;

        /// <summary>
        /// Initializes a new instance of the GuiXYPlotLegend class.
        /// </summary>
        public GuiXYPlotLegend()
        {
            // set the plot area to the default color
            // if it defaults to transparent, outlines of bars
            // appear on top of each other and it looks terrible.
            this.dummy = new ScatterGraph
            {
                PlotAreaColor = Color.White
            };
            // Start with an empty list so Items can be read before it is ever set.
            this.items = new string[0];
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets or sets the Legend Items (strings)
        /// </summary>
        public string[] Items
        {
            get
            {
                return this.items;
            }

            set
            {
                this.items = value;
                int c = this.items.Length;
                // Both collections are rebuilt on every set, so legend entry i stays bound to
                // dummy plot i. Clearing the legend first drops entries that still point at the
                // plots removed next.
                this.legend1.Items.Clear();
                this.dummy.Plots.Clear();
                // Colours cycle by the same index rule GuiXYPlotSimple uses for its traces, so
                // item i gets the colour of trace i; with N colours, item N reuses colour 0.
                for (int i = 0; i < c; i++)
                {
                    // add a plot to the context, set its color
                    this.dummy.Plots.Add(new ScatterPlot
                    {
                        LineColor = GuiXYPlot.Colors[i % GuiXYPlot.Colors.Length],
                        LineWidth = 2
                    });

                    // create a legend item for the plot
                    LegendItem li = new LegendItem
                    {
                        Source = this.dummy.Plots[i],
                        Text = this.items[i]
                    };
                    this.legend1.Items.Add(li);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the legend has a border
        /// </summary>
        public bool Border
        {
            get
            {
                // Any border style other than None reads as true, while setting true always gives
                // Solid.
                return this.legend1.Border != NationalInstruments.UI.Border.None;
            }

            set
            {
                this.legend1.Border = value ?
                    NationalInstruments.UI.Border.Solid :
                    NationalInstruments.UI.Border.None;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the legend items flow
        /// left to right (true) or top to bottom (false)
        /// </summary>
        public bool LeftToRight
        {
            get
            {
                return this.legend1.ItemLayoutMode == LegendItemLayoutMode.LeftToRight;
            }

            set
            {
                this.legend1.ItemLayoutMode = value ?
                    LegendItemLayoutMode.LeftToRight :
                    LegendItemLayoutMode.TopToBottom;
            }
        }

        /// <summary>
        /// Computes the preferred size of the legend.
        /// </summary>
        /// <param name="proposedSize">The proposed size.</param>
        /// <returns>The preferred size of the legend.</returns>
        public override Size GetPreferredSize(Size proposedSize)
        {
            // The size follows the docked legend, so it tracks the item count and layout
            // direction.
            return this.legend1.GetPreferredSize(proposedSize);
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
            this.legend1 = new Legend();
            ((ISupportInitialize)this.legend1).BeginInit();
            this.SuspendLayout();

            // legend1
            this.legend1.Dock = DockStyle.Fill;
            this.legend1.ItemSize = new Size(32, 14);
            this.legend1.Location = new Point(0, 0);
            this.legend1.Name = "legend1";
            this.legend1.Size = new Size(160, 80);
            this.legend1.TabIndex = 8;
            this.legend1.VerticalScrollMode = ScrollMode.Auto;

            // GuiXYPlotLegend
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.legend1);
            this.Name = "GuiXYPlotLegend";
            this.Size = new Size(160, 80);
            ((ISupportInitialize)this.legend1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
