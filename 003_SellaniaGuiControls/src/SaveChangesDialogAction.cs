/*
 * Declares a parameterless action that reports its outcome as a boolean.
 */
namespace Sellania.GuiControls
{
    public delegate bool SaveChangesDialogAction();
}
