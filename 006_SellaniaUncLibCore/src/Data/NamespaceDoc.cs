namespace Sellania.UncLib.Core.Data
{
    /// <summary>
    /// Data containers of the core. The namespace is imported by the VNA data library; it holds no public type yet.
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
