/*
 * Carries the matrices l, u and p, with the integer fields c and d, as one value.
 */
namespace Sellania.UncLib.Core
{
    public struct LuResult<T>
    {
        public T[][] l { get; set; }
        public T[][] u { get; set; }
        public T[][] p { get; set; }
        public int[] c { get; set; }
        public int d { get; set; }
    }
}
