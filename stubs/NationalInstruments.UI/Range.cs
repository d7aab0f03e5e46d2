// Stand-in for the Measurement Studio graph controls (stubs/NationalInstruments.UI): an axis or
// colour-scale range.
namespace NationalInstruments.UI
{
    /// <summary>A closed interval [Minimum, Maximum].</summary>
    public class Range
    {
        public Range(double minimum, double maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public double Minimum { get; }

        public double Maximum { get; }
    }
}
