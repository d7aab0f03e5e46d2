/*
 * Keeps a VnaParameter value in sync with a group of combo boxes and numeric edits. Assigning
 * Parameter copies its fields into the controls through RefreshSettings. Each control handler
 * writes the changed field back into the stored parameter, calls RefreshSettings again so that
 * dependent controls are updated, and then raises OnValueChanged. The refresh flag stops the
 * change events that RefreshSettings itself triggers from being handled as user edits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sellania.Vna.Data.Gui {
    /// <summary>
    ///   This UserControl implements a editor for VnaParameter structs.
    /// </summary>
    public partial class GuiVnaParameter : Sellania.GuiControls.UserControlEventValueChanged {
        /// <summary>
        /// Is true only while RefreshSettings is setting the controls; without it, each control
        /// assignment would write a half-updated value back and re-enter RefreshSettings.
        /// </summary>
        private bool refresh;
        private VnaParameter parameter;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool MixedModeSParametersEnabled { get { return mixedModeSParametersEnabled; } set { mixedModeSParametersEnabled = value; cNumMode.Enabled = value; cDenMode.Enabled = value; cSrcMode.Enabled = value; } }
        private bool mixedModeSParametersEnabled = true;

        /// <summary>
        /// InitializeComponent must run first because Init fills the combo boxes it creates.
        /// </summary>
        public GuiVnaParameter() {
            InitializeComponent();
            Init();
        }
        private void Init() {
            cNumRcv.Items.Clear();
            // The handlers cast SelectedIndex straight to the enum, and RefreshSettings casts the
            // enum to an index, so this list's order must match the enum's numeric values.
            cNumRcv.Items.AddRange(Enum.GetNames(typeof(VnaReceiverType)));
            cDenRcv.Items.Clear();
            cDenRcv.Items.AddRange(Enum.GetNames(typeof(VnaReceiverType)));
            var mode = Enum.GetNames(typeof(VnaPortMode));
            // Only the displayed text of the first mode loses its "s" characters; its index, and
            // so the mapped enum value, stays the same.
            mode[0] = mode[0].Replace("s", "");
            cNumMode.Items.Clear();
            cNumMode.Items.AddRange(mode);
            cDenMode.Items.Clear();
            cDenMode.Items.AddRange(mode);
            cSrcMode.Items.Clear();
            cSrcMode.Items.AddRange(mode);
            // Goes through the property setter, so the controls are filled from a default value
            // immediately.
            Parameter = new VnaParameter();
        }
        public VnaParameter Parameter { get { return parameter; } set { parameter = value; RefreshSettings(); } }
        private void RefreshSettings() {
            refresh = true;
            cNumRcv.SelectedIndex = (int)parameter.NumRcv;
            nNumPort.Enabled = parameter.NumRcv != VnaReceiverType.None;
            cNumMode.Enabled = nNumPort.Enabled && mixedModeSParametersEnabled;
            // With no receiver selected, the port is reset to the description converted from 0, so
            // a stale port isn't kept.
            if (!nNumPort.Enabled) parameter.NumPort = (VnaPortDescription)0;
            nNumPort.Value = parameter.NumPort.Port;
            cNumMode.SelectedIndex = (int)parameter.NumPort.Mode;
            cDenRcv.SelectedIndex = (int)parameter.DenRcv;
            nDenPort.Enabled = parameter.DenRcv != VnaReceiverType.None;
            cDenMode.Enabled = nDenPort.Enabled && mixedModeSParametersEnabled;
            if (!nDenPort.Enabled) parameter.DenPort = (VnaPortDescription)0;
            nDenPort.Value = parameter.DenPort.Port;
            cDenMode.SelectedIndex = (int)parameter.DenPort.Mode;
            // The source port has no receiver to gate it, so its edit is never disabled here.
            nSrcPort.Value = parameter.SrcPort.Port;
            cSrcMode.SelectedIndex = (int)parameter.SrcPort.Mode;
            groupBox.Text = "VNA Parameter " + parameter.Name;
            refresh = false;
        }
        /// <summary>
        /// The same pattern is used by every handler: store the edit, let RefreshSettings apply
        /// dependent rules such as clearing the port, then notify listeners.
        /// </summary>
        private void cNumRcv_SelectedIndexChanged(object sender, EventArgs e) {
            if (!refresh) {
                parameter.NumRcv = (VnaReceiverType)cNumRcv.SelectedIndex;
                RefreshSettings();
                OnValueChanged(EventArgs.Empty);
            }
        }
        private void nNumPort_ValueChanged(object sender, EventArgs e) {
            if (!refresh) {
                // Both the port value and the mode box are read here, so the port and mode
                // handlers build the same description; the double value is truncated to an int, so
                // 3.0 becomes port 3.
                parameter.NumPort = new VnaPortDescription((int)nNumPort.Value, (VnaPortMode)cNumMode.SelectedIndex);
                RefreshSettings();
                OnValueChanged(EventArgs.Empty);
            }
        }
        private void cNumMode_SelectedIndexChanged(object sender, EventArgs e) {
            if (!refresh) {
                parameter.NumPort = new VnaPortDescription((int)nNumPort.Value, (VnaPortMode)cNumMode.SelectedIndex);
                RefreshSettings();
                OnValueChanged(EventArgs.Empty);
            }
        }
        private void cDenRcv_SelectedIndexChanged(object sender, EventArgs e) {
            if (!refresh) {
                parameter.DenRcv = (VnaReceiverType)cDenRcv.SelectedIndex;
                RefreshSettings();
                OnValueChanged(EventArgs.Empty);
            }
        }
        private void nDenPort_ValueChanged(object sender, EventArgs e) {
            if (!refresh) {
                parameter.DenPort = new VnaPortDescription((int)nDenPort.Value, (VnaPortMode)cDenMode.SelectedIndex);
                RefreshSettings();
                OnValueChanged(EventArgs.Empty);
            }
        }
        private void cDenMode_SelectedIndexChanged(object sender, EventArgs e) {
            if (!refresh) {
                parameter.DenPort = new VnaPortDescription((int)nDenPort.Value, (VnaPortMode)cDenMode.SelectedIndex);
                RefreshSettings();
                OnValueChanged(EventArgs.Empty);
            }
        }
        private void nSrcPort_ValueChanged(object sender, EventArgs e) {
            if (!refresh) {
                // The source port is rebuilt from both its controls, as with the numerator and
                // denominator ports.
                parameter.SrcPort = new VnaPortDescription((int)nSrcPort.Value, (VnaPortMode)cSrcMode.SelectedIndex);
                RefreshSettings();
                OnValueChanged(EventArgs.Empty);
            }
        }
        private void cSrcMode_SelectedIndexChanged(object sender, EventArgs e) {
            if (!refresh) {
                parameter.SrcPort = new VnaPortDescription((int)nSrcPort.Value, (VnaPortMode)cSrcMode.SelectedIndex);
                RefreshSettings();
                OnValueChanged(EventArgs.Empty);
            }
        }
    }
}
