namespace Sellania.UncLib.Core.Unc
{
    /// <summary>
    /// How numbers are built from samples: ExpandInputCovariance takes the samples' mean and
    /// covariance and builds correlated inputs from them.
    /// </summary>
    public enum FromSamplesModeType
    {
        ExpandInputCovariance
    }
}
