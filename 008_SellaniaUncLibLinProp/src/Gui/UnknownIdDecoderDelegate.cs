using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp.Gui
{
    /// <summary>
    /// Names an input that has no description, from its id.
    /// </summary>
    public delegate string UnknownIdDecoderDelegate(InputId id);
}
