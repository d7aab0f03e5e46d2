namespace Sellania.UncLib.Core.Unc
{
    /// <summary>
    /// How the degrees of freedom of a result are worked out from those of its inputs.
    /// </summary>
    public enum DofModeType
    {
        WelchSatterthwaite
    }
}
