/*
 * Stores an object graph and reads it back, either as BinaryFormatter bytes or as XmlSerializer
 * text, with a file, a byte array or a string as the medium. Each method builds a fresh formatter
 * or serializer, so no state is shared between calls. Every write has a matching read for the same
 * medium, and the read must use the same format and type as the write that made the data.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Serialization;

namespace Sellania.UncLib.Core
{
    /// <summary>
    /// Binary (BinaryFormatter) and XML (XmlSerializer) storage to a file, a byte array and a
    /// string, shared by the numbers and arrays of the core.
    /// </summary>
    internal static class SerializationHelper
    {
        #region Binary
        public static void BinarySerialize(object o, string filepath)
        {
            // File.Create overwrites an existing file of that name, and the using block closes it
            // even when serialization throws.
            using (FileStream stream = File.Create(filepath))
            {
                new BinaryFormatter().Serialize(stream, o);
            }
        }

        public static T BinaryDeserialize<T>(string filepath)
        {
            using (FileStream stream = File.OpenRead(filepath))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }

        public static byte[] BinarySerializeToByteArray(object o)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new BinaryFormatter().Serialize(stream, o);
                // ToArray copies every byte written, whatever the stream's current position.
                return stream.ToArray();
            }
        }

        public static T BinaryDeserializeFromByteArray<T>(byte[] data)
        {
            using (MemoryStream stream = new MemoryStream(data))
            {
                return (T)new BinaryFormatter().Deserialize(stream);
            }
        }
        #endregion

        #region Xml
        public static void XmlSerialize<T>(T o, string filepath)
        {
            using (StreamWriter writer = new StreamWriter(filepath))
            {
                // The serializer is built for T, not for o.GetType(), so a derived type is written
                // only if T declares it through XmlInclude, as Distribution does.
                new XmlSerializer(typeof(T)).Serialize(writer, o);
            }
        }

        public static T XmlDeserialize<T>(string filepath)
        {
            using (StreamReader reader = new StreamReader(filepath))
            {
                // The file must hold XML written for the same T; otherwise Deserialize throws an
                // InvalidOperationException.
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        public static string XmlSerializeToString<T>(T o)
        {
            using (StringWriter writer = new StringWriter())
            {
                new XmlSerializer(typeof(T)).Serialize(writer, o);
                return writer.ToString();
            }
        }

        public static T XmlDeserializeFromString<T>(string xml)
        {
            using (StringReader reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }
        #endregion
    }
}
