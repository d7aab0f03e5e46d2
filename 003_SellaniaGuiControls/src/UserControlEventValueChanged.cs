using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// A usercontrol with a ValueChanged event
    /// </summary>
    [DefaultEvent("ValueChanged")]
    public class UserControlEventValueChanged : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// The event.
        /// </summary>
        public event EventHandler ValueChanged;

        /// <summary>
        /// Derived controls call this to raise ValueChanged. Overrides must call base or
        /// subscribers are not notified. It does nothing without subscribers.
        /// </summary>
        protected virtual void OnValueChanged(EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }
    }
}
