using System;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// An Editor with Start and Cancel buttons on its tool strip. Start disables itself and the
    /// file buttons, enables Cancel and calls Start; then AfterStartOrCancel, which puts the
    /// buttons back. Subclasses that run on after Start returns override AfterStartOrCancel and
    /// call the base step when they are done.
    /// </summary>
    public class EditorStartCancel : Editor
    {
        private ToolStripSeparator toolStripSeparator2 = new ToolStripSeparator();
        private ToolStripButton bStart = new ToolStripButton();
        private ToolStripButton bCancel = new ToolStripButton();

        public EditorStartCancel()
        {
            bStart.Text = "Start";
            bStart.Image = HighDPIIcons.Run;
            bStart.Click += new EventHandler(bStart_Click);
            bCancel.Text = "Cancel";
            bCancel.Image = HighDPIIcons.Stop;
            bCancel.Enabled = false;
            bCancel.Click += new EventHandler(bCancel_Click);
            toolStrip1.Items.AddRange(new ToolStripItem[] { toolStripSeparator2, bStart, bCancel });
        }

        /// <summary>
        /// The word the status and messages use for a run, e.g. "Running configuration ...".
        /// </summary>
        public string StartStatusDescription
        {
            get { return "Running"; }
        }

        public virtual void Start()
        {
        }

        public virtual void Cancel()
        {
        }

        /// <summary>
        /// Enables Start and the file buttons again and disables Cancel.
        /// </summary>
        protected internal virtual void AfterStartOrCancel()
        {
            bStart.Enabled = true;
            bCancel.Enabled = false;
            NewLoadSaveEnabled = true;
        }

        private void bStart_Click(object sender, EventArgs e)
        {
            this.Focus(); this.Validate();
            bStart.Enabled = false;
            bCancel.Enabled = true;
            NewLoadSaveEnabled = false;
            Status(StartStatusDescription + " " + FileDescription.ToLower() + " ...");
            Start();
            AfterStartOrCancel();
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            Cancel();
            AfterStartOrCancel();
        }
    }
}
