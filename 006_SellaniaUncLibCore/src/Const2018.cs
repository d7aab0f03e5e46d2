/*
 * Builds physical constants as Real<T> values with uncertainty. Five inputs get uncertainty
 * components linked through a 5x5 correlation matrix, and the other constants are computed from
 * them with Real<T> arithmetic. Static initializers run in textual order, so the matrix and
 * corrBaseInputs must come before the constants that read them, and each derived constant must
 * come after its operands.
 */
using Sellania.UncLib.Core.Interface;

namespace Sellania.UncLib.Core
{
    public class Const2018<T> : Const2018
        where T : IRealNumber<T>, new()
    {
        /// <summary>
        /// The matrix is symmetric with a unit diagonal, and row and column i pair with
        /// corrBaseInputs[i]. So G, at index 0, is uncorrelated with the other four inputs.
        /// </summary>
        private readonly static Number[][] correlationCODTA2018 = new Number[][] {
                            new Number[] { 1, 0, 0, 0, 0 },
                            new Number[] { 0, 1, 0.00207, -0.05927, 0.00268 },
                            new Number[] { 0, 0.00207, 1, 0.00704, -0.00988 },
                            new Number[] { 0, -0.05927, 0.00704, 1, -0.00051 },
                            new Number[] { 0, 0.00268, -0.00988, -0.00051, 1 }
                        };
        private readonly static Real<T>[] corrBaseInputs = ConstHelper.InitBaseInputs<T>(correlationCODTA2018, "CODATA 2018");
        
        public readonly static Real<T> G = ConstHelper.InitRelUnc<T>(6.67430e-11, 22.0e-6, corrBaseInputs[0]);
        public readonly static Real<T> alpha = ConstHelper.InitRelUnc<T>(7.2973525693e-3, 0.150e-9, corrBaseInputs[1]);
        public readonly static Real<T> mu0 = 1.722045152937404E-4 * alpha;
        public readonly static Real<T> ep0 = 1 / (8.987551787368176e+16 * mu0);
        public readonly static Real<T> Ryd = ConstHelper.InitRelUnc<T>(1.097373156816e+7, 1.9e-12, corrBaseInputs[2]);
        /// <summary>
        /// Dividing by alpha squared means alpha's relative uncertainty counts twice here.
        /// </summary>
        public readonly static Real<T> me = (Ryd / alpha.Pow(2)) * 2d * 6.62607015e-34/2.99792458e+8;
        public readonly static Real<T> are = ConstHelper.InitRelUnc<T>(5.48579909065e-4, 0.029e-9, corrBaseInputs[3]);
        public readonly static Real<T> arp = ConstHelper.InitRelUnc<T>(1.007276466621, 0.053e-9, corrBaseInputs[4]);
        public readonly static Real<T> mpsme = arp / are;
        public readonly static Real<T> mp = mpsme * me;
        public readonly static Real<T> u = me / are;
        public readonly static Real<T> Mu = 6.02214076e+23 * u;

    }
}
