/*
 * Supplies the read-only UncList of each uncertain interface that extends it.
 */
using Sellania.UncLibCOM.Core;
using Sellania.UncLib.DistProp;

namespace Sellania.UncLibCOM.DistProp.Interface
{
    public interface IDistProp
    {
        UncList unclist { get; }

    }
}
