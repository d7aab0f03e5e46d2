using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Sellania.GuiControls;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using System.ComponentModel.Design.Serialization;
using System.IO.Compression;

using Vna.Data.Text;
using Sellania.UncLib.Core.Interface;

namespace Sellania.Vna.Data.Gui
    {
    public partial class GuiVnaCovariance<T> : UserControl where T:IRealNumber<T>,new() 
        {
        /// <summary>
        /// Data to view.
        /// </summary>
        VnaData<T> data = new VnaData<T>();

        /// <summary>
        /// A local copy of the data's frequency vector.
        /// </summary>
        double[] _Freq = new double[0];

        /// <summary>
        /// A local copy of the data's parameter names.
        /// </summary>
        string[] _ParameterNames = new string[0];


        /// <summary>
        /// Whether to update the current view.
        /// </summary>
        bool update;

        /// <summary>
        /// Initializes a new instance of the <see cref="GuiVnaCovariance&lt;T&gt;"/> class.
        /// </summary>
        public GuiVnaCovariance()
            {
            InitializeComponent();
            Init();
            }

        /// <summary>
        /// To be called from within the constructor.
        /// </summary>
        private void Init()
            {
            // This removes any items the designer may have put in the lists before the runtime
            // lists are built.
            cFreq.Items.Clear();
            cFormat.Items.Clear();
            // The order of these names is what the Format getter and setter map to and from
            // indices.
            cFormat.Items.AddRange(Enum.GetNames(typeof(VnaDataCovarianceFormat)));
            // This selection raises cFormat_SelectedIndexChanged, so UpdateData already runs here,
            // before any data has been assigned.
            Format = VnaDataCovarianceFormat.Mag;
            InitToolTips();
            } //Init

        /// <summary>
        /// Initialize the tool tips
        /// </summary>
        private void InitToolTips()
            {
            cFreq.ToolTipText = "Freq selects a frequency point or all frequency points for the covariance view.";
            bAll.ToolTipText = "All selects all frequency points.";
            bFirst.ToolTipText = "First selects the first frequency point.";
            bLast.ToolTipText = "Last selects the last frequency point.";
            cParameter.ToolTipText = "Parameter selects a parameter for the covariance view.";
            cFormat.ToolTipText = "Format sets the format to Real, Imag, Mag or Phase.";
            } //InitToolTips

        /// <summary>
        /// Get and set the data to view for the covariance
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaData<T> Data
            {
            get
                {
                return data;
                } //get

            set
                {
                data = value;
                // The combo lists must match the new data before UpdateData reads their
                // selections. Clearing a list also resets its selection, which raises
                // SelectedIndexChanged and so calls UpdateData.
                UpdateFreqParameter();  // first update the selection items
                UpdateData();           // then update the data
                } //set
            } //Data

        /// <summary>
        ///  Synchronize Gui controls with given data
        /// </summary>
        private void UpdateFreqParameter()
            {
            // Both counters stay 0 when data or its arrays are null. In that case both lists are
            // compared against empty vectors.
            int fCount = 0;           // frequency counter
            int pCount = 0;           // parameter counter
            labelFreq.Text = "Freq:";

            bool unchanged;
            // Frequency may be null here. fCount then stays 0, so freq is never indexed.
            double[] freq = data != null ? data.Frequency : new double[0];
            if (data != null && data.Frequency != null)
                {
                fCount = freq.Length;
                } //if
            if (data != null && data.ParameterData != null)
                {
                pCount = data.ParameterData.Length;
                } //if

            //--------------------------------------update frequency combo
            // Test if frequency options are the same as before.
            unchanged = fCount == _Freq.Length;     // to enter next block
            if (unchanged)
                {
                for (int i = 0; i < fCount; i++)
                    {
                    // Exact double comparison, so any change in a single value rebuilds the whole
                    // list.
                    unchanged = freq[i] == _Freq[i];
                    if (!unchanged)
                        break;
                    } //for
                } //if

            // Update. 
            if (!unchanged)
                {
                // remove old items
                cFreq.Items.Clear();

                // set new items
                cFreq.Items.Add("All");
                // Each entry is shifted by one behind "All". For example, 3 frequencies give 4
                // items.
                for (int i = 0; i < fCount; i++)
                    {
                    cFreq.Items.Add(AdvFormatter.Double2String(freq[i], "ee3") + " Hz");
                    } //for

                // update local vector
                if (data != null && data.Frequency != null)
                    {
                    // The local vector is updated only after a rebuild, so it always describes the
                    // current list items.
                    _Freq = freq;
                    }
                else
                    {
                    _Freq = new double[] { };
                    } //if
                } //if

            //--------------------------------------update parameter combo
            // Test if parameter options are the same as before.
            unchanged = pCount == _ParameterNames.Length;     // to enter next block
            if (unchanged)
                {
                // This loop runs only when pCount > 0, which implies data is not null.
                for (int i = 0; i < pCount; i++)
                    {
                    // Names are compared with string equality, so a rename of any parameter
                    // rebuilds the list.
                    unchanged = data.ParameterNames[i] == _ParameterNames[i];
                    if (!unchanged)
                        break;
                    } //for
                } //if

            // Update. 
            if (!unchanged)
                {
                // remove old items
                cParameter.Items.Clear();

                // set new items
                for (int i = 0; i < pCount; i++)
                    {
                    cParameter.Items.Add(data.ParameterNames[i]);
                    } //for

                // update local vector
                if (data != null && data.ParameterData != null)
                    {
                    // The check mirrors the one that set pCount, so the stored names match the
                    // items just added.
                    _ParameterNames = data.ParameterNames;
                    }
                else
                    {
                    _ParameterNames = new string[] { };
                    } //if
                } //if
            } //UpdateFreqParameter

        /// <summary>
        /// Get and set the display format of the covariance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaDataCovarianceFormat Format
            {
            get
                {
                // The cast relies on cFormat holding the enum names in declaration order, as added
                // in Init, with values starting at 0. It yields -1 when nothing is selected.
                return (VnaDataCovarianceFormat)cFormat.SelectedIndex;
                }

            set
                {
                // Assigning only on a change avoids a redundant SelectedIndexChanged, which would
                // trigger another UpdateData.
                if (cFormat.SelectedIndex != (int)value)
                    {
                    cFormat.SelectedIndex = (int)value;
                    } //if
                }  //set
            } //Format

        /// <summary>
        /// Frequency combo box selection changed.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event data.</param>
        private void cFreq_SelectedIndexChanged(object sender, EventArgs e)
            {
            // Every selection change, including ones caused by clearing or rebuilding the lists,
            // redraws the view.
            UpdateData();
            } //cFreq_SelectedIndexChanged

        /// <summary>
        /// All button clicked. Check whether index is valid (should never be invalid on the GUI).
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event data.</param>
        private void bAll_Click(object sender, EventArgs e)
            {
            if (cFreq.Items.Count > 0)
                {
                // Index 0 of cFreq is always the "All" entry, so frequency point i sits at index i
                // + 1.
                cFreq.SelectedIndex = 0; // 0 means all
                } //if
            }  //bAll_Click

        /// <summary>
        /// First button clicked. Check whether index is valid (should never be invalid on the GUI).
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event data.</param>
        private void bFirst_Click(object sender, EventArgs e)
            {
            if (cFreq.Items.Count > 1)
                {
                // Needs at least two items, because index 1 is the first frequency point and index
                // 0 is "All".
                cFreq.SelectedIndex = 1; // 0 means all
                } //if
            } //bFirst_Click

        /// <summary>
        /// Last button clicked. Check whether index is valid (should never be invalid on the GUI).
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event data.</param>
        private void bLast_Click(object sender, EventArgs e)
            {
            if (cFreq.Items.Count > 0)
                {
                // With only the "All" item present, this selects index 0, which means all points.
                cFreq.SelectedIndex = cFreq.Items.Count - 1;
                } //if
            } //bLast_Click

        /// <summary>
        /// Parameter index changed.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event data.</param>
        private void cParameter_SelectedIndexChanged(object sender, EventArgs e)
            {
            UpdateData();
            } //cParameter_SelectedIndexChanged

        /// <summary>
        /// Format selector changed.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event data.</param>
        private void cFormat_SelectedIndexChanged(object sender, EventArgs e)
            {
            UpdateData();
            } //cFormat_SelectedIndexChanged

        /// <summary>
        /// Refresh button clicked.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Event data.</param>
        private void bRefresh_Click(object sender, EventArgs e)
            {
            // synchronize view with internal data
            UpdateData();
            } // bRefresh_Click
        } //class GuiVnaCovariance
    } //namespace Sellania.Vna.Data.Gui
