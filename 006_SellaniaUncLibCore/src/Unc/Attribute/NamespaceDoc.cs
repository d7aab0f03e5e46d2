namespace Sellania.UncLib.Core.Unc.Attribute
{
    /// <summary>
    /// Attributes of the uncertainty model. The namespace is imported by the input classes; it holds no public type yet.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
