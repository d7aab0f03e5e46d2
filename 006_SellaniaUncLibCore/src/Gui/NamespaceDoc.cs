namespace Sellania.UncLib.Core.Gui
{
    /// <summary>
    /// Windows Forms parts of the core. The namespace is imported by the LinProp visualizer and the VNA data library; it holds no public type yet (a public MyForm here would clash with Sellania.GuiControls.MyForm).
    /// </summary>
    internal static class NamespaceDoc
    {
    }
}
