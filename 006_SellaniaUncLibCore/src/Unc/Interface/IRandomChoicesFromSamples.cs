namespace Sellania.UncLib.Core.Unc.Interface
{
    /// <summary>
    /// A distribution that picks values at random from given samples. Seed is shared by all
    /// elements drawn from one set of samples, so their draws stay paired.
    /// </summary>
    public interface IRandomChoicesFromSamples
    {
        InputId Seed { get; set; }
        double[] Samples { get; set; }
    }
}
