using System;
using System.Collections.Generic;
using System.IO;
using Sellania.UncLib.Core;
using Sellania.UncLib.Core.Interface;
using Sellania.UncLib.Core.Unc;
using Sellania.UncLib.LinProp;
using Sellania.UncLib.LinProp.Misc;

namespace Sellania.Vna.Data
{
    public static partial class UncHelper
    {
        #region mass creators
        /// <summary>
        /// Creates an uncertain object: value + stdunc * x, where x is a new standard normal input
        /// registered under the input id (so its contribution equals stdunc). A number type
        /// without uncertainty gets the value only.
        /// </summary>
        /// <param name="description">Description of the influence, or null.</param>
        public static T CreateUncObject<T>(Double value, Double stdunc, InputId id, string description) where T : IRealNumber<T>, new()
        {
            T x = new T();
            x.InitFromDistribution(new StandardNormalDistribution(), id, description);
            return Convert.ToReal<T>(value).Add(x.Multiply(Convert.ToReal<T>(stdunc)));
        }
        #endregion

        #region flat vector binary format
        /// <summary>
        /// Writes a vector of numbers with their uncertainty structure: the count, the list of
        /// input ids the vector depends on, then per element the value and its (input index,
        /// contribution) pairs; a contribution is the sensitivity times the input's standard
        /// deviation. Numbers without uncertainty write no pairs.
        /// </summary>
        public static void FlatVectorToBinaryWriter<T>(T[] v, BinaryWriter writer, bool removeSmallUncInfluences) where T : IRealNumber<T>, new()
        {
            int n = v.Length;
            var inputs = new List<int>();
            var inputIndex = new Dictionary<int, int>();
            int[][] ids = new int[n][];
            double[][] jacobi = new double[n][];
            for (int i = 0; i < n; i++)
            {
                if (v[i] is UncNumber)
                {
                    DependsOn[] deps = ((UncNumber)(object)v[i]).Dependencies;
                    ids[i] = new int[deps.Length];
                    jacobi[i] = new double[deps.Length];
                    for (int k = 0; k < deps.Length; k++)
                    {
                        ids[i][k] = deps[k].InternalId;
                        jacobi[i][k] = deps[k].Jacobi_InputStdUnc;
                    }
                    if (removeSmallUncInfluences)
                        RemoveSmallInfluencesSub(ref ids[i], ref jacobi[i]);
                }
                else
                {
                    ids[i] = new int[0];
                    jacobi[i] = new double[0];
                }
                foreach (int id in ids[i])
                {
                    if (!inputIndex.ContainsKey(id))
                    {
                        inputIndex[id] = inputs.Count;
                        inputs.Add(id);
                    }
                }
            }

            writer.Write(n);
            writer.Write(inputs.Count);
            foreach (int id in inputs)
            {
                byte[] b = HighPerformance.GetInputId(id).ToByteArray();
                writer.Write(b.Length);
                writer.Write(b);
            }
            for (int i = 0; i < n; i++)
            {
                writer.Write(v[i].Value);
                int m = 0;
                for (int k = 0; k < ids[i].Length; k++)
                    if (jacobi[i][k] != 0) m++;
                writer.Write(m);
                for (int k = 0; k < ids[i].Length; k++)
                {
                    if (jacobi[i][k] != 0)
                    {
                        writer.Write(inputIndex[ids[i][k]]);
                        writer.Write(jacobi[i][k]);
                    }
                }
            }
        }

        /// <summary>
        /// Reads a vector written by FlatVectorToBinaryWriter. The inputs are registered again by
        /// their ids, so influences shared between elements (or files) stay correlated. A number
        /// type without uncertainty gets the values only.
        /// </summary>
        public static T[] FlatVectorFromBinaryReader<T>(BinaryReader reader) where T : IRealNumber<T>, new()
        {
            int n = reader.ReadInt32();
            int ninputs = reader.ReadInt32();
            if (n < 0 || ninputs < 0)
                throw new Exception("Invalid flat vector size");
            bool unc = typeof(T) == typeof(UncNumber);
            InputId[] inputIds = new InputId[ninputs];
            int[] internalIds = new int[ninputs];
            for (int k = 0; k < ninputs; k++)
            {
                inputIds[k] = new InputId(reader.ReadBytes(reader.ReadInt32()));
                if (unc)
                    internalIds[k] = HighPerformance.GetInternalId(inputIds[k]);
            }
            T[] v = new T[n];
            for (int i = 0; i < n; i++)
            {
                double value = reader.ReadDouble();
                int m = reader.ReadInt32();
                int[] ids = new int[m];
                double[] jacobi = new double[m];
                for (int k = 0; k < m; k++)
                {
                    ids[k] = internalIds[reader.ReadInt32()];
                    jacobi[k] = reader.ReadDouble();
                }
                v[i] = unc ? (T)(object)HighPerformance.CreateUncNumber(value, ids, jacobi) : Convert.ToReal<T>(value);
            }
            return v;
        }
        #endregion
    }
}
