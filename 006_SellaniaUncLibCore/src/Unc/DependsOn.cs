using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary>
    /// Links a number to one input. Inputs are registered in a process-local registry (one per
    /// TInput) that issues each input Id one InternalId, counting up from 0 in the order of
    /// registration; the same Id always gives the same InternalId. Dependency arrays are kept
    /// sorted ascending by InternalId, each id once. The InternalId is not stored: it is resolved
    /// again from Input.Id when an object is set up from XML or a binary stream.
    /// The propagation libraries derive their own DependsOn (adding the coefficients they carry).
    /// </summary>
    [Serializable]
    public class DependsOn<TInput> where TInput : Input
    {
        #region Registry

        private static readonly object sync = new object();
        private static readonly List<TInput> inputs = new List<TInput>();
        private static readonly Dictionary<InputId, int> internalIds = new Dictionary<InputId, int>();

        /// <summary>
        /// Set to true whenever the registry gains an input; callers that cache anything derived
        /// from the registered inputs reset it.
        /// </summary>
        public static bool InputUpdated { get; set; }

        /// <summary>
        /// The InternalId of input: the one issued before for its Id, else a new one (the input
        /// is then registered). Only the Id takes part in the lookup.
        /// </summary>
        public static int GetInternalId(TInput input)
        {
            lock (sync)
            {
                int id;
                if (!internalIds.TryGetValue(input.Id, out id))
                {
                    id = inputs.Count;
                    inputs.Add(input);
                    internalIds.Add(input.Id, id);
                    InputUpdated = true;
                }
                return id;
            }
        }

        /// <summary>
        /// GetInternalId for each input.
        /// </summary>
        public static int[] GetInternalIds(TInput[] inputs)
        {
            var res = new int[inputs.Length];
            for (int i = 0; i < inputs.Length; i++)
                res[i] = GetInternalId(inputs[i]);
            return res;
        }

        /// <summary>
        /// The input registered under internalId.
        /// </summary>
        public static TInput LookUpInput(int internalId)
        {
            lock (sync)
            {
                return inputs[internalId];
            }
        }

        #endregion

        #region Properties

        private TInput input;
        [NonSerialized]
        private int internalId = -1;

        /// <summary>
        /// The input; setting it registers the input and sets InternalId.
        /// </summary>
        public TInput Input
        {
            get { return input; }
            set
            {
                input = value;
                internalId = value != null ? GetInternalId(value) : -1;
            }
        }

        /// <summary>
        /// The registry's handle of Input in this process; -1 while no input is set.
        /// </summary>
        [XmlIgnore]
        public int InternalId
        {
            get { return internalId; }
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            Input = input;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The sorted union of two dependency arrays sorted by InternalId: every input either
        /// array holds, once, ascending. Where both hold an input, the entry of a is kept.
        /// </summary>
        public static TDep[] GetCommonInputs<TDep>(TDep[] a, TDep[] b) where TDep : DependsOn<TInput>
        {
            var res = new List<TDep>(a.Length + b.Length);
            int i = 0, j = 0;
            while (i < a.Length || j < b.Length)
            {
                if (j == b.Length || (i < a.Length && a[i].InternalId < b[j].InternalId))
                    res.Add(a[i++]);
                else if (i == a.Length || b[j].InternalId < a[i].InternalId)
                    res.Add(b[j++]);
                else
                {
                    res.Add(a[i++]);
                    j++;
                }
            }
            return res.ToArray();
        }

        #endregion
    }
}
