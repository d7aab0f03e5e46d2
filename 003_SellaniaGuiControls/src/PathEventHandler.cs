/*
 * Declares the handler signature for events that carry a PathEventArgs argument.
 */
namespace Sellania.GuiControls
{
    public delegate void PathEventHandler(object sender,PathEventArgs args);
}
