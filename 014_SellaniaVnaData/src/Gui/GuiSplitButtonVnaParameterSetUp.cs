/*
 * Provides a Windows Forms split button whose drop-down menu offers ready-made selections of VNA
 * measurement parameters and publishes the chosen selection as a two-dimensional VnaParameter
 * array. The constructor builds the whole menu tree once and attaches one Click handler to each
 * selectable entry. Every handler builds a fresh array, either by hand or through a VnaParameter
 * factory call, and assigns it through ParameterMatrix. That setter is the single place where the
 * shared matrix field changes: it ignores null and raises ParameterMatrixChanged for anything
 * else. The Custom entry instead opens a dialog seeded with the current root path, mixed-mode flag
 * and matrix, and copies the dialog's matrix back only when it closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Sellania.Vna.Data.Gui
{
    /// <summary>
    /// Derives from ToolStripSplitButton, so it lives on a ToolStrip and shows its entries in
    /// DropDownItems; this class wires only the drop-down entries and attaches nothing to the
    /// button face itself.
    /// </summary>
    public class GuiSplitButtonVnaParameterSetUp : ToolStripSplitButton
    {
        /// <summary>
        /// Starts as true, but the constructor immediately assigns false through the property, so a
        /// freshly built button always has the Mixed Mode submenu disabled until a caller turns it
        /// on.
        /// </summary>
        private bool mixedModeSParametersEnabled = true;

        /// <summary>
        /// Hidden keeps the Windows Forms designer from writing this value into generated
        /// initialisation code, so it must be set at run time by the owning code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string RootPath
        {
            get { return this.rootPath; }
            set { this.rootPath = value; }
        }
        /// <summary>
        /// Stays null until a caller assigns it; this class never reads it except to hand it to the
        /// Custom dialog in mCustom_Click.
        /// </summary>
        private string rootPath;

        /// <summary>
        /// Also hidden from designer serialisation, because setting it has side effects on child
        /// menu items that only exist once the constructor has run.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MixedModeSParametersEnabled
        {
            get { return this.mixedModeSParametersEnabled; }
            // Besides storing the flag, the setter greys out the Mixed Mode entry and its
            // separator, so users cannot open that submenu while the flag is false; the items stay
            // visible either way.
            set
            {
                this.mixedModeSParametersEnabled = value;
                // mMixedMode is created by its field initialiser, which runs before any
                // constructor body, so this line is valid even when the constructor itself calls
                // the setter.
                this.mMixedMode.Enabled = value;
                this.toolStripSeparatorMixedMode.Enabled = value;
            }
        }

        /// <summary>
        /// Central shared state of the button: every menu handler and the Custom dialog write here,
        /// and listeners learn about changes only through ParameterMatrixChanged.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public VnaParameter[,] ParameterMatrix
        {
            get { return this.parameterMatrix; }
            // Null assignments are dropped without raising the event, so the previous selection
            // survives; for example, a Custom dialog that returns null leaves the matrix
            // unchanged.
            set
            {
                if (value != null)
                {
                    this.parameterMatrix = value;
                    // Raised after the field is stored, so a listener reading ParameterMatrix
                    // inside its handler already sees the new array. There is no equality check,
                    // so choosing the same entry twice raises the event twice.
                    this.OnParameterMatrixChanged(EventArgs.Empty);
                }
            }
        }
        /// <summary>
        /// Null from construction until the first menu choice or external assignment, so readers of
        /// ParameterMatrix must cope with null before any selection.
        /// </summary>
        private VnaParameter[,] parameterMatrix;

        /// <summary>
        /// Raised once per accepted assignment to ParameterMatrix; sender is this split button and
        /// the arguments are always EventArgs.Empty.
        /// </summary>
        public event EventHandler ParameterMatrixChanged;

        /// <summary>
        /// Protected virtual so a derived button can add behaviour around the notification; with no
        /// subscribers the null check makes it do nothing.
        /// </summary>
        protected virtual void OnParameterMatrixChanged(EventArgs e)
        {
            if (this.ParameterMatrixChanged != null)
                this.ParameterMatrixChanged(this, e);
        }

        /// <summary>
        /// Top-level shortcuts for single two-port S-parameters; each one yields the same 1 x 1
        /// matrix as its twin inside the Reflection or Transmission submenu.
        /// </summary>
        private ToolStripMenuItem mS11 = new ToolStripMenuItem();
        private ToolStripMenuItem mS21 = new ToolStripMenuItem();
        private ToolStripMenuItem mS12 = new ToolStripMenuItem();
        private ToolStripMenuItem mS22 = new ToolStripMenuItem();

        /// <summary>
        /// Top-level shortcut entries for full two-port selections on ports 1 and 2, duplicating
        /// the first items of the 2 Ports submenu.
        /// </summary>
        private ToolStripMenuItem mSxx = new ToolStripMenuItem();
        private ToolStripMenuItem mSxx_SwitchTerms = new ToolStripMenuItem();
        private ToolStripMenuItem mSwitchTerms12 = new ToolStripMenuItem();
        /// <summary>
        /// Parent item that only opens a submenu; it has no Click handler, so clicking it selects
        /// nothing.
        /// </summary>
        private ToolStripMenuItem mReflection = new ToolStripMenuItem();
        /// <summary>
        /// Reflection entries for ports 1 to 4: singles, every pair, every triple and all four
        /// together, each built as a single-row array.
        /// </summary>
        private ToolStripMenuItem m_S11 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S22 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S33 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S44 = new ToolStripMenuItem();
        /// <summary>
        /// Reflection entries that also include the reference receiver; each maps to the
        /// single-port overload of SParameterMatrixAndReferenceReceiver.
        /// </summary>
        private ToolStripMenuItem m_S11_ReferenceReceiver = new ToolStripMenuItem();
        private ToolStripMenuItem m_S22_ReferenceReceiver = new ToolStripMenuItem();
        private ToolStripMenuItem m_S33_ReferenceReceiver = new ToolStripMenuItem();
        private ToolStripMenuItem m_S44_ReferenceReceiver = new ToolStripMenuItem();
        private ToolStripMenuItem m_S11_22 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S11_33 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S11_44 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S22_33 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S22_44 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S33_44 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S11_22_33 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S11_22_44 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S11_33_44 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S22_33_44 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S11_22_33_44 = new ToolStripMenuItem();

        /// <summary>
        /// Parent of the twelve transmission entries, which cover every ordered pair of distinct
        /// ports among 1 to 4 (4 x 3 = 12).
        /// </summary>
        private ToolStripMenuItem mTransmission = new ToolStripMenuItem();
        private ToolStripMenuItem m_S21 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S31 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S41 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S12 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S32 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S42 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S13 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S23 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S43 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S14 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S24 = new ToolStripMenuItem();
        private ToolStripMenuItem m_S34 = new ToolStripMenuItem();

        /// <summary>
        /// Parent of four groups of six entries, one entry per unordered port pair drawn from ports
        /// 1 to 4 (4 choose 2 = 6).
        /// </summary>
        private ToolStripMenuItem m2Ports = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_12 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_13 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_14 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_23 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_24 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_34 = new ToolStripMenuItem();

        /// <summary>
        /// Port-pair entries that add switch terms to the S-parameter selection.
        /// </summary>
        private ToolStripMenuItem m_Sxx_SwitchTerms_12 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_SwitchTerms_13 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_SwitchTerms_14 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_SwitchTerms_23 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_SwitchTerms_24 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_SwitchTerms_34 = new ToolStripMenuItem();

        /// <summary>
        /// Port-pair entries that add the reference receiver to the S-parameter selection.
        /// </summary>
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_12 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_13 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_14 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_23 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_24 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_34 = new ToolStripMenuItem();

        /// <summary>
        /// Port-pair entries that add both the reference receiver and switch terms.
        /// </summary>
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_SwitchTerms_12 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_SwitchTerms_13 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_SwitchTerms_14 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_SwitchTerms_23 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_SwitchTerms_24 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_SwitchTerms_34 = new ToolStripMenuItem();

        /// <summary>
        /// Parent of the port-triple entries, one per triple drawn from ports 1 to 4 (4 choose 3 =
        /// 4), with and without reference receiver.
        /// </summary>
        private ToolStripMenuItem m3Ports = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_123 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_124 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_134 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_234 = new ToolStripMenuItem();

        private ToolStripMenuItem m_Sxx_ReferenceReceiver_123 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_124 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_134 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_234 = new ToolStripMenuItem();

        /// <summary>
        /// Parent of four-port selections, including variants whose port lists reach up to port 8.
        /// </summary>
        private ToolStripMenuItem m4Ports = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_1234 = new ToolStripMenuItem();

        /// <summary>
        /// Full four-port selections with switch terms, one per way of splitting ports 1 to 4 into
        /// two pairs; there are exactly three such splits.
        /// </summary>
        private ToolStripMenuItem m_Sxx_1234_SwitchTerms_12_34 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_1234_SwitchTerms_13_24 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_1234_SwitchTerms_14_23 = new ToolStripMenuItem();

        private ToolStripMenuItem m_Sxx_ReferenceReceiver_1234 = new ToolStripMenuItem();

        private ToolStripMenuItem m_Sxx_ReferenceReceiver_1234_SwitchTerms_12_34 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_1234_SwitchTerms_13_24 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_ReferenceReceiver_1234_SwitchTerms_14_23 = new ToolStripMenuItem();

        /// <summary>
        /// Four-port selections drawn from ports 1 to 8, passed to the factory as explicit arrays.
        /// </summary>
        private ToolStripMenuItem m_Sxx_1256 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_1357 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_1458 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_2367 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_2468 = new ToolStripMenuItem();
        private ToolStripMenuItem m_Sxx_3478 = new ToolStripMenuItem();

        /// <summary>
        /// Parent of the switch-terms-only entries, one per port pair among ports 1 to 4.
        /// </summary>
        private ToolStripMenuItem mSwitchTerms = new ToolStripMenuItem();
        private ToolStripMenuItem m_SwitchTerms_12 = new ToolStripMenuItem();
        private ToolStripMenuItem m_SwitchTerms_13 = new ToolStripMenuItem();
        private ToolStripMenuItem m_SwitchTerms_14 = new ToolStripMenuItem();
        private ToolStripMenuItem m_SwitchTerms_23 = new ToolStripMenuItem();
        private ToolStripMenuItem m_SwitchTerms_24 = new ToolStripMenuItem();
        private ToolStripMenuItem m_SwitchTerms_34 = new ToolStripMenuItem();

        /// <summary>
        /// Parent of the test and reference receiver entries, grouped as singles, pairs, triples
        /// and all four ports.
        /// </summary>
        private ToolStripMenuItem mTestReferenceReceivers = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_1 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_2 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_3 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_4 = new ToolStripMenuItem();

        private ToolStripMenuItem m_TestReferenceReceivers_12 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_13 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_14 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_23 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_24 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_34 = new ToolStripMenuItem();

        private ToolStripMenuItem m_TestReferenceReceivers_123 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_124 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_134 = new ToolStripMenuItem();
        private ToolStripMenuItem m_TestReferenceReceivers_234 = new ToolStripMenuItem();

        private ToolStripMenuItem m_TestReferenceReceivers_1234 = new ToolStripMenuItem();

        /// <summary>
        /// Kept as a field rather than created inline so the MixedModeSParametersEnabled setter can
        /// enable or disable it together with the Mixed Mode entry.
        /// </summary>
        private ToolStripSeparator toolStripSeparatorMixedMode = new ToolStripSeparator();
        /// <summary>
        /// Root of the mixed-mode submenu; its Enabled state follows MixedModeSParametersEnabled.
        /// </summary>
        private ToolStripMenuItem mMixedMode = new ToolStripMenuItem();

        /// <summary>
        /// Two-description mixed-mode selections; each entry passes an array of two
        /// VnaPortDescription values in the order shown in its label.
        /// </summary>
        private ToolStripMenuItem m_MixedMode_Sxx_1d1c = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1d2d = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1d2c = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1c2d = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1c2c = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_2d2c = new ToolStripMenuItem();
        /// <summary>
        /// Intermediate submenu holding the two four-description selections built from port 1 and
        /// port 2 with modes d and c.
        /// </summary>
        private ToolStripMenuItem mMixedMode_Balanced_Balanced = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1d1c2d2c = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1d2d1c2c = new ToolStripMenuItem();
        /// <summary>
        /// Intermediate submenu for three-description selections that mix mode s with modes d and
        /// c.
        /// </summary>
        private ToolStripMenuItem mMixedMode_SingleEnded_Balanced = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1s2d2c = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1d1c2s = new ToolStripMenuItem();
        /// <summary>
        /// Intermediate submenu for four-description selections over ports 1 to 3 that mix mode s
        /// with modes d and c.
        /// </summary>
        private ToolStripMenuItem mMixedMode_SingleEnded_SingleEnded_Balanced = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1s2s3d3c = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1s2d2c3s = new ToolStripMenuItem();
        private ToolStripMenuItem m_MixedMode_Sxx_1d1c2s3s = new ToolStripMenuItem();

        /// <summary>
        /// Opens the Custom dialog instead of building a matrix directly; see mCustom_Click.
        /// </summary>
        private ToolStripMenuItem mCustom = new ToolStripMenuItem();

        #region Construction and Communication
        /// <summary>
        /// Builds the complete menu tree in one pass: the top-level entry list, each submenu's
        /// contents, then each item's label and Click handler. Nothing is built lazily, so every
        /// item exists and is wired once construction returns.
        /// </summary>
        public GuiSplitButtonVnaParameterSetUp() : base()
        {
            // Goes through the property instead of the field so that the Mixed Mode entry and its
            // separator are actually disabled, not just the flag cleared.
            this.MixedModeSParametersEnabled = false;

            // Text-only display with no image, so the button face shows just its "SetUp" caption.
            this.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.Image = null;

            // The array order is the on-screen order of the top-level menu. Each separator except
            // the mixed-mode one is a new instance, because a ToolStripItem can belong to only one
            // owner collection and reusing one object would move it instead of adding a second
            // divider.
            this.DropDownItems.AddRange(new ToolStripItem[] { 
                    this.mS11,
                    this.mS21,
                    this.mS12,
                    this.mS22,

                    new ToolStripSeparator(),

                    this.mSxx,
                    this.mSxx_SwitchTerms,

                    new ToolStripSeparator(),

                    this.mReflection,
                    this.mTransmission,

                    new ToolStripSeparator(),

                    this.m2Ports,
                    this.m3Ports,
                    this.m4Ports,

                    new ToolStripSeparator(),

                    this.mSwitchTerms,

                    new ToolStripSeparator(),

                    this.mTestReferenceReceivers,

                    this.toolStripSeparatorMixedMode,

                    this.mMixedMode,

                    new ToolStripSeparator(),

                    this.mCustom
            });

            // Caption on the button face; since DisplayStyle is Text, this is all the button
            // shows.
            this.Text = "SetUp";

            // Labels use the form "Srow,column"; for example mS21 shows "S2,1" and its handler
            // calls SParameter(2, 1) with the same order of numbers.
            this.mS11.Text = "S1,1";
            this.mS11.Click += new EventHandler(mS11_Click);
            this.mS21.Text = "S2,1";
            this.mS21.Click += new EventHandler(mS21_Click);
            this.mS12.Text = "S1,2";
            this.mS12.Click += new EventHandler(mS12_Click);
            this.mS22.Text = "S2,2";
            this.mS22.Click += new EventHandler(mS22_Click);

            // Both labels name ports 1 and 2; their handlers call the two-port overloads with
            // arguments (1, 2).
            this.mSxx.Text = "Sx,x Ports: 1, 2";
            this.mSxx.Click += new EventHandler(mSxx_Click);
            this.mSxx_SwitchTerms.Text = "Sx,x and Switch Terms Ports: 1, 2";
            this.mSxx_SwitchTerms.Click += new EventHandler(mSxx_SwitchTerms_Click);
            this.mSwitchTerms12.Text = "Switch Terms Ports: 1, 2";
            this.mSwitchTerms12.Click += new EventHandler(m_SwitchTerms_12_Click);

            // Submenu layout with separators between groups: 4 single reflections, 6 pairs, 4
            // triples, 1 entry with all four ports, then 4 reference-receiver entries, giving 19
            // selectable items.
            this.mReflection.DropDownItems.AddRange(new ToolStripItem[] { this.m_S11, this.m_S22, this.m_S33, this.m_S44, new ToolStripSeparator(),
                this.m_S11_22, this.m_S11_33, this.m_S11_44, this.m_S22_33, this.m_S22_44, this.m_S33_44, new ToolStripSeparator(),
                this.m_S11_22_33, this.m_S11_22_44, this.m_S11_33_44, this.m_S22_33_44, new ToolStripSeparator(),
                this.m_S11_22_33_44, new ToolStripSeparator(), this.m_S11_ReferenceReceiver, this.m_S22_ReferenceReceiver, this.m_S33_ReferenceReceiver, this.m_S44_ReferenceReceiver});
            this.mReflection.Text = "Reflection";

            // Grouped by the second index: S2,1, S3,1 and S4,1 form the first group, then the
            // entries ending in 2, 3 and 4, three per group.
            this.mTransmission.DropDownItems.AddRange(new ToolStripItem[] { this.m_S21, this.m_S31, this.m_S41, new ToolStripSeparator(), this.m_S12, this.m_S32, this.m_S42, new ToolStripSeparator(), this.m_S13, this.m_S23, this.m_S43, new ToolStripSeparator(), this.m_S14, this.m_S24, this.m_S34 });
            this.mTransmission.Text = "Transmission";

            // Single reflection entries; each builds a 1 x 1 array holding SParameter(n, n).
            this.m_S11.Text = "S1,1";
            this.m_S11.Click += new EventHandler(m_S11_Click);
            this.m_S22.Text = "S2,2";
            this.m_S22.Click += new EventHandler(m_S22_Click);
            this.m_S33.Text = "S3,3";
            this.m_S33.Click += new EventHandler(m_S33_Click);
            this.m_S44.Text = "S4,4";
            this.m_S44.Click += new EventHandler(m_S44_Click);

            // Each label names one port, and the matching handler passes only that port number to
            // SParameterMatrixAndReferenceReceiver.
            this.m_S11_ReferenceReceiver.Text = "S1,1 and Reference Receiver";
            this.m_S11_ReferenceReceiver.Click += new EventHandler(m_S11_ReferenceReceiver_Click);
            this.m_S22_ReferenceReceiver.Text = "S2,2 and Reference Receiver";
            this.m_S22_ReferenceReceiver.Click += new EventHandler(m_S22_ReferenceReceiver_Click);
            this.m_S33_ReferenceReceiver.Text = "S3,3 and Reference Receiver";
            this.m_S33_ReferenceReceiver.Click += new EventHandler(m_S33_ReferenceReceiver_Click);
            this.m_S44_ReferenceReceiver.Text = "S4,4 and Reference Receiver";
            this.m_S44_ReferenceReceiver.Click += new EventHandler(m_S44_ReferenceReceiver_Click);

            // Pair entries; each handler builds a single-row array with two elements, ordered by
            // port number as in the label.
            this.m_S11_22.Text = "S1,1 and S2,2";
            this.m_S11_22.Click += new EventHandler(m_S11_22_Click);
            this.m_S11_33.Text = "S1,1 and S3,3";
            this.m_S11_33.Click += new EventHandler(m_S11_33_Click);
            this.m_S11_44.Text = "S1,1 and S4,4";
            this.m_S11_44.Click += new EventHandler(m_S11_44_Click);
            this.m_S22_33.Text = "S2,2 and S3,3";
            this.m_S22_33.Click += new EventHandler(m_S22_33_Click);
            this.m_S22_44.Text = "S2,2 and S4,4";
            this.m_S22_44.Click += new EventHandler(m_S22_44_Click);
            this.m_S33_44.Text = "S3,3 and S4,4";
            this.m_S33_44.Click += new EventHandler(m_S33_44_Click);

            // Triple entries; the handlers build single-row arrays of three reflections in
            // ascending port order.
            this.m_S11_22_33.Text = "S1,1, S2,2 and S3,3";
            this.m_S11_22_33.Click += new EventHandler(m_S11_22_33_Click);
            this.m_S11_22_44.Text = "S1,1, S2,2 and S4,4";
            this.m_S11_22_44.Click += new EventHandler(m_S11_22_44_Click);
            this.m_S11_33_44.Text = "S1,1, S3,3 and S4,4";
            this.m_S11_33_44.Click += new EventHandler(m_S11_33_44_Click);
            this.m_S22_33_44.Text = "S2,2, S3,3 and S4,4";
            this.m_S22_33_44.Click += new EventHandler(m_S22_33_44_Click);

            // All four reflections in one row: the handler builds a 1 x 4 array, so GetLength(0)
            // is 1 and GetLength(1) is 4.
            this.m_S11_22_33_44.Text = "S1,1, S2,2, S3,3 and S4,4";
            this.m_S11_22_33_44.Click += new EventHandler(m_S11_22_33_44_Click);

            // Transmission labels and handlers share the number order; m_S31 shows "S3,1" and
            // calls SParameter(3, 1).
            this.m_S21.Text = "S2,1";
            this.m_S21.Click += new EventHandler(m_S21_Click);
            this.m_S31.Text = "S3,1";
            this.m_S31.Click += new EventHandler(m_S31_Click);
            this.m_S41.Text = "S4,1";
            this.m_S41.Click += new EventHandler(m_S41_Click);
            this.m_S12.Text = "S1,2";
            this.m_S12.Click += new EventHandler(m_S12_Click);
            this.m_S32.Text = "S3,2";
            this.m_S32.Click += new EventHandler(m_S32_Click);
            this.m_S42.Text = "S4,2";
            this.m_S42.Click += new EventHandler(m_S42_Click);
            this.m_S13.Text = "S1,3";
            this.m_S13.Click += new EventHandler(m_S13_Click);
            this.m_S23.Text = "S2,3";
            this.m_S23.Click += new EventHandler(m_S23_Click);
            this.m_S43.Text = "S4,3";
            this.m_S43.Click += new EventHandler(m_S43_Click);
            this.m_S14.Text = "S1,4";
            this.m_S14.Click += new EventHandler(m_S14_Click);
            this.m_S24.Text = "S2,4";
            this.m_S24.Click += new EventHandler(m_S24_Click);
            this.m_S34.Text = "S3,4";
            this.m_S34.Click += new EventHandler(m_S34_Click);

            // Four groups of six port-pair entries separated by dividers: plain, with switch
            // terms, with reference receiver, and with both.
            this.m2Ports.DropDownItems.AddRange(new ToolStripItem[] {
                this.m_Sxx_12, this.m_Sxx_13, this.m_Sxx_14, this.m_Sxx_23, this.m_Sxx_24, this.m_Sxx_34, new ToolStripSeparator(), 
                this.m_Sxx_SwitchTerms_12, this.m_Sxx_SwitchTerms_13, this.m_Sxx_SwitchTerms_14, this.m_Sxx_SwitchTerms_23, this.m_Sxx_SwitchTerms_24, this.m_Sxx_SwitchTerms_34, new ToolStripSeparator(),
                this.m_Sxx_ReferenceReceiver_12, this.m_Sxx_ReferenceReceiver_13, this.m_Sxx_ReferenceReceiver_14, this.m_Sxx_ReferenceReceiver_23, this.m_Sxx_ReferenceReceiver_24, this.m_Sxx_ReferenceReceiver_34, new ToolStripSeparator(),
                this.m_Sxx_ReferenceReceiver_SwitchTerms_12, this.m_Sxx_ReferenceReceiver_SwitchTerms_13, this.m_Sxx_ReferenceReceiver_SwitchTerms_14, this.m_Sxx_ReferenceReceiver_SwitchTerms_23, this.m_Sxx_ReferenceReceiver_SwitchTerms_24, this.m_Sxx_ReferenceReceiver_SwitchTerms_34 });
            this.m2Ports.Text = "2 Ports";

            // Plain triples first, then the same four triples with reference receiver, separated
            // by one divider.
            this.m3Ports.DropDownItems.AddRange(new ToolStripItem[] { this.m_Sxx_123, this.m_Sxx_124, this.m_Sxx_134, this.m_Sxx_234, new ToolStripSeparator(), this.m_Sxx_ReferenceReceiver_123, this.m_Sxx_ReferenceReceiver_124, this.m_Sxx_ReferenceReceiver_134, this.m_Sxx_ReferenceReceiver_234 });
            this.m3Ports.Text = "3 Ports";

            // Order in this submenu: full four-port selection, the six selections reaching up to
            // port 8, the three switch-term splits, the reference-receiver selection, then its
            // three switch-term splits.
            this.m4Ports.DropDownItems.AddRange(new ToolStripItem[] { this.m_Sxx_1234, new ToolStripSeparator(),
                this.m_Sxx_1256, this.m_Sxx_1357, this.m_Sxx_1458, this.m_Sxx_2367, this.m_Sxx_2468, this.m_Sxx_3478, new ToolStripSeparator(),
                this.m_Sxx_1234_SwitchTerms_12_34, this.m_Sxx_1234_SwitchTerms_13_24, this.m_Sxx_1234_SwitchTerms_14_23, new ToolStripSeparator(), this.m_Sxx_ReferenceReceiver_1234, new ToolStripSeparator(), this.m_Sxx_ReferenceReceiver_1234_SwitchTerms_12_34, this.m_Sxx_ReferenceReceiver_1234_SwitchTerms_13_24, this.m_Sxx_ReferenceReceiver_1234_SwitchTerms_14_23 });
            this.m4Ports.Text = "4 Ports";

            // Each label lists the two ports in the same order the handler passes them to
            // SParameterMatrix.
            this.m_Sxx_12.Text = "Sx,x Ports: 1, 2";
            this.m_Sxx_12.Click += new EventHandler(m_Sxx_12_Click);
            this.m_Sxx_13.Text = "Sx,x Ports: 1, 3";
            this.m_Sxx_13.Click += new EventHandler(m_Sxx_13_Click);
            this.m_Sxx_14.Text = "Sx,x Ports: 1, 4";
            this.m_Sxx_14.Click += new EventHandler(m_Sxx_14_Click);
            this.m_Sxx_23.Text = "Sx,x Ports: 2, 3";
            this.m_Sxx_23.Click += new EventHandler(m_Sxx_23_Click);
            this.m_Sxx_24.Text = "Sx,x Ports: 2, 4";
            this.m_Sxx_24.Click += new EventHandler(m_Sxx_24_Click);
            this.m_Sxx_34.Text = "Sx,x Ports: 3, 4";
            this.m_Sxx_34.Click += new EventHandler(m_Sxx_34_Click);

            // Same pairs as above; the handlers use SParameterMatrixAndSwitchTerms with the two
            // port numbers.
            this.m_Sxx_SwitchTerms_12.Text = "Sx,x and Switch Terms Ports: 1, 2";
            this.m_Sxx_SwitchTerms_12.Click += new EventHandler(m_Sxx_SwitchTerms_12_Click);
            this.m_Sxx_SwitchTerms_13.Text = "Sx,x and Switch Terms Ports: 1, 3";
            this.m_Sxx_SwitchTerms_13.Click += new EventHandler(m_Sxx_SwitchTerms_13_Click);
            this.m_Sxx_SwitchTerms_14.Text = "Sx,x and Switch Terms Ports: 1, 4";
            this.m_Sxx_SwitchTerms_14.Click += new EventHandler(m_Sxx_SwitchTerms_14_Click);
            this.m_Sxx_SwitchTerms_23.Text = "Sx,x and Switch Terms Ports: 2, 3";
            this.m_Sxx_SwitchTerms_23.Click += new EventHandler(m_Sxx_SwitchTerms_23_Click);
            this.m_Sxx_SwitchTerms_24.Text = "Sx,x and Switch Terms Ports: 2, 4";
            this.m_Sxx_SwitchTerms_24.Click += new EventHandler(m_Sxx_SwitchTerms_24_Click);
            this.m_Sxx_SwitchTerms_34.Text = "Sx,x and Switch Terms Ports: 3, 4";
            this.m_Sxx_SwitchTerms_34.Click += new EventHandler(m_Sxx_SwitchTerms_34_Click);

            // Same pairs; the handlers use the two-argument form of
            // SParameterMatrixAndReferenceReceiver.
            this.m_Sxx_ReferenceReceiver_12.Text = "Sx,x and Reference Receiver Ports: 1, 2";
            this.m_Sxx_ReferenceReceiver_12.Click += new EventHandler(m_Sxx_ReferenceReceiver_12_Click);
            this.m_Sxx_ReferenceReceiver_13.Text = "Sx,x and Reference Receiver Ports: 1, 3";
            this.m_Sxx_ReferenceReceiver_13.Click += new EventHandler(m_Sxx_ReferenceReceiver_13_Click);
            this.m_Sxx_ReferenceReceiver_14.Text = "Sx,x and Reference Receiver Ports: 1, 4";
            this.m_Sxx_ReferenceReceiver_14.Click += new EventHandler(m_Sxx_ReferenceReceiver_14_Click);
            this.m_Sxx_ReferenceReceiver_23.Text = "Sx,x and Reference Receiver Ports: 2, 3";
            this.m_Sxx_ReferenceReceiver_23.Click += new EventHandler(m_Sxx_ReferenceReceiver_23_Click);
            this.m_Sxx_ReferenceReceiver_24.Text = "Sx,x and Reference Receiver Ports: 2, 4";
            this.m_Sxx_ReferenceReceiver_24.Click += new EventHandler(m_Sxx_ReferenceReceiver_24_Click);
            this.m_Sxx_ReferenceReceiver_34.Text = "Sx,x and Reference Receiver Ports: 3, 4";
            this.m_Sxx_ReferenceReceiver_34.Click += new EventHandler(m_Sxx_ReferenceReceiver_34_Click);

            // Same pairs; the handlers use SParameterMatrixReferenceReceiverAndSwitchTerms with
            // the two port numbers.
            this.m_Sxx_ReferenceReceiver_SwitchTerms_12.Text = "Sx,x, Reference Receiver and Switch Terms Ports: 1, 2";
            this.m_Sxx_ReferenceReceiver_SwitchTerms_12.Click += new EventHandler(m_Sxx_ReferenceReceiver_SwitchTerms_12_Click);
            this.m_Sxx_ReferenceReceiver_SwitchTerms_13.Text = "Sx,x, Reference Receiver and Switch Terms Ports: 1, 3";
            this.m_Sxx_ReferenceReceiver_SwitchTerms_13.Click += new EventHandler(m_Sxx_ReferenceReceiver_SwitchTerms_13_Click);
            this.m_Sxx_ReferenceReceiver_SwitchTerms_14.Text = "Sx,x, Reference Receiver and Switch Terms Ports: 1, 4";
            this.m_Sxx_ReferenceReceiver_SwitchTerms_14.Click += new EventHandler(m_Sxx_ReferenceReceiver_SwitchTerms_14_Click);
            this.m_Sxx_ReferenceReceiver_SwitchTerms_23.Text = "Sx,x, Reference Receiver and Switch Terms Ports: 2, 3";
            this.m_Sxx_ReferenceReceiver_SwitchTerms_23.Click += new EventHandler(m_Sxx_ReferenceReceiver_SwitchTerms_23_Click);
            this.m_Sxx_ReferenceReceiver_SwitchTerms_24.Text = "Sx,x, Reference Receiver and Switch Terms Ports: 2, 4";
            this.m_Sxx_ReferenceReceiver_SwitchTerms_24.Click += new EventHandler(m_Sxx_ReferenceReceiver_SwitchTerms_24_Click);
            this.m_Sxx_ReferenceReceiver_SwitchTerms_34.Text = "Sx,x, Reference Receiver and Switch Terms Ports: 3, 4";
            this.m_Sxx_ReferenceReceiver_SwitchTerms_34.Click += new EventHandler(m_Sxx_ReferenceReceiver_SwitchTerms_34_Click);

            // Each triple label matches a three-argument SParameterMatrix call in its handler.
            this.m_Sxx_123.Text = "Sx,x Ports: 1, 2, 3";
            this.m_Sxx_123.Click += new EventHandler(m_Sxx_123_Click);
            this.m_Sxx_124.Text = "Sx,x Ports: 1, 2, 4";
            this.m_Sxx_124.Click += new EventHandler(m_Sxx_124_Click);
            this.m_Sxx_134.Text = "Sx,x Ports: 1, 3, 4";
            this.m_Sxx_134.Click += new EventHandler(m_Sxx_134_Click);
            this.m_Sxx_234.Text = "Sx,x Ports: 2, 3, 4";
            this.m_Sxx_234.Click += new EventHandler(m_Sxx_234_Click);

            // Each triple label matches a three-argument SParameterMatrixAndReferenceReceiver call
            // in its handler.
            this.m_Sxx_ReferenceReceiver_123.Text = "Sx,x and Reference Receiver Ports: 1, 2, 3";
            this.m_Sxx_ReferenceReceiver_123.Click += new EventHandler(m_Sxx_ReferenceReceiver_123_Click);
            this.m_Sxx_ReferenceReceiver_124.Text = "Sx,x and Reference Receiver Ports: 1, 2, 4";
            this.m_Sxx_ReferenceReceiver_124.Click += new EventHandler(m_Sxx_ReferenceReceiver_124_Click);
            this.m_Sxx_ReferenceReceiver_134.Text = "Sx,x and Reference Receiver Ports: 1, 3, 4";
            this.m_Sxx_ReferenceReceiver_134.Click += new EventHandler(m_Sxx_ReferenceReceiver_134_Click);
            this.m_Sxx_ReferenceReceiver_234.Text = "Sx,x and Reference Receiver Ports: 2, 3, 4";
            this.m_Sxx_ReferenceReceiver_234.Click += new EventHandler(m_Sxx_ReferenceReceiver_234_Click);

            // Uses the four-argument SParameterMatrix call with ports 1, 2, 3, 4.
            this.m_Sxx_1234.Text = "Sx,x Ports: 1, 2, 3, 4";
            this.m_Sxx_1234.Click += new EventHandler(m_Sxx_1234_Click);

            // In ToolStrip text a single ampersand marks a keyboard mnemonic, so "&&" is needed to
            // display one literal "&" between the two port pairs.
            this.m_Sxx_1234_SwitchTerms_12_34.Text = "Sx,x and Switch Terms Ports: 1, 2 && 3, 4";
            this.m_Sxx_1234_SwitchTerms_12_34.Click += new EventHandler(m_Sxx_1234_SwitchTerms_12_34_Click);
            this.m_Sxx_1234_SwitchTerms_13_24.Text = "Sx,x and Switch Terms Ports: 1, 3 && 2, 4";
            this.m_Sxx_1234_SwitchTerms_13_24.Click += new EventHandler(m_Sxx_1234_SwitchTerms_13_24_Click);
            this.m_Sxx_1234_SwitchTerms_14_23.Text = "Sx,x and Switch Terms Ports: 1, 4 && 2, 3";
            this.m_Sxx_1234_SwitchTerms_14_23.Click += new EventHandler(m_Sxx_1234_SwitchTerms_14_23_Click);

            // Uses the four-argument SParameterMatrixAndReferenceReceiver call with ports 1, 2, 3,
            // 4.
            this.m_Sxx_ReferenceReceiver_1234.Text = "Sx,x and Reference Receiver Ports: 1, 2, 3, 4";
            this.m_Sxx_ReferenceReceiver_1234.Click += new EventHandler(m_Sxx_ReferenceReceiver_1234_Click);

            // Same three pair splits as the switch-term entries above, but routed to the factory
            // that also adds the reference receiver; "&&" again shows a literal ampersand.
            this.m_Sxx_ReferenceReceiver_1234_SwitchTerms_12_34.Text = "Sx,x, Reference Receiver and Switch Terms Ports: 1, 2 && 3, 4";
            this.m_Sxx_ReferenceReceiver_1234_SwitchTerms_12_34.Click += new EventHandler(m_Sxx_ReferenceReceiver_1234_SwitchTerms_12_34_Click);
            this.m_Sxx_ReferenceReceiver_1234_SwitchTerms_13_24.Text = "Sx,x, Reference Receiver and Switch Terms Ports: 1, 3 && 2, 4";
            this.m_Sxx_ReferenceReceiver_1234_SwitchTerms_13_24.Click += new EventHandler(m_Sxx_ReferenceReceiver_1234_SwitchTerms_13_24_Click);
            this.m_Sxx_ReferenceReceiver_1234_SwitchTerms_14_23.Text = "Sx,x, Reference Receiver and Switch Terms Ports: 1, 4 && 2, 3";
            this.m_Sxx_ReferenceReceiver_1234_SwitchTerms_14_23.Click += new EventHandler(m_Sxx_ReferenceReceiver_1234_SwitchTerms_14_23_Click);

            // Each label lists four ports and its handler passes exactly those numbers, in that
            // order, as an int array.
            this.m_Sxx_1256.Text = "Sx,x Ports: 1, 2, 5, 6";
            this.m_Sxx_1256.Click += new EventHandler(m_Sxx_1256_Click);
            this.m_Sxx_1357.Text = "Sx,x Ports: 1, 3, 5, 7";
            this.m_Sxx_1357.Click += new EventHandler(m_Sxx_1357_Click);
            this.m_Sxx_1458.Text = "Sx,x Ports: 1, 4, 5, 8";
            this.m_Sxx_1458.Click += new EventHandler(m_Sxx_1458_Click);
            this.m_Sxx_2367.Text = "Sx,x Ports: 2, 3, 6, 7";
            this.m_Sxx_2367.Click += new EventHandler(m_Sxx_2367_Click);
            this.m_Sxx_2468.Text = "Sx,x Ports: 2, 4, 6, 8";
            this.m_Sxx_2468.Click += new EventHandler(m_Sxx_2468_Click);
            this.m_Sxx_3478.Text = "Sx,x Ports: 3, 4, 7, 8";
            this.m_Sxx_3478.Click += new EventHandler(m_Sxx_3478_Click);

            // Six entries, one per unordered pair from ports 1 to 4, with no separators.
            this.mSwitchTerms.DropDownItems.AddRange(new ToolStripItem[] { this.m_SwitchTerms_12, this.m_SwitchTerms_13, this.m_SwitchTerms_14, this.m_SwitchTerms_23, this.m_SwitchTerms_24, this.m_SwitchTerms_34 });
            this.mSwitchTerms.Text = "Switch Terms";

            // Each handler calls VnaParameter.SwitchTerms with the two ports in label order.
            this.m_SwitchTerms_12.Text = "Switch Terms Ports: 1, 2";
            this.m_SwitchTerms_12.Click += new EventHandler(m_SwitchTerms_12_Click);
            this.m_SwitchTerms_13.Text = "Switch Terms Ports: 1, 3";
            this.m_SwitchTerms_13.Click += new EventHandler(m_SwitchTerms_13_Click);
            this.m_SwitchTerms_14.Text = "Switch Terms Ports: 1, 4";
            this.m_SwitchTerms_14.Click += new EventHandler(m_SwitchTerms_14_Click);
            this.m_SwitchTerms_23.Text = "Switch Terms Ports: 2, 3";
            this.m_SwitchTerms_23.Click += new EventHandler(m_SwitchTerms_23_Click);
            this.m_SwitchTerms_24.Text = "Switch Terms Ports: 2, 4";
            this.m_SwitchTerms_24.Click += new EventHandler(m_SwitchTerms_24_Click);
            this.m_SwitchTerms_34.Text = "Switch Terms Ports: 3, 4";
            this.m_SwitchTerms_34.Click += new EventHandler(m_SwitchTerms_34_Click);

            // Groups by port count, separated by dividers: 4 singles, 6 pairs, 4 triples, then all
            // four ports, giving 15 selectable items.
            this.mTestReferenceReceivers.DropDownItems.AddRange(new ToolStripItem[] {
                this.m_TestReferenceReceivers_1, this.m_TestReferenceReceivers_2, this.m_TestReferenceReceivers_3, this.m_TestReferenceReceivers_4, new ToolStripSeparator(),
                this.m_TestReferenceReceivers_12, this.m_TestReferenceReceivers_13, this.m_TestReferenceReceivers_14, this.m_TestReferenceReceivers_23, this.m_TestReferenceReceivers_24, this.m_TestReferenceReceivers_34, new ToolStripSeparator(),
                this.m_TestReferenceReceivers_123, this.m_TestReferenceReceivers_124, this.m_TestReferenceReceivers_134, this.m_TestReferenceReceivers_234, new ToolStripSeparator(),
                this.m_TestReferenceReceivers_1234 });
            this.mTestReferenceReceivers.Text = "Test and Reference Receivers";

            // Single-port entries; each handler passes just one port number to
            // TestAndReferenceReceivers.
            this.m_TestReferenceReceivers_1.Text = "Test and Reference Receivers Port: 1";
            this.m_TestReferenceReceivers_1.Click += new EventHandler(m_TestReferenceReceivers_1_Click);
            this.m_TestReferenceReceivers_2.Text = "Test and Reference Receivers Port: 2";
            this.m_TestReferenceReceivers_2.Click += new EventHandler(m_TestReferenceReceivers_2_Click);
            this.m_TestReferenceReceivers_3.Text = "Test and Reference Receivers Port: 3";
            this.m_TestReferenceReceivers_3.Click += new EventHandler(m_TestReferenceReceivers_3_Click);
            this.m_TestReferenceReceivers_4.Text = "Test and Reference Receivers Port: 4";
            this.m_TestReferenceReceivers_4.Click += new EventHandler(m_TestReferenceReceivers_4_Click);

            // Pair entries; each handler passes two port numbers to TestAndReferenceReceivers.
            this.m_TestReferenceReceivers_12.Text = "Test and Reference Receivers Ports: 1, 2";
            this.m_TestReferenceReceivers_12.Click += new EventHandler(m_TestReferenceReceivers_12_Click);
            this.m_TestReferenceReceivers_13.Text = "Test and Reference Receivers Ports: 1, 3";
            this.m_TestReferenceReceivers_13.Click += new EventHandler(m_TestReferenceReceivers_13_Click);
            this.m_TestReferenceReceivers_14.Text = "Test and Reference Receivers Ports: 1, 4";
            this.m_TestReferenceReceivers_14.Click += new EventHandler(m_TestReferenceReceivers_14_Click);
            this.m_TestReferenceReceivers_23.Text = "Test and Reference Receivers Ports: 2, 3";
            this.m_TestReferenceReceivers_23.Click += new EventHandler(m_TestReferenceReceivers_23_Click);
            this.m_TestReferenceReceivers_24.Text = "Test and Reference Receivers Ports: 2, 4";
            this.m_TestReferenceReceivers_24.Click += new EventHandler(m_TestReferenceReceivers_24_Click);
            this.m_TestReferenceReceivers_34.Text = "Test and Reference Receivers Ports: 3, 4";
            this.m_TestReferenceReceivers_34.Click += new EventHandler(m_TestReferenceReceivers_34_Click);

            // Triple entries; each handler passes three port numbers to TestAndReferenceReceivers.
            this.m_TestReferenceReceivers_123.Text = "Test and Reference Receivers Ports: 1, 2, 3";
            this.m_TestReferenceReceivers_123.Click += new EventHandler(m_TestReferenceReceivers_123_Click);
            this.m_TestReferenceReceivers_124.Text = "Test and Reference Receivers Ports: 1, 2, 4";
            this.m_TestReferenceReceivers_124.Click += new EventHandler(m_TestReferenceReceivers_124_Click);
            this.m_TestReferenceReceivers_134.Text = "Test and Reference Receivers Ports: 1, 3, 4";
            this.m_TestReferenceReceivers_134.Click += new EventHandler(m_TestReferenceReceivers_134_Click);
            this.m_TestReferenceReceivers_234.Text = "Test and Reference Receivers Ports: 2, 3, 4";
            this.m_TestReferenceReceivers_234.Click += new EventHandler(m_TestReferenceReceivers_234_Click);

            // Passes all four ports 1, 2, 3, 4 to TestAndReferenceReceivers.
            this.m_TestReferenceReceivers_1234.Text = "Test and Reference Receivers Ports: 1, 2, 3, 4";
            this.m_TestReferenceReceivers_1234.Click += new EventHandler(m_TestReferenceReceivers_1234_Click);

            // Six direct two-description entries, then three nested submenus separated by
            // dividers; only the leaf entries have Click handlers.
            this.mMixedMode.DropDownItems.AddRange(new ToolStripItem[] {
                this.m_MixedMode_Sxx_1d1c, this.m_MixedMode_Sxx_1d2d, this.m_MixedMode_Sxx_1d2c, this.m_MixedMode_Sxx_1c2d, this.m_MixedMode_Sxx_1c2c, this.m_MixedMode_Sxx_2d2c, 
                new ToolStripSeparator(), this.mMixedMode_Balanced_Balanced,
                new ToolStripSeparator(), this.mMixedMode_SingleEnded_Balanced,
                new ToolStripSeparator(), this.mMixedMode_SingleEnded_SingleEnded_Balanced });
            this.mMixedMode.Text = "Mixed Mode";

            // Nested parents carry no handler of their own; selection happens only on their leaf
            // entries.
            this.mMixedMode_Balanced_Balanced.DropDownItems.AddRange(new ToolStripItem[] { this.m_MixedMode_Sxx_1d1c2d2c, this.m_MixedMode_Sxx_1d2d1c2c });
            this.mMixedMode_Balanced_Balanced.Text = "Balanced / Balanced";
            this.mMixedMode_SingleEnded_Balanced.DropDownItems.AddRange(new ToolStripItem[] { this.m_MixedMode_Sxx_1s2d2c, this.m_MixedMode_Sxx_1d1c2s });
            this.mMixedMode_SingleEnded_Balanced.Text = "Single-ended / Balanced";
            this.mMixedMode_SingleEnded_SingleEnded_Balanced.DropDownItems.AddRange(new ToolStripItem[] { this.m_MixedMode_Sxx_1s2s3d3c, this.m_MixedMode_Sxx_1s2d2c3s, this.m_MixedMode_Sxx_1d1c2s3s });
            this.mMixedMode_SingleEnded_SingleEnded_Balanced.Text = "Single-ended / Single-ended / Balanced";

            // Each label reads as port number plus mode letter, in the same order as the
            // VnaPortDescription array its handler builds.
            this.m_MixedMode_Sxx_1d1c.Text = "Mixed Mode Sx,x Ports: 1d, 1c";
            this.m_MixedMode_Sxx_1d1c.Click += new EventHandler(m_MixedMode_Sxx_1d1c_Click);
            this.m_MixedMode_Sxx_1d2d.Text = "Mixed Mode Sx,x Ports: 1d, 2d";
            this.m_MixedMode_Sxx_1d2d.Click += new EventHandler(m_MixedMode_Sxx_1d2d_Click);
            this.m_MixedMode_Sxx_1d2c.Text = "Mixed Mode Sx,x Ports: 1d, 2c";
            this.m_MixedMode_Sxx_1d2c.Click += new EventHandler(m_MixedMode_Sxx_1d2c_Click);
            this.m_MixedMode_Sxx_1c2d.Text = "Mixed Mode Sx,x Ports: 1c, 2d";
            this.m_MixedMode_Sxx_1c2d.Click += new EventHandler(m_MixedMode_Sxx_1c2d_Click);
            this.m_MixedMode_Sxx_1c2c.Text = "Mixed Mode Sx,x Ports: 1c, 2c";
            this.m_MixedMode_Sxx_1c2c.Click += new EventHandler(m_MixedMode_Sxx_1c2c_Click);
            this.m_MixedMode_Sxx_2d2c.Text = "Mixed Mode Sx,x Ports: 2d, 2c";
            this.m_MixedMode_Sxx_2d2c.Click += new EventHandler(m_MixedMode_Sxx_2d2c_Click);

            // Same four descriptions in both entries; only their order differs, and the handlers
            // pass them in exactly the label order.
            this.m_MixedMode_Sxx_1d1c2d2c.Text = "Mixed Mode Sx,x Ports: 1d, 1c, 2d, 2c";
            this.m_MixedMode_Sxx_1d1c2d2c.Click += new EventHandler(m_MixedMode_Sxx_1d1c2d2c_Click);
            this.m_MixedMode_Sxx_1d2d1c2c.Text = "Mixed Mode Sx,x Ports: 1d, 2d, 1c, 2c";
            this.m_MixedMode_Sxx_1d2d1c2c.Click += new EventHandler(m_MixedMode_Sxx_1d2d1c2c_Click);

            // Three-description selections over ports 1 and 2 mixing mode s with modes d and c.
            this.m_MixedMode_Sxx_1s2d2c.Text = "Mixed Mode Sx,x Ports: 1s, 2d, 2c";
            this.m_MixedMode_Sxx_1s2d2c.Click += new EventHandler(m_MixedMode_Sxx_1s2d2c_Click);
            this.m_MixedMode_Sxx_1d1c2s.Text = "Mixed Mode Sx,x Ports: 1d, 1c, 2s";
            this.m_MixedMode_Sxx_1d1c2s.Click += new EventHandler(m_MixedMode_Sxx_1d1c2s_Click);

            // Four-description selections over ports 1 to 3; in each, one port appears twice, once
            // with d and once with c.
            this.m_MixedMode_Sxx_1s2s3d3c.Text = "Mixed Mode Sx,x Ports: 1s, 2s, 3d, 3c";
            this.m_MixedMode_Sxx_1s2s3d3c.Click += new EventHandler(m_MixedMode_Sxx_1s2s3d3c_Click);
            this.m_MixedMode_Sxx_1s2d2c3s.Text = "Mixed Mode Sx,x Ports: 1s, 2d, 2c, 3s";
            this.m_MixedMode_Sxx_1s2d2c3s.Click += new EventHandler(m_MixedMode_Sxx_1s2d2c3s_Click);
            this.m_MixedMode_Sxx_1d1c2s3s.Text = "Mixed Mode Sx,x Ports: 1d, 1c, 2s, 3s";
            this.m_MixedMode_Sxx_1d1c2s3s.Click += new EventHandler(m_MixedMode_Sxx_1d1c2s3s_Click);

            // The only entry routed to a dialog instead of a fixed selection.
            this.mCustom.Text = "Custom";
            this.mCustom.Click += new EventHandler(mCustom_Click);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Builds a new 1 x 1 array on every click, so the setter always receives a non-null value
        /// and ParameterMatrixChanged fires even if S1,1 was already selected.
        /// </summary>
        private void mS11_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 1) } };
        }
        private void mS21_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(2, 1) } };
        }
        private void mS12_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 2) } };
        }
        private void mS22_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(2, 2) } };
        }

        /// <summary>
        /// Delegates the whole two-port layout to VnaParameter.SParameterMatrix; this class only
        /// forwards whatever array it returns, and a null result would be dropped by the setter.
        /// </summary>
        private void mSxx_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(1, 2);
        }
        /// <summary>
        /// Same ports as mSxx_Click, but through the factory that also includes switch terms.
        /// </summary>
        private void mSxx_SwitchTerms_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(1, 2);
        }
        private void mSwitchTerms12_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SwitchTerms(1, 2);
        }
        /// <summary>
        /// Builds the same 1 x 1 array as mS11_Click; both menu paths lead to identical selections.
        /// </summary>
        private void m_S11_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 1) } };
        }
        private void m_S22_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(2, 2) } };
        }
        private void m_S33_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(3, 3) } };
        }
        private void m_S44_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(4, 4) } };
        }
        /// <summary>
        /// Single-port reference-receiver selection; the result shape is decided inside
        /// VnaParameter, not here.
        /// </summary>
        private void m_S11_ReferenceReceiver_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(1);
        }
        private void m_S22_ReferenceReceiver_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(2);
        }
        private void m_S33_ReferenceReceiver_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(3);
        }
        private void m_S44_ReferenceReceiver_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(4);
        }
        /// <summary>
        /// Builds a 1 x 2 array: one row with two reflection parameters in ascending port order.
        /// </summary>
        private void m_S11_22_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 1), VnaParameter.SParameter(2, 2) } };
        }
        private void m_S11_33_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 1), VnaParameter.SParameter(3, 3) } };
        }
        private void m_S11_44_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 1), VnaParameter.SParameter(4, 4) } };
        }
        private void m_S22_33_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(2, 2), VnaParameter.SParameter(3, 3) } };
        }
        private void m_S22_44_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(2, 2), VnaParameter.SParameter(4, 4) } };
        }
        private void m_S33_44_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(3, 3), VnaParameter.SParameter(4, 4) } };
        }
        /// <summary>
        /// Builds a 1 x 3 array, one row of three reflections; the same pattern continues in the
        /// next three handlers with different port triples.
        /// </summary>
        private void m_S11_22_33_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 1), VnaParameter.SParameter(2, 2), VnaParameter.SParameter(3, 3) } };
        }
        private void m_S11_22_44_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 1), VnaParameter.SParameter(2, 2), VnaParameter.SParameter(4, 4) } };
        }
        private void m_S11_33_44_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 1), VnaParameter.SParameter(3, 3), VnaParameter.SParameter(4, 4) } };
        }
        private void m_S22_33_44_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(2, 2), VnaParameter.SParameter(3, 3), VnaParameter.SParameter(4, 4) } };
        }
        /// <summary>
        /// Builds a 1 x 4 array: one row holding S1,1 through S4,4 in port order.
        /// </summary>
        private void m_S11_22_33_44_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 1), VnaParameter.SParameter(2, 2), VnaParameter.SParameter(3, 3), VnaParameter.SParameter(4, 4) } };
        }

        /// <summary>
        /// Transmission handlers each build a 1 x 1 array from SParameter with the first argument
        /// as the row port and the second as the column port, matching the label, for example
        /// "S2,1" to SParameter(2, 1).
        /// </summary>
        private void m_S21_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(2, 1) } };
        }
        private void m_S31_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(3, 1) } };
        }
        private void m_S41_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(4, 1) } };
        }
        private void m_S12_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 2) } };
        }
        private void m_S32_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(3, 2) } };
        }
        private void m_S42_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(4, 2) } };
        }
        private void m_S13_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 3) } };
        }
        private void m_S23_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(2, 3) } };
        }
        private void m_S43_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(4, 3) } };
        }
        private void m_S14_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(1, 4) } };
        }
        private void m_S24_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(2, 4) } };
        }
        private void m_S34_Click(object sender, EventArgs e)
        {
            ParameterMatrix = new VnaParameter[,] { { VnaParameter.SParameter(3, 4) } };
        }

        /// <summary>
        /// Port-pair handlers pass the two ports in label order to SParameterMatrix; the resulting
        /// array comes entirely from the factory.
        /// </summary>
        private void m_Sxx_12_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(1, 2);
        }
        private void m_Sxx_13_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(1, 3);
        }
        private void m_Sxx_14_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(1, 4);
        }
        private void m_Sxx_23_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(2, 3);
        }
        private void m_Sxx_24_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(2, 4);
        }
        private void m_Sxx_34_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(3, 4);
        }

        /// <summary>
        /// Same six pairs as the plain handlers, routed to SParameterMatrixAndSwitchTerms.
        /// </summary>
        private void m_Sxx_SwitchTerms_12_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(1, 2);
        }
        private void m_Sxx_SwitchTerms_13_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(1, 3);
        }
        private void m_Sxx_SwitchTerms_14_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(1, 4);
        }
        private void m_Sxx_SwitchTerms_23_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(2, 3);
        }
        private void m_Sxx_SwitchTerms_24_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(2, 4);
        }
        private void m_Sxx_SwitchTerms_34_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(3, 4);
        }

        /// <summary>
        /// Same six pairs, routed to the two-argument SParameterMatrixAndReferenceReceiver.
        /// </summary>
        private void m_Sxx_ReferenceReceiver_12_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(1, 2);
        }
        private void m_Sxx_ReferenceReceiver_13_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(1, 3);
        }
        private void m_Sxx_ReferenceReceiver_14_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(1, 4);
        }
        private void m_Sxx_ReferenceReceiver_23_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(2, 3);
        }
        private void m_Sxx_ReferenceReceiver_24_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(2, 4);
        }
        private void m_Sxx_ReferenceReceiver_34_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(3, 4);
        }

        /// <summary>
        /// Same six pairs, routed to the factory that adds both reference receiver and switch
        /// terms.
        /// </summary>
        private void m_Sxx_ReferenceReceiver_SwitchTerms_12_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(1, 2);
        }
        private void m_Sxx_ReferenceReceiver_SwitchTerms_13_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(1, 3);
        }
        private void m_Sxx_ReferenceReceiver_SwitchTerms_14_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(1, 4);
        }
        private void m_Sxx_ReferenceReceiver_SwitchTerms_23_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(2, 3);
        }
        private void m_Sxx_ReferenceReceiver_SwitchTerms_24_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(2, 4);
        }
        private void m_Sxx_ReferenceReceiver_SwitchTerms_34_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(3, 4);
        }

        /// <summary>
        /// Triple handlers pass three port numbers in ascending order to SParameterMatrix.
        /// </summary>
        private void m_Sxx_123_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(1, 2, 3);
        }
        private void m_Sxx_124_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(1, 2, 4);
        }
        private void m_Sxx_134_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(1, 3, 4);
        }
        private void m_Sxx_234_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(2, 3, 4);
        }

        /// <summary>
        /// Triple handlers for the reference-receiver variant; port order matches the label.
        /// </summary>
        private void m_Sxx_ReferenceReceiver_123_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(1, 2, 3);
        }
        private void m_Sxx_ReferenceReceiver_124_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(1, 2, 4);
        }
        private void m_Sxx_ReferenceReceiver_134_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(1, 3, 4);
        }
        private void m_Sxx_ReferenceReceiver_234_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(2, 3, 4);
        }

        /// <summary>
        /// Full four-port selection over ports 1 to 4 with no extra terms.
        /// </summary>
        private void m_Sxx_1234_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(1, 2, 3, 4);
        }

        /// <summary>
        /// The second array gives, position by position, the partner of each port in the first
        /// array: 1 goes with 2, 2 with 1, 3 with 4, 4 with 3, matching the label "1, 2 &amp;&amp;
        /// 3, 4".
        /// </summary>
        private void m_Sxx_1234_SwitchTerms_12_34_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 2, 1, 4, 3 });
        }
        /// <summary>
        /// Partner array {3, 4, 1, 2} pairs 1 with 3 and 2 with 4 in both directions, as in the
        /// label "1, 3 &amp;&amp; 2, 4".
        /// </summary>
        private void m_Sxx_1234_SwitchTerms_13_24_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 3, 4, 1, 2 });
        }
        /// <summary>
        /// Partner array {4, 3, 2, 1} pairs 1 with 4 and 2 with 3; for example, position 1 holds
        /// port 2 and its partner 3.
        /// </summary>
        private void m_Sxx_1234_SwitchTerms_14_23_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 4, 3, 2, 1 });
        }

        /// <summary>
        /// Four-argument reference-receiver selection over ports 1 to 4.
        /// </summary>
        private void m_Sxx_ReferenceReceiver_1234_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixAndReferenceReceiver(1, 2, 3, 4);
        }

        /// <summary>
        /// Same partner array as the 1, 2 &amp;&amp; 3, 4 switch-term entry, but the factory also
        /// includes the reference receiver.
        /// </summary>
        private void m_Sxx_ReferenceReceiver_1234_SwitchTerms_12_34_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 2, 1, 4, 3 });
        }
        /// <summary>
        /// Partner array {3, 4, 1, 2}: 1 with 3, 2 with 4, plus the reference receiver.
        /// </summary>
        private void m_Sxx_ReferenceReceiver_1234_SwitchTerms_13_24_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 3, 4, 1, 2 });
        }
        /// <summary>
        /// Partner array {4, 3, 2, 1}: 1 with 4, 2 with 3, plus the reference receiver.
        /// </summary>
        private void m_Sxx_ReferenceReceiver_1234_SwitchTerms_14_23_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrixReferenceReceiverAndSwitchTerms(new int[] { 1, 2, 3, 4 }, new int[] { 4, 3, 2, 1 });
        }

        /// <summary>
        /// Ports are passed as one explicit int array; the six handlers here differ only in the
        /// four numbers, which may run up to 8.
        /// </summary>
        private void m_Sxx_1256_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new int[] { 1, 2, 5, 6 });
        }
        private void m_Sxx_1357_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new int[] { 1, 3, 5, 7 });
        }
        private void m_Sxx_1458_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new int[] { 1, 4, 5, 8 });
        }
        private void m_Sxx_2367_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new int[] { 2, 3, 6, 7 });
        }
        private void m_Sxx_2468_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new int[] { 2, 4, 6, 8 });
        }
        private void m_Sxx_3478_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new int[] { 3, 4, 7, 8 });
        }

        /// <summary>
        /// Switch-terms-only selections; each handler passes its pair in label order.
        /// </summary>
        private void m_SwitchTerms_12_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SwitchTerms(1, 2);
        }
        private void m_SwitchTerms_13_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SwitchTerms(1, 3);
        }
        private void m_SwitchTerms_14_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SwitchTerms(1, 4);
        }
        private void m_SwitchTerms_23_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SwitchTerms(2, 3);
        }
        private void m_SwitchTerms_24_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SwitchTerms(2, 4);
        }
        private void m_SwitchTerms_34_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SwitchTerms(3, 4);
        }

        /// <summary>
        /// Single-port test and reference receiver selection; the handlers for ports 2 to 4 follow
        /// the same pattern.
        /// </summary>
        private void m_TestReferenceReceivers_1_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(1);
        }
        private void m_TestReferenceReceivers_2_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(2);
        }
        private void m_TestReferenceReceivers_3_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(3);
        }
        private void m_TestReferenceReceivers_4_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(4);
        }

        /// <summary>
        /// Two-port test and reference receiver selections, one handler per pair among ports 1 to
        /// 4.
        /// </summary>
        private void m_TestReferenceReceivers_12_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(1, 2);
        }
        private void m_TestReferenceReceivers_13_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(1, 3);
        }
        private void m_TestReferenceReceivers_14_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(1, 4);
        }
        private void m_TestReferenceReceivers_23_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(2, 3);
        }
        private void m_TestReferenceReceivers_24_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(2, 4);
        }
        private void m_TestReferenceReceivers_34_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(3, 4);
        }

        /// <summary>
        /// Three-port test and reference receiver selections, one handler per triple.
        /// </summary>
        private void m_TestReferenceReceivers_123_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(1, 2, 3);
        }
        private void m_TestReferenceReceivers_124_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(1, 2, 4);
        }
        private void m_TestReferenceReceivers_134_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(1, 3, 4);
        }
        private void m_TestReferenceReceivers_234_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(2, 3, 4);
        }

        /// <summary>
        /// All four ports passed to TestAndReferenceReceivers.
        /// </summary>
        private void m_TestReferenceReceivers_1234_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.TestAndReferenceReceivers(1, 2, 3, 4);
        }


        /// <summary>
        /// Mixed-mode selections are built from VnaPortDescription values, each pairing a port
        /// number with a VnaPortMode; this one uses port 1 twice, with modes d then c.
        /// </summary>
        private void m_MixedMode_Sxx_1d1c_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.d), new VnaPortDescription(1, VnaPortMode.c) });
        }
        private void m_MixedMode_Sxx_1d2d_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.d), new VnaPortDescription(2, VnaPortMode.d) });
        }
        private void m_MixedMode_Sxx_1d2c_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.d), new VnaPortDescription(2, VnaPortMode.c) });
        }
        private void m_MixedMode_Sxx_1c2d_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.c), new VnaPortDescription(2, VnaPortMode.d) });
        }
        private void m_MixedMode_Sxx_1c2c_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.c), new VnaPortDescription(2, VnaPortMode.c) });
        }
        private void m_MixedMode_Sxx_2d2c_Click(object sender, EventArgs e)
        {
            // Like the 1d, 1c entry but on port 2: one port number, two modes, in the order d then
            // c.
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(2, VnaPortMode.d), new VnaPortDescription(2, VnaPortMode.c) });
        }

        /// <summary>
        /// Orders the four descriptions by port first: 1d, 1c, then 2d, 2c.
        /// </summary>
        private void m_MixedMode_Sxx_1d1c2d2c_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.d), new VnaPortDescription(1, VnaPortMode.c),
                new VnaPortDescription(2, VnaPortMode.d), new VnaPortDescription(2, VnaPortMode.c) });
        }
        /// <summary>
        /// Same four descriptions as the previous handler, ordered by mode first: 1d, 2d, then 1c,
        /// 2c. Only this order distinguishes the two entries.
        /// </summary>
        private void m_MixedMode_Sxx_1d2d1c2c_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.d), new VnaPortDescription(2, VnaPortMode.d),
                new VnaPortDescription(1, VnaPortMode.c), new VnaPortDescription(2, VnaPortMode.c) });
        }

        /// <summary>
        /// Port 1 with mode s, followed by port 2 twice with modes d and c.
        /// </summary>
        private void m_MixedMode_Sxx_1s2d2c_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.s), new VnaPortDescription(2, VnaPortMode.d), new VnaPortDescription(2, VnaPortMode.c) });
        }
        /// <summary>
        /// Mirror of the previous entry: port 1 with modes d and c, then port 2 with mode s.
        /// </summary>
        private void m_MixedMode_Sxx_1d1c2s_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.d), new VnaPortDescription(1, VnaPortMode.c), new VnaPortDescription(2, VnaPortMode.s) });
        }

        /// <summary>
        /// Ports 1 and 2 with mode s, then port 3 with modes d and c; the next two handlers move
        /// the d and c pair to port 2 and port 1.
        /// </summary>
        private void m_MixedMode_Sxx_1s2s3d3c_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.s), new VnaPortDescription(2, VnaPortMode.s),
                new VnaPortDescription(3, VnaPortMode.d), new VnaPortDescription(3, VnaPortMode.c) });
        }
        private void m_MixedMode_Sxx_1s2d2c3s_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.s), new VnaPortDescription(2, VnaPortMode.d),
                new VnaPortDescription(2, VnaPortMode.c), new VnaPortDescription(3, VnaPortMode.s) });
        }
        private void m_MixedMode_Sxx_1d1c2s3s_Click(object sender, EventArgs e)
        {
            ParameterMatrix = VnaParameter.SParameterMatrix(new VnaPortDescription[] { new VnaPortDescription(1, VnaPortMode.d), new VnaPortDescription(1, VnaPortMode.c), new VnaPortDescription(2, VnaPortMode.s), new VnaPortDescription(3, VnaPortMode.s) });
        }

        /// <summary>
        /// Round trip through a modal dialog: seed it with this button's state, and write a result
        /// back only on OK, so Cancel leaves the current selection and raises no event.
        /// </summary>
        private void mCustom_Click(object sender, EventArgs e)
        {
            GuiVnaGraphCustomSetUp form = new GuiVnaGraphCustomSetUp();
            // Forwards the root path, which may still be null if the owner never set it.
            form.RootPath = this.RootPath;
            // Passes the flag on so the dialog can apply the same mixed-mode restriction as this
            // menu.
            form.MixedModeSParametersEnabled = this.MixedModeSParametersEnabled;

            // Gives the dialog the current selection as its starting point; before any choice this
            // is null.
            form.ParameterMatrix = this.ParameterMatrix;
            // The result goes back through the property, so a null matrix from the dialog is
            // dropped, while any non-null one replaces the selection and raises
            // ParameterMatrixChanged.
            if (form.ShowDialog() == DialogResult.OK)
                this.ParameterMatrix = form.ParameterMatrix;
        }
        #endregion
    }
}
