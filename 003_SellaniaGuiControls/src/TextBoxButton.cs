/*
 * A text box with a button that shows only while the control has focus. Clicking the button passes
 * the current text to ButtonAction and stores the result as the new text. Every text change, typed
 * or set, raises ValueChanged through the text box's TextChanged handler, and the control's height
 * is fixed to a scaled 20 pixels.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// A usercontrol with a text box in it.
    /// </summary>
    public class TextBoxButton : UserControlEventValueChanged
    {
        /// <summary>
        /// The text to be in the textbox.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Value
        {
            get
            {
                return (textBox.Text);
            }
            set
            {
                // Assigning an equal string does nothing, so no ValueChanged is raised. A real
                // change raises it through TextChanged before the caret is moved.
                if (textBox.Text != value)
                {
                    textBox.Text = value;
                    // Focus is set again only when this control or its text box already holds it,
                    // and it ends on the text box.
                    if (this.Focused || textBox.Focused)
                    {
                        if (this.CanFocus)
                        {
                            this.Focus();
                        }
                        if (textBox.CanFocus)
                        {
                            textBox.Focus();
                        }
                    }
                    // Puts the caret after the last character with nothing selected; a null value
                    // skips this.
                    if (value != null)
                    {
                        textBox.SelectionStart = value.Length;
                        textBox.SelectionLength = 0;
                    }
                }
            }
        }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string ButtonText
        {
            get
            {
                return (this.button.Text);
            }
            set
            {
                if (button.Text != value)
                {
                    button.Text = value;
                }
            }
        }

        /// <summary>
        /// When this is null, a click does nothing.
        /// </summary>
        TextBoxButtonAction buttonAction = null;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public TextBoxButtonAction ButtonAction
        {
            get
            {
                return (buttonAction);
            }
            set
            {
                buttonAction = value;
            }
        }

        protected TextBox textBox = new TextBox();
        protected Button button = new Button();
        /// <summary>
        /// Default constructor
        /// </summary>
        public TextBoxButton()
        {
            textBox.Dock = DockStyle.Fill;
            this.Controls.Add(textBox);
            button.Text = "...";

            // have the button be the same height as the text boxes
            button.AutoSize = true;
            button.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            button.UseCompatibleTextRendering = true;
            button.Visible = false;
            button.Dock = DockStyle.Right;
            this.Controls.Add(button);

            textBox.TextChanged += TextBoxControl_TextChanged;
            button.Click += new EventHandler(button_Click);
        }

        void TextBoxControl_TextChanged(object sender, EventArgs e)
        {
            OnValueChanged(e);
        }

        void button_Click(object sender, EventArgs e)
        {
            if (buttonAction != null)
            {
                // The action receives the current text, and its return value goes through the
                // Value setter, so an unchanged result raises no event.
                Value = buttonAction.Invoke(Value);
            }
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Any requested height is replaced by HighDPI.ScaleValueY(20); position and width pass
            // through unchanged.
            int myheight = HighDPI.ScaleValueY(20);
            base.SetBoundsCore(x, y, width, myheight, specified);
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // The button shows while focus is anywhere inside the control, including on the button
            // itself, and hides once focus leaves.
            button.Visible = true;
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            button.Visible = false;
        }
    }
}
