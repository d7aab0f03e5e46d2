using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// Function forms of the number methods, for any real or complex number type. Files that
    /// also use System.Math unqualified alias Math to System.Math in their project.
    /// </summary>
    public static class Math
    {
        public static T Sqrt<T>(T a) where T : INumber<T>
        {
            return a.Sqrt();
        }

        public static T Exp<T>(T a) where T : INumber<T>
        {
            return a.Exp();
        }

        public static T Pow<T>(T a, T b) where T : INumber<T>
        {
            return a.Pow(b);
        }
    }
}
