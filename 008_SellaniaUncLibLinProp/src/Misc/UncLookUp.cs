/*
 * Caches a shared table in which entry i is 1 for i = 0, 0 for odd i, and (i-1)!! for even i,
 * which are the raw moments of a standard normal. Compute(n) rebuilds the table at size n+1 only
 * when that is larger, so Compute(4) gives {1,0,1,0,3}.
 */
using System.Runtime.CompilerServices;

namespace Sellania.UncLib.LinProp.Misc
{
    internal class UncLookUp
    {
        private static int _n = 0;
        public static double[] normal_dist = new double[_n];
        private static UncLookUp i = new UncLookUp();

        public static void Compute(int n)
        {
            if (n + 1 > _n)
            {
                _n = n + 1;
                normal_dist = new double[_n];
                for (int i = 0; i < _n; i++)
                {
                    if (i == 0) { normal_dist[i] = 1; continue; }
                    if (i % 2 == 0) { normal_dist[i] = normal_dist[i - 2] * (i - 1); continue; }
                    normal_dist[i] = 0;
                }
            }
        }
    }
}
