using System;
using System.Xml.Serialization;
using Sellania.UncLib.Core.Unc;

namespace Sellania.UncLib.LinProp.Misc
{
    /// <summary>
    /// Link of a linearly propagated number to one registered input with its component
    /// (Jacobi_InputStdUnc = sensitivity times the input's standard deviation). The "2" registry
    /// members are the names this library calls the registry of DependsOn&lt;TInput&gt; by.
    /// </summary>
    [XmlType("DependsOnLinProp")]
    [Serializable]
    public class DependsOn : Core.Unc.DependsOn<InputDistribution>
    {
        /// <summary>
        /// The InternalId; setting it links this to the registered input with that handle (set it
        /// before Jacobi, which depends on the input's standard deviation).
        /// </summary>
        [XmlIgnore]
        public int InternalId2
        {
            get { return InternalId; }
            set { Input = LookUpInput2(value); }
        }

        /// <summary>
        /// The sensitivity times the input's standard deviation: the component of the number.
        /// </summary>
        public double Jacobi_InputStdUnc { get; set; }

        /// <summary>
        /// The sensitivity to the input, dy/dx.
        /// </summary>
        [XmlIgnore]
        public double Jacobi
        {
            get { return Jacobi_InputStdUnc / InputStd; }
            set { Jacobi_InputStdUnc = value * InputStd; }
        }

        /// <summary>
        /// The inverse degrees of freedom of the input, kept per InternalId (set it after Input).
        /// </summary>
        public double IDof
        {
            get { return Dependencies.GetIDof(InternalId); }
            set { Dependencies.SetIDof(InternalId, value); }
        }

        /// <summary>
        /// Standard deviation of the input's distribution; 1 when none is given.
        /// </summary>
        private double InputStd
        {
            get { return Input != null && Input.Distribution != null ? Input.Distribution.Std : 1; }
        }

        #region Registry
        /// <summary>
        /// The sorted union of the InternalIds in all rows.
        /// </summary>
        public static int[] BuildCommonInputIds(DependsOn[][] ids)
        {
            var common = new DependsOn[0];
            foreach (var row in ids)
            {
                common = GetCommonInputs(common, row);
            }
            var res = new int[common.Length];
            for (int i = 0; i < res.Length; i++) res[i] = common[i].InternalId;
            return res;
        }

        /// <summary>
        /// Registers the input (or finds it by its Id) and returns its InternalId.
        /// </summary>
        public static int GetInternalId2(InputDistribution input)
        {
            return GetInternalId(input);
        }

        public static int[] GetInternalIds2(InputDistribution[] inputs)
        {
            var res = new int[inputs.Length];
            for (int i = 0; i < inputs.Length; i++) res[i] = GetInternalId(inputs[i]);
            return res;
        }

        public static InputDistribution LookUpInput2(int internalId)
        {
            return LookUpInput(internalId);
        }

        public static bool InputUpdated2
        {
            get { return InputUpdated; }
            set { InputUpdated = value; }
        }
        #endregion
    }
}
