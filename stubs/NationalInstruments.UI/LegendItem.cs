// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): an entry of a
// legend, a plot's line sample and a text.
namespace NationalInstruments.UI
{
    public class LegendItem
    {
        /// <summary>The plot whose line the entry shows.</summary>
        public object Source { get; set; }

        public string Text { get; set; } = "";
    }
}
