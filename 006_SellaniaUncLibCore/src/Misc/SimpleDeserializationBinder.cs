using System;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;

namespace Sellania.UncLib.Core.Misc
{
    /// <summary>
    /// Version-tolerant type binding for BinaryFormatter: the assembly versions, cultures and key
    /// tokens written into a stream are dropped, so files written by other builds still load.
    /// </summary>
    public class SimpleDeserializationBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Generic type names carry the full names of their arguments' assemblies as well.
            string name = Regex.Replace(typeName, @",\s*(Version|Culture|PublicKeyToken)=[^,\]]*", "");
            return Type.GetType(name + ", " + new AssemblyName(assemblyName).Name);
        }
    }
}
