using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.IO;

namespace Sellania.Vna.Data
{
    // It represents a port description, possibly differential, possibly common.   Examples:
    // 1           Single-ended port 1
    // 2d          Differential port "2d"
    // 3c          Common port "3c"
    //
    // An array of port numbers used as indexes cannot describe a virtual differential or
    // virtual common port, so an array of port descriptions is used instead.
    //
    // Where the ports are needed in the form of an integer array, the VnaPortDescription[]
    // must first be converted into an integer array.

    /// <summary>
    /// A Vna port, possibly differential or common.
    /// </summary>
    [Serializable]
    public struct VnaPortDescription : IXmlSerializable, IComparable<VnaPortDescription>, System.IEquatable<VnaPortDescription>
	{
        /// <summary>
        /// Port number.
        /// </summary>
        public int Port;

        /// <summary>
        /// Port mode. single-ended, differential or common.
        /// </summary>
        public VnaPortMode Mode;

        /// <summary>
        /// True if the mode is single-ended.
        /// </summary>
        public bool IsSingleEnded { get { return this.Mode == VnaPortMode.s; } }

        /// <summary>
        /// Returns true if all of the ports are single-ended.
        /// </summary>
        /// <param name="ports">List of ports.</param>
        /// <returns></returns>
        public static bool AreAllPortsSingleEnded(VnaPortDescription[] ports) 
        {
            bool isSingleEnded = true;
            int n = ports != null ? ports.Length : 0;
            for (int i=0; i<n; i++)
            {
                // An empty or null array counts as all single-ended.
                isSingleEnded = isSingleEnded && ports[i].IsSingleEnded;
            }
            return isSingleEnded;
        }

        /// <summary>
        /// Implicit conversion from an integer port number to a single-ended port description.
        /// </summary>
        /// <param name="p"> Port number</param>
        /// <returns> Port description</returns>
        public static implicit operator VnaPortDescription(int p)
        {
            // Lets plain port numbers be used wherever a description is expected, always as
            // single-ended.
            return new VnaPortDescription(p);
        }

        /// <summary>
        /// Construct a single-ended port description.
        /// </summary>
        /// <param name="port">The port number.</param>
        public VnaPortDescription(int port)
        {
            Port = port;
            Mode = VnaPortMode.s;
        }

        /// <summary>
        /// Construct a port description.
        /// </summary>
        /// <param name="port">Port number.</param>
        /// <param name="mode">sincgle-ended, differential, or common.</param>
        public VnaPortDescription(int port, VnaPortMode mode)
        {
            Port = port;
            Mode = mode;
        }

        /// <summary>
        /// Try to convert a string representation of a port.  Examples: 1, 1s, 1d, 1c.
        /// </summary>
        /// <param name="s">string form of port.</param>
        public VnaPortDescription(string s)
        {
            // s must not be null. Only one trailing mode letter is removed, and the letter is
            // matched case-insensitively, so "3D" parses as 3d.
            var lower = s.ToLower();
            var t = lower;
            if (lower.EndsWith("d"))
            {
                Mode = VnaPortMode.d;
                t = lower.Substring(0, lower.Length - 1);
            }
            else if (lower.EndsWith("c"))
            {
                Mode = VnaPortMode.c;
                t = lower.Substring(0, lower.Length - 1);
            }
            else if (lower.EndsWith("s"))
            {
                Mode = VnaPortMode.s;
                t = lower.Substring(0, lower.Length - 1);
            }
            else
            {
                // With no suffix the whole lowercased text is parsed as the number, e.g. "4" gives
                // single-ended port 4.
                Mode = VnaPortMode.s;
                t = lower;
            }

            var p = 0;
            // A failed parse leaves p at 0, so an unreadable number becomes port 0 with whatever
            // mode suffix was found, e.g. "xd" gives 0d. No exception is thrown.
            int.TryParse(t, out p);
            Port = p;
        }

        #region Object and primitive methods

        /// <summary>
        /// Convert to string. Single ended port modes are suppressed.
        ///    1: single-ended port
        ///    1d: differential port
        ///    1c: common port
        /// </summary>
        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Convert to string.
        /// </summary>
        /// <param name="showSingleEndedPortMode">Show single-ended port models.</param>
        public string ToString(bool showSingleEndedPortMode)
        {
            string s = Port.ToString();
            if (Mode == VnaPortMode.d)
            {
                s += "d";
            }
            else if (Mode == VnaPortMode.c)
            {
                s += "c";
            }
            else if (Mode == VnaPortMode.s & showSingleEndedPortMode)
            {
                s += "s";
            }
            return s;
        }

        /// <summary>
        /// Format conversion.
        /// </summary>
        /// <param name="format">Format string.</param>
        public string ToString(string format)
        {
            // The format applies only to the number, e.g. "00" turns 3d into "03d". Single-ended
            // ports never get an "s" here.
            string s = Port.ToString(format);
            if (Mode == VnaPortMode.d)
            {
                s += "d";
            }
            else if (Mode == VnaPortMode.c)
            {
                s += "c";
            }
            return s;
        }
        #endregion
        #region Write to old data types

        /// <summary>
        /// Converts to a byte
        /// </summary>
        public byte ToByte()
        {
            if (Mode == VnaPortMode.d)
                throw new Exception("Differential mode not supported");
            if (Mode == VnaPortMode.c)
                throw new Exception("Common mode not supported");
            // Only single-ended ports reach this cast. It keeps the low 8 bits, so port 256
            // becomes 0 and port 300 becomes 44.
            return (byte)Port;
        }

        /// <summary>
        /// Converts an array of ints to single-ended port descriptions
        /// </summary>
        public static VnaPortDescription[] Convert(int[] ports)
        {
            // A null input gives an empty array rather than null.
            var n = ports != null ? ports.Length : 0;
            var pp = new VnaPortDescription[n];
            for (int i=0; i<n; i++)
            {
                pp[i] = (VnaPortDescription)(ports[i]);
            }
            return pp;
        }        

        /// <summary>
        /// Convert an array of port descriptions to ints.
        /// </summary>
        /// <returns>Array of ints.</returns>
        public static int[] Convert(VnaPortDescription[] ports)
        {
            // Only the port numbers are kept, so 2d and 2c both become 2. Callers that need the
            // mode must keep the descriptions.
            int n = ports != null ? ports.Length : 0;
            var pp = new int[n];
            for (int i = 0; i < n; i++)
            {
                pp[i] = ports[i].Port;
            }
            return pp;
        }

        /// <summary>
        /// Converts a comma and semicolon delimited list of ports. Examples: "1,2,3" or "1;2;3" or  "1.2d, 2, 3s"
        /// </summary>
        public static VnaPortDescription[] Convert(string ports)
        {
            // Spaces, tabs and line breaks also separate entries, and empty entries are dropped,
            // so "1, 2d;;3" gives three ports. ports must not be null.
            return Convert(ports.Split(new char[] { ',', ';', ' ', '\t', '\n', '\r' }, 
                StringSplitOptions.RemoveEmptyEntries));
        }

        /// <summary>
        /// Converts an array of port strings. 
        /// </summary>
        /// <param name="ports">Array of strings. Valid examples: "1,2,3" or "1;2;3" or  "1.2d, 2, 3s"</param>
        /// <returns>Array of port decriptions</returns>
        public static VnaPortDescription[] Convert(string[] ports)
        {
            // Unlike the int[] overload, a null array is not treated as empty here, so ports must
            // not be null.
            var n = ports.Length;
            var pp = new VnaPortDescription[n];
            for (int i=0; i<n; i++)
            {
                pp[i] = new VnaPortDescription(ports[i]);
            }
            return pp;
        }
        #endregion
        #region operators

        /// <summary>
        /// Adds the port number of a port description to a character.
        /// </summary>
        /// <param name="p1">Character.</param>
        /// <param name="p2">Port description.</param>
        /// <returns>Character</returns>
        public static char operator +(char p1, VnaPortDescription p2)
        {
            // Shifts the character by the port number and ignores the mode, e.g. 'A' + port 2
            // gives 'C'.
            return (char)(p1 + p2.Port);
        }

        /// <summary>
        /// Adds an offset to a port description, returning the same port mode. E.g., 3d + 1 = {equals} 4d.
        /// </summary>
        /// <param name="p1">Port description.</param>
        /// <param name="p2">Offset.</param>
        /// <returns>Port description</returns>
        public static VnaPortDescription operator +(VnaPortDescription p1, int p2)
        {
            // Keeps the mode, so 3d + 1 gives 4d. There is no check that the result is still a
            // positive port number.
            return new VnaPortDescription(p1.Port + p2, p1.Mode);
        }

        /// <summary>
        /// Subtracts two port descriptions returning an port offset.
        /// </summary>
        /// <param name="p1">First port.</param>
        /// <param name="p2">Second port.</param>
        /// <returns>Port offset</returns>
        public static int operator -(VnaPortDescription p1, VnaPortDescription p2)
        {
            // An offset is only meaningful between ports of the same mode, e.g. 5d - 3d gives 2,
            // while 5d - 3c throws.
            if (p1.Mode != p2.Mode) throw new Exception("Port modes must agree.");
            return p1.Port - p2.Port;
        }

        #endregion
        #region Io

        /// <summary>
        /// Write port binary data.
        /// </summary>
        /// <param name="writer">Binary writer.</param>
        /// <param name="version">Version number.</param>
        public void BinaryWriteDataTo(BinaryWriter writer, int version)
        {
            // For version 3 and later the mode follows the port number as an Int32. The reader
            // must be given the same version as the writer, or the stream falls out of step by 4
            // bytes.
            if (version < 3)
            {
                writer.Write(this.Port);
            }
            else
            {
                writer.Write(this.Port);
                writer.Write((int)Mode);
            }
        }

        /// <summary>
        /// Read port binary data.
        /// </summary>
        /// <param name="reader">Binary reader.</param>
        /// <param name="version">Version number</param>
        public void BinarySetDataFrom(BinaryReader reader, int version)
        {
            if (version < 3)
            {
                Port = reader.ReadInt32();
                // Files older than version 3 hold no mode, so every port read from them is
                // single-ended.
                Mode = VnaPortMode.s;
            }
            else
            {
                Port = reader.ReadInt32();
                // The stored integer is cast back to the enum without checking it, so the enum's
                // underlying values must stay fixed for files already written.
                Mode = (VnaPortMode)reader.ReadInt32();
            }

        }

        /// <summary>
        /// Represents a schema.
        /// </summary>
        public XmlSchema GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Read xml.
        /// </summary>
        /// <param name="reader">Xml reader.</param>
        public void ReadXml(XmlReader reader)
        {
            // Expects the port text between a start and an end element, in the same form that
            // WriteXml produces, e.g. "2d".
            reader.ReadStartElement();
            var t = reader.ReadContentAsString();
            reader.ReadEndElement();
            var r = new VnaPortDescription(t);
            this.Port = r.Port;
            this.Mode = r.Mode;
        }

        /// <summary>
        /// Write xml.
        /// </summary>
        /// <param name="writer">Xml writer.</param>
        public void WriteXml(XmlWriter writer)
        {
            // Writes only text content. The enclosing element comes from the serializer, which
            // matches what ReadXml consumes.
            writer.WriteString(ToString());
        }
        #endregion
        #region Operator overloads adapted from the primitive template
        /// <summary>
        /// Compares. Provided for the .net cast <see cref="System.IComparable&lt;VnaPortDescription&gt;"/> to.
        /// </summary>
        public int CompareTo(VnaPortDescription other)
        {
            // Orders by port number first, then by mode using the enum's underlying values, so 2
            // and 2d sort next to each other before 3.
            return Port != other.Port ? Port.CompareTo(other.Port) : Mode.CompareTo(other.Mode);
        }

        /// <summary>
        /// Operator >=
        /// </summary>
        public static bool operator >=(VnaPortDescription p1, VnaPortDescription p2)
        {
            return p1.CompareTo(p2) >= 0;
        }

        /// <summary>
        /// Operator &lt;=
        /// </summary>
        public static bool operator <=(VnaPortDescription p1, VnaPortDescription p2)
        {
            return p1.CompareTo(p2) <= 0;
        }

        /// <summary>
        /// Operator &gt;
        /// </summary>
        public static bool operator >(VnaPortDescription p1, VnaPortDescription p2)
        {
            return p1.CompareTo(p2) > 0;
        }

        /// <summary>
        /// Operator &lt;
        /// </summary>
        public static bool operator <(VnaPortDescription p1, VnaPortDescription p2)
        {
            return p1.CompareTo(p2) < 0;
        }

        /// <summary>
        /// Provided for .net's <see cref="System.IEquatable&lt;VnaPortDescription&gt;"/> cast.
        /// </summary>
        /// <param name="other">The other</param>
        /// <returns>true if they are the same</returns>
        public bool Equals(VnaPortDescription other)
        {
            return Port == other.Port && Mode == other.Mode;
        }
        
        /// <summary>
        /// Operator ==
        /// </summary>
        public override bool Equals(object obj)
        {
            // The cast unboxes a copy, and == goes through Equals(VnaPortDescription), so this
            // compares Port and Mode only.
            return (obj is VnaPortDescription) && (this == (VnaPortDescription)obj);
        }

        /// <summary>
        /// Hash code method.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashes the formatted text, which omits the "s" suffix for single-ended ports, so
            // equal values (same Port and Mode) always give equal strings and equal hashes.
            return ToString().GetHashCode();
        }

        /// <summary>
        /// Operator ==
        /// </summary>
        public static bool operator ==(VnaPortDescription p1, VnaPortDescription p2)
        {
            return p1.Equals(p2);
        }

        /// <summary>
        /// Operator !=
        /// </summary>
        public static bool operator !=(VnaPortDescription p1, VnaPortDescription p2)
        {
            return !p1.Equals(p2);
        }
        #endregion
    }
}
