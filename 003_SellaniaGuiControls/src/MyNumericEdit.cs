using System;
using System.Globalization;
using System.Windows.Forms;

namespace Sellania.GuiControls
{
    /// <summary>
    /// A text box for one number. It shows Value formatted with Format (AdvFormatter), takes what
    /// the user types when Enter is pressed or the box is left, steps by Increment with the Up and
    /// Down keys and keeps Value within MinValue and MaxValue. Every change of Value, from code
    /// too, raises ValueChanged.
    /// </summary>
    public class MyNumericEdit : UserControlEventValueChanged
    {
        private TextBox textBox = new TextBox();
        private double value = 0;
        private string format = "g";
        private double increment = 1;
        private double minValue = double.NegativeInfinity;
        private double maxValue = double.PositiveInfinity;

        public MyNumericEdit()
        {
            textBox.Dock = DockStyle.Fill;
            textBox.TextAlign = HorizontalAlignment.Right;
            textBox.KeyDown += new KeyEventHandler(textBox_KeyDown);
            textBox.Leave += new EventHandler(textBox_Leave);
            Controls.Add(textBox);
            UpdateText();
        }

        public double Value
        {
            get { return value; }
            set
            {
                double v = Math.Max(minValue, Math.Min(maxValue, value));
                bool changed = !v.Equals(this.value);
                this.value = v;
                UpdateText();
                if (changed)
                {
                    OnValueChanged(EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// An AdvFormatter format, e.g. "f0" or "ee3".
        /// </summary>
        public string Format
        {
            get { return format; }
            set
            {
                format = value;
                UpdateText();
            }
        }

        public double Increment
        {
            get { return increment; }
            set { increment = value; }
        }

        /// <summary>
        /// Setting a bound moves Value inside it when it lies outside.
        /// </summary>
        public double MinValue
        {
            get { return minValue; }
            set
            {
                minValue = value;
                Value = this.value;
            }
        }

        public double MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;
                Value = this.value;
            }
        }

        public bool ReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }

        private void UpdateText()
        {
            textBox.Text = AdvFormatter.Double2String(value, format);
        }

        /// <summary>
        /// Takes the typed number; text that is no number brings the shown value back.
        /// </summary>
        private void TakeText()
        {
            double v;
            if (double.TryParse(textBox.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out v))
            {
                Value = v;
            }
            UpdateText();
        }

        private void textBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (textBox.ReadOnly)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    TakeText();
                    e.SuppressKeyPress = true;
                    break;
                case Keys.Up:
                    TakeText();
                    Value = value + increment;
                    e.Handled = true;
                    break;
                case Keys.Down:
                    TakeText();
                    Value = value - increment;
                    e.Handled = true;
                    break;
            }
        }

        private void textBox_Leave(object sender, EventArgs e)
        {
            if (!textBox.ReadOnly)
            {
                TakeText();
            }
        }
    }
}
