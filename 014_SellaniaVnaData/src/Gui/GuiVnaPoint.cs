/*
 * Shows the uncertainty budget of VNA data at one chosen frequency or time point, for one
 * parameter, under a chosen conversion and format, picked from a tool strip. Setting Data or
 * changing the conversion or time-domain mode rebuilds the point and parameter lists through
 * UpdateFreqParameter, which keeps cached copies of the last lists so a list is only rebuilt when
 * it really changed. Every selection handler ends in UpdateTable; only a change of the selected
 * point passes false, all other paths pass true. The enum-typed properties are thin views over
 * combo box indexes, so the item order filled in Init must match the enum values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Sellania.GuiControls;
using Sellania.UncLib.Core.Data;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Gui;
using Sellania.UncLib.Statistics;
using Sellania.Vna.Data.SignalProcessing;

namespace Sellania.Vna.Data.Gui
{
    /// <summary>
    /// GUI for displaying uncertainty budgets of VNA data at a specific point.
    /// </summary>
    public partial class GuiVnaPoint<T> : UserControl where T :
        IRealNumber<T>, new()
    {
        /// <summary>
        /// Runs from Init after InitializeComponent, so these texts replace the tool tips the
        /// designer set on bFirst and bLast. The option lists are fixed text and are not generated
        /// from the enum names loaded into the combo boxes.
        /// </summary>
        private void InitToolTips()
        {
            cFreq.ToolTipText = "Freq / Time selects a frequency or time point for the uncertainty budget.";
            bFirst.ToolTipText = "First selects the first frequency or time point.";
            bLast.ToolTipText = "Last selects the last frequency or time point.";
            cParameter.ToolTipText = "Parameter selects a parameter for the uncertainty budget.";
            cFormat.ToolTipText = "Format sets the format to:\r\n" +
                "  - Real\r\n" +
                "  - Imag\r\n" +
                "  - Mag\r\n" +
                "  - Mag log\r\n" +
                "  - Mag²\r\n" +
                "  - VSWR\r\n" +
                "  - Phase\r\n" +
                "  - Phase 360\r\n" +
                "  - Phase Unwrap\r\n" +
                "  - Phase Delay\r\n" +
                "  - Group Delay";
            cConv.ToolTipText = "Conv sets the conversion to:\r\n" +
                "  - None\r\n" +
                "  - S/S'\r\n" +
                "  - Passivity Check\r\n" +
                "  - Absorbed Power\r\n" +
                "  - Z-Parameter\r\n" +
                "  - Y-Parameter\r\n" +
                "  - Impedance\r\n" +
                "  - Admittance\r\n" +
                "  - Time Domain";
            cTimeDomainMode.ToolTipText = "Time Domain Mode sets the time domain mode to:\r\n" +
                "  - Low Pass Step\r\n" +
                "  - Low Pass Impulse\r\n" +
                "  - Band Pass Impulse";
            cTimeDomainWindow.ToolTipText = "Window sets the window function used for transforming from frequency domain to time domain to:\r\n" +
                "  - Rectangular\r\n" +
                "  - Triangle\r\n" +
                "  - Hann\r\n" +
                "  - Hamming\r\n" +
                "  - Blackman\r\n" +
                "  - Blackman Harris\r\n" +
                "  - Blackman Nuttall\r\n" +
                "  - Exact Blackman\r\n" +
                "  - Flat Top\r\n" +
                "  - Minimum Kaiser (beta=0)\r\n" +
                "  - Normal Kaiser (beta=6)\r\n" +
                "  - Maximum Kaiser (beta=13)";
        }

        #region Properties

        /// <summary>
        /// Starts as an empty object, so Data is non-null until a caller assigns null;
        /// UpdateFreqParameter tolerates a null value.
        /// </summary>
        private VnaData<T> data = new VnaData<T>();
        /// <summary>
        /// Gets / sets VNA data object.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaData<T> Data
        {
            get
            {
                return data;
            }
            set
            {
                // The lists are refreshed before the table so the table is built against point and
                // parameter entries that match the new data.
                data = value;
                UpdateFreqParameter();
                UpdateTable(true);
            }
        }

        /// <summary>
        /// Gets / sets the conversion. <see cref="VnaDataConv"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaDataConv Conv
        {
            get
            {
                // The index maps straight to the enum value, which holds only while the items are
                // in enum order; with no selection the cast yields -1.
                return (VnaDataConv)cConv.SelectedIndex;
            }
            set
            {
                // Skipping an equal value leaves the combo box untouched, so no extra change event
                // and no extra table refresh follow.
                if (cConv.SelectedIndex != (int)value)
                {
                    cConv.SelectedIndex = (int)value;
                }
            }
        }

        /// <summary>
        /// Gets / sets format. <see cref="VnaDataFormat"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaDataFormat Format
        {
            get
            {
                return (VnaDataFormat)cFormat.SelectedIndex;
            }
            set
            {
                if (cFormat.SelectedIndex != (int)value)
                {
                    cFormat.SelectedIndex = (int)value;
                }
            }
        }

        /// <summary>
        /// Gets / sets time domain mode. <see cref="Mode"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Mode TimeDomainMode
        {
            get
            {
                return (Mode)cTimeDomainMode.SelectedIndex;
            }
            set
            {
                if (cTimeDomainMode.SelectedIndex != (int)value)
                {
                    cTimeDomainMode.SelectedIndex = (int)value;
                }
            }
        }

        /// <summary>
        /// Gets / sets the time domain window function. <see cref="VnaDataTimeDomainWindow"/>
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaDataTimeDomainWindow TimeDomainWindow
        {
            get
            {
                return (VnaDataTimeDomainWindow)cTimeDomainWindow.SelectedIndex;
            }
            set
            {
                if (cTimeDomainWindow.SelectedIndex != (int)value)
                {
                    cTimeDomainWindow.SelectedIndex = (int)value;
                }
            }
        }

        /// <summary>
        /// Gets / sets if magnitude is displayed in dB.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool TimeDomainMagLog
        {
            get
            {
                // ToolStripButton does not toggle on click by default, so this Checked state
                // changes only through this property.
                return bTimeDomainMagLog.Checked;
            }
            set
            {
                if (bTimeDomainMagLog.Checked != value)
                {
                    bTimeDomainMagLog.Checked = value;
                    // Refreshes only when the flag really changes, matching the guard used by the
                    // other setters.
                    UpdateTable(true);
                }
            }
        }
        #endregion

        #region Construction
        /// <summary>
        /// Create an instance of GuiVnaPoint.
        /// </summary>
        public GuiVnaPoint()
        {
            InitializeComponent();

            // The designer has already wired the SelectedIndexChanged handlers, so each assignment
            // below fires a handler and refreshes the lists and table while later combo boxes are
            // still empty and read as index -1.
            Init();
        }

        private void Init()
        {
            cFreq.Items.Clear();
            cParameter.Items.Clear();

            cConv.Items.Clear();
            cConv.Items.AddRange(VnaDataFormatHelper.GetVnaDataConvNames());
            // Fires cConv_SelectedIndexChanged, which calls UpdateFreqParameter and UpdateTable
            // before Format, mode and window have items.
            Conv = VnaDataConv.None;

            cFormat.Items.Clear();
            cFormat.Items.AddRange(EnumTools.GetNames(typeof(VnaDataFormat)));
            Format = VnaDataFormat.Mag;

            cTimeDomainMode.Items.Clear();
            cTimeDomainMode.Items.AddRange(EnumTools.GetNames(typeof(Mode)));
            TimeDomainMode = Mode.Band_Pass_Impulse;

            cTimeDomainWindow.Items.Clear();
            cTimeDomainWindow.Items.AddRange(EnumTools.GetNames(typeof(VnaDataTimeDomainWindow)));
            TimeDomainWindow = VnaDataTimeDomainWindow.Normal_Kaiser;

            InitToolTips();
        }
        #endregion

        private T[] formattedData;

        /// <summary>
        /// Cache of the point values last shown in cFreq; compared against new values to decide
        /// whether the list must be rebuilt.
        /// </summary>
        private double[] _FreqTime = new double[0];
        /// <summary>
        /// Cache of the parameter names last shown in cParameter, used the same way as _FreqTime.
        /// </summary>
        private string[] _ParameterNames = new string[0];
        /// <summary>
        /// Reads Conv and TimeDomainMode, so it must be called again whenever either changes.
        /// Rebuilding a list clears it and drops its selection, which is why an unchanged list is
        /// left alone.
        /// </summary>
        private void UpdateFreqParameter()
        {
            int nFreq = 0;
            int nParameter = 0;
            double[] freqTime = new double[0];

            // Label and visible controls follow the conversion even when no data is set.
            if (Conv == VnaDataConv.Time_Domain)
            {
                labelFreq.Text = "Time:";
                TimeDomainControlsVisible(true);
            }
            else
            {
                labelFreq.Text = "Freq:";
                TimeDomainControlsVisible(false);
            }

            if (data != null)
            {
                if (Conv == VnaDataConv.Time_Domain)
                {
                    // In time-domain conversion the list shows a time axis derived from the
                    // frequencies and the selected mode, not the frequencies themselves.
                    freqTime = VnaDataTimeDomain.ComputeTimeScale(data.Frequency, TimeDomainMode);
                }
                else
                {
                    freqTime = data.Frequency;
                }

                if (data.Frequency != null)
                {
                    // The count comes from freqTime but is only taken when the frequency array
                    // exists, so null frequencies give an empty list.
                    nFreq = freqTime.Length;
                }
                if (data.ParameterData != null)
                {
                    nParameter = data.ParameterData.Length;
                }
            }

            // test if frequency data has changed
            bool dataUnchanged = nFreq == _FreqTime.Length;
            // The list is rebuilt only when the count or any single value differs.
            if (dataUnchanged)
            {
                for (int i = 0; i < nFreq; i++)
                {
                    // Values are compared exactly; for example cached {1e9, 2e9} against new {1e9,
                    // 2e9} keeps the list and its selection, while {1e9, 2.5e9} stops at the
                    // second entry and forces a rebuild.
                    dataUnchanged = freqTime[i] == _FreqTime[i];
                    if (!dataUnchanged)
                        break;
                }
            }

            if (!dataUnchanged)  // update frequency values
            {
                cFreq.Items.Clear();
                for (int i = 0; i < nFreq; i++)
                {
                    if (Conv == VnaDataConv.Time_Domain)
                    {
                        // Same formatting for both domains; only the unit suffix differs, seconds
                        // in time domain and hertz otherwise.
                        cFreq.Items.Add(AdvFormatter.Double2String(freqTime[i], "ee3") + " s");
                    }
                    else
                    {
                        cFreq.Items.Add(AdvFormatter.Double2String(freqTime[i], "ee3") + " Hz");
                    }
                }
                if ((data != null) && (data.Frequency != null))
                {
                    // The array reference itself is cached, not a copy.
                    _FreqTime = freqTime;
                }
                else
                {
                    _FreqTime = new double[0];
                }
            }

            // test if parameter names have changed
            dataUnchanged = nParameter == _ParameterNames.Length;
            if (dataUnchanged)
            {
                for (int i = 0; i < nParameter; i++)
                {
                    // Only reached when nParameter is non-zero, which requires data to be set;
                    // strings compare by value here.
                    dataUnchanged = data.ParameterNames[i] == _ParameterNames[i];
                    if (!dataUnchanged)
                    {
                        break;
                    }
                }
            }

            if (!dataUnchanged)
            {
                cParameter.Items.Clear();
                for (int i = 0; i < nParameter; i++)
                {
                    cParameter.Items.Add(data.ParameterNames[i]);
                }
                if ((data != null) && (data.ParameterData != null))
                {
                    // Caches the names array, while the count came from ParameterData, so both
                    // arrays are expected to have the same length.
                    _ParameterNames = data.ParameterNames;
                }
                else
                {
                    _ParameterNames = new string[0];
                }
            }
        }

        /// <summary>
        /// Format controls and time-domain controls are shown as exclusive groups; hiding cFormat
        /// keeps its selected index.
        /// </summary>
        private void TimeDomainControlsVisible(bool visible)
        {
            labelFormat.Visible = !visible;
            cFormat.Visible = !visible;

            labelTimeDomainMode.Visible = visible;
            cTimeDomainMode.Visible = visible;
            toolStripSeparator4.Visible = visible;

            labelTimeDomainWindow.Visible = visible;
            cTimeDomainWindow.Visible = visible;
            toolStripSeparator5.Visible = visible;

            bTimeDomainMagLog.Visible = visible;
        }

        private void cFreq_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The only path that refreshes the table with false.
            UpdateTable(false);
        }

        private void cParameter_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTable(true);
        }

        private void cConv_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs first so the label, visible controls and point list match the new conversion
            // before the table is rebuilt.
            UpdateFreqParameter();

            if (Conv == VnaDataConv.PassivityCheck)
            {
                // Passivity check only offers the real format; setting Format fires
                // cFormat_SelectedIndexChanged, so the table is refreshed once there and again
                // below.
                Format = VnaDataFormat.Real;
                cFormat.Enabled = false;
            }
            else
            {
                // Every other conversion frees the format choice again, keeping whatever format
                // was last selected.
                cFormat.Enabled = true;
            }

            UpdateTable(true);
        }

        private void cFormat_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTable(true);
        }

        private void cTimeDomainMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The mode changes the computed time axis, so the point list is recomputed before the
            // table.
            UpdateFreqParameter();
            UpdateTable(true);
        }

        private void cTimeDomainWindow_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateTable(true);
        }

        private void bTimeDomainMagLog_Click(object sender, EventArgs e)
        {
            // Goes through the property so the checked state and the table refresh stay together.
            TimeDomainMagLog = !TimeDomainMagLog;
        }

        private void bFirst_Click(object sender, EventArgs e)
        {
            // Setting index 0 on an empty list would throw, so the button does nothing when no
            // points exist; a valid index fires cFreq_SelectedIndexChanged.
            if (cFreq.Items.Count > 0)
            {
                cFreq.SelectedIndex = 0;
            }
        }

        private void bLast_Click(object sender, EventArgs e)
        {
            if (cFreq.Items.Count > 0)
            {
                // The last item index is Count - 1; with one item both buttons select index 0.
                cFreq.SelectedIndex = cFreq.Items.Count - 1;
            }
        }

        #region Designer generated code
        protected override void Dispose(bool disposing)
        {
            // Managed components are disposed only on an explicit Dispose call and only when the
            // container exists; base disposal always follows.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private Sellania.GuiControls.MyToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel labelFreq;
        private System.Windows.Forms.ToolStripComboBox cFreq;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripLabel labelParameter;
        private System.Windows.Forms.ToolStripComboBox cParameter;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel labelConv;
        private System.Windows.Forms.ToolStripComboBox cConv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripLabel labelFormat;
        private System.Windows.Forms.ToolStripComboBox cFormat;
        private System.Windows.Forms.ToolStripButton bFirst;
        private System.Windows.Forms.ToolStripButton bLast;
        /// <summary>
        /// Docked to fill the area under the tool strip and displays the budget that UpdateTable
        /// produces.
        /// </summary>
        private Sellania.UncLib.LinProp.Gui.GuiUncBudget guiUncBudget1;
        private ToolStripLabel labelTimeDomainMode;
        private ToolStripComboBox cTimeDomainMode;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripLabel labelTimeDomainWindow;
        private ToolStripComboBox cTimeDomainWindow;
        private ToolStripSeparator toolStripSeparator5;
        /// <summary>
        /// Shown only in time-domain conversion; its checked state is the TimeDomainMagLog flag.
        /// </summary>
        private ToolStripButton bTimeDomainMagLog;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.toolStrip1 = new Sellania.GuiControls.MyToolStrip();
            this.labelFreq = new System.Windows.Forms.ToolStripLabel();
            this.cFreq = new System.Windows.Forms.ToolStripComboBox();
            this.bFirst = new System.Windows.Forms.ToolStripButton();
            this.bLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.labelParameter = new System.Windows.Forms.ToolStripLabel();
            this.cParameter = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.labelConv = new System.Windows.Forms.ToolStripLabel();
            this.cConv = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.labelFormat = new System.Windows.Forms.ToolStripLabel();
            this.cFormat = new System.Windows.Forms.ToolStripComboBox();
            this.labelTimeDomainMode = new System.Windows.Forms.ToolStripLabel();
            this.cTimeDomainMode = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.labelTimeDomainWindow = new System.Windows.Forms.ToolStripLabel();
            this.cTimeDomainWindow = new System.Windows.Forms.ToolStripComboBox();
            this.guiUncBudget1 = new Sellania.UncLib.LinProp.Gui.GuiUncBudget();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.bTimeDomainMagLog = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labelFreq,
            this.cFreq,
            this.bFirst,
            this.bLast,
            this.toolStripSeparator1,
            this.labelParameter,
            this.cParameter,
            this.toolStripSeparator2,
            this.labelConv,
            this.cConv,
            this.toolStripSeparator3,
            this.labelFormat,
            this.cFormat,
            this.labelTimeDomainMode,
            this.cTimeDomainMode,
            this.toolStripSeparator4,
            this.labelTimeDomainWindow,
            this.cTimeDomainWindow,
            this.toolStripSeparator5,
            this.bTimeDomainMagLog});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(800, 27);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // labelFreq
            // 
            this.labelFreq.Name = "labelFreq";
            this.labelFreq.Size = new System.Drawing.Size(33, 24);
            this.labelFreq.Text = "Freq:";
            // 
            // cFreq
            // 
            this.cFreq.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cFreq.MaxDropDownItems = 64;
            this.cFreq.Name = "cFreq";
            this.cFreq.Size = new System.Drawing.Size(128, 27);
            this.cFreq.SelectedIndexChanged += new System.EventHandler(this.cFreq_SelectedIndexChanged);
            // 
            // bFirst
            // 
            this.bFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bFirst.Name = "bFirst";
            this.bFirst.Size = new System.Drawing.Size(33, 24);
            this.bFirst.Text = "First";
            this.bFirst.ToolTipText = "First Frequency Point";
            this.bFirst.Click += new System.EventHandler(this.bFirst_Click);
            // 
            // bLast
            // 
            this.bLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bLast.Name = "bLast";
            this.bLast.Size = new System.Drawing.Size(32, 24);
            this.bLast.Text = "Last";
            this.bLast.ToolTipText = "Last Frequency Point";
            this.bLast.Click += new System.EventHandler(this.bLast_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // labelParameter
            // 
            this.labelParameter.Name = "labelParameter";
            this.labelParameter.Size = new System.Drawing.Size(64, 24);
            this.labelParameter.Text = "Parameter:";
            // 
            // cParameter
            // 
            this.cParameter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cParameter.MaxDropDownItems = 64;
            this.cParameter.Name = "cParameter";
            this.cParameter.Size = new System.Drawing.Size(96, 27);
            this.cParameter.SelectedIndexChanged += new System.EventHandler(this.cParameter_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // labelConv
            // 
            this.labelConv.Name = "labelConv";
            this.labelConv.Size = new System.Drawing.Size(38, 24);
            this.labelConv.Text = "Conv:";
            // 
            // cConv
            // 
            this.cConv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cConv.DropDownWidth = 100;
            this.cConv.Name = "cConv";
            this.cConv.Size = new System.Drawing.Size(100, 27);
            this.cConv.SelectedIndexChanged += new System.EventHandler(this.cConv_SelectedIndexChanged);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // labelFormat
            // 
            this.labelFormat.Name = "labelFormat";
            this.labelFormat.Size = new System.Drawing.Size(48, 24);
            this.labelFormat.Text = "Format:";
            // 
            // cFormat
            // 
            this.cFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cFormat.MaxDropDownItems = 12;
            this.cFormat.Name = "cFormat";
            this.cFormat.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.cFormat.Size = new System.Drawing.Size(96, 27);
            this.cFormat.SelectedIndexChanged += new System.EventHandler(this.cFormat_SelectedIndexChanged);
            // 
            // labelTimeDomainMode
            // 
            this.labelTimeDomainMode.Name = "labelTimeDomainMode";
            this.labelTimeDomainMode.Size = new System.Drawing.Size(41, 24);
            this.labelTimeDomainMode.Text = "Mode:";
            this.labelTimeDomainMode.Visible = false;
            // 
            // cTimeDomainMode
            // 
            this.cTimeDomainMode.Name = "cTimeDomainMode";
            this.cTimeDomainMode.Size = new System.Drawing.Size(120, 23);
            this.cTimeDomainMode.Visible = false;
            this.cTimeDomainMode.SelectedIndexChanged += new System.EventHandler(this.cTimeDomainMode_SelectedIndexChanged);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 27);
            this.toolStripSeparator4.Visible = false;
            // 
            // labelTimeDomainWindow
            // 
            this.labelTimeDomainWindow.Name = "labelTimeDomainWindow";
            this.labelTimeDomainWindow.Size = new System.Drawing.Size(51, 15);
            this.labelTimeDomainWindow.Text = "Window";
            this.labelTimeDomainWindow.Visible = false;
            // 
            // cTimeDomainWindow
            // 
            this.cTimeDomainWindow.Name = "cTimeDomainWindow";
            this.cTimeDomainWindow.Size = new System.Drawing.Size(120, 23);
            this.cTimeDomainWindow.Visible = false;
            this.cTimeDomainWindow.SelectedIndexChanged += new System.EventHandler(this.cTimeDomainWindow_SelectedIndexChanged);
            // 
            // guiUncBudget1
            // 
            this.guiUncBudget1.AutoScroll = true;
            this.guiUncBudget1.AutoScrollMinSize = new System.Drawing.Size(384, 0);
            this.guiUncBudget1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.guiUncBudget1.Flat = false;
            this.guiUncBudget1.Location = new System.Drawing.Point(0, 27);
            this.guiUncBudget1.Name = "guiUncBudget1";
            this.guiUncBudget1.ShowIdColumn = false;
            this.guiUncBudget1.Size = new System.Drawing.Size(800, 573);
            this.guiUncBudget1.TabIndex = 0;
            this.guiUncBudget1.TabStop = false;
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 6);
            this.toolStripSeparator5.Visible = false;
            // 
            // bTimeDomainMagLog
            // 
            this.bTimeDomainMagLog.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.bTimeDomainMagLog.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bTimeDomainMagLog.Name = "bTimeDomainMagLog";
            this.bTimeDomainMagLog.Size = new System.Drawing.Size(25, 19);
            this.bTimeDomainMagLog.Text = "dB";
            this.bTimeDomainMagLog.Visible = false;
            this.bTimeDomainMagLog.Click += new System.EventHandler(this.bTimeDomainMagLog_Click);
            // 
            // GuiVnaPoint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.guiUncBudget1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "GuiVnaPoint";
            this.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.Size = new System.Drawing.Size(800, 600);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
