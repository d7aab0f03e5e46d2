namespace Sellania.UncLib.Core.Unc.Interface
{
    /// <summary>
    /// The kind of a Distribution.
    /// </summary>
    public enum DistributionType
    {
        StandardNormal,
        Normal,
        ChiSquared,
        RandomChoicesFromSamples
    }
}
