/*
 * Requires an IInput to also expose a readable and writable double IDof.
 */
namespace Sellania.UncLib.Core.Unc.Interface
{
    public interface IInputIDof:IInput
    {
        double IDof { get; set; }
    }
}
