using System;
using System.Windows.Forms;
using System.Drawing;

namespace Sellania.Vna.Data.Gui
{
    //GuiVnaMergeFrequencyDialog is a derived class of MyForm
    //GuiVnaMergeFrequencyDialog has designer code and .Designer.cs source code
    //GuiVnaMergeFrequencyDialog holds all GUI elements to merge two VNA datasets
    public partial class GuiVnaMergeFrequencyDialog : Sellania.GuiControls.MyForm
    {
        //LowerName is the name of the lower dataset
        public string LowerName
        {
            get{return textLowerName.Text;}
            set{ textLowerName.Text = value;}
        }
        //LowerStartFrequency is the start frequency of the lower dataset
        public double LowerStartFrequency
        {
            get { return nLowerStartFreq.Value; }
            set { nLowerStartFreq.Value = value; }
        }
        //LowerMaxFrequency is the maximum frequency spanned by the lower dataset
        public double LowerMaxFrequency
        {
            get { return nLowerMaxFreq.Value; }
            set 
            {
                nLowerMaxFreq.Value = value;
                // The chosen upper start may not exceed the lower dataset's maximum, so the start
                // edit's upper bound tracks this value. E.g. lower max 3e9 Hz and upper min 2e9 Hz
                // confine the choice to 2e9..3e9 Hz.
                nUpperStartFreq.MaxValue = value;
            }
        }
        //UpperName is the name of the upper dataset
        public string UpperName
        {
            get { return textUpperName.Text; }
            set { textUpperName.Text = value; }
        }
        //UpperMinFrequency is the minimum frequency spanned by the upper dataset
        public double UpperMinFrequency
        {
            get { return nUpperMinFreq.Value; }
            set
            {
                nUpperMinFreq.Value = value;
                // Sets the lower bound of the chosen upper start, the other end of the overlapping
                // range.
                nUpperStartFreq.MinValue = value;
            }
        }
        //UpperStopFrequency is the stop frequency of the upper dataset
        public double UpperStopFrequency
        {
            get { return nUpperStopFreq.Value; }
            set { nUpperStopFreq.Value = value; }
        }
        //UpperStartFrequency is the chosen start frequeny of the upper dataset
        public double UpperStartFrequency
        {
            get { return nUpperStartFreq.Value; }
            set { nUpperStartFreq.Value = value; }
        }
        //Constructor.
        public GuiVnaMergeFrequencyDialog()
        {
            InitializeComponent();
            //When a public variable used to initialize controls is changed outside of the Init()
            //procedure, those controls have to be re-initialized by calling Init()
            //Some variables are initialized in the *designer.cs
            Init();
        }
        void Init()
        {
            // Bold marks the four start and stop values that bound the merged result, unlike the
            // min and max limits.
            labelLowerStartFreq.Font = new Font(DefaultFont, FontStyle.Bold);
            labelLowerStopFreq.Font = new Font(DefaultFont, FontStyle.Bold);
            labelUpperStartFreq.Font = new Font(DefaultFont, FontStyle.Bold);
            labelUpperStopFreq.Font = new Font(DefaultFont, FontStyle.Bold);
        }

        private void nUpperStartFreq_ValueChanged(object sender, EventArgs e)
        {
            // The lower dataset stops where the upper one begins; nLowerStopFreq is read-only and
            // is set nowhere else.
            nLowerStopFreq.Value = nUpperStartFreq.Value;
        }
    }
}
