using System;
using System.Text;
using System.Xml.Serialization;

namespace Sellania.UncLib.Core.Unc
{
    /// <summary>
    /// Identifies an uncertainty input by a string of bytes. default(InputId) is the empty id,
    /// which stands for "no id given" (Length 0). The bytes also seed the random numbers an input
    /// draws (ToUInt32Array), and ++ counts up to the next id.
    /// </summary>
    [Serializable]
    public struct InputId : IEquatable<InputId>
    {
        private byte[] bytes;

        #region Constructors

        /// <summary>
        /// An id holding a copy of bytes.
        /// </summary>
        public InputId(byte[] bytes)
        {
            this.bytes = bytes != null ? (byte[])bytes.Clone() : null;
        }

        /// <summary>
        /// An id from 32-bit words, each stored high byte first.
        /// </summary>
        public InputId(uint[] words)
        {
            int n = words != null ? words.Length : 0;
            bytes = new byte[4 * n];
            for (int i = 0; i < n; i++)
                for (int k = 0; k < 4; k++)
                    bytes[4 * i + k] = (byte)(words[i] >> (24 - 8 * k));
        }

        /// <summary>
        /// An id of the 16 bytes of a Guid.
        /// </summary>
        public InputId(Guid id)
        {
            bytes = id.ToByteArray();
        }

        /// <summary>
        /// An id of the UTF-8 bytes of a text.
        /// </summary>
        public InputId(string text)
        {
            bytes = text != null ? Encoding.UTF8.GetBytes(text) : null;
        }

        /// <summary>
        /// A new unique id (the bytes of a new Guid).
        /// </summary>
        public static InputId NewInputId()
        {
            return new InputId(Guid.NewGuid());
        }

        #endregion

        #region Properties

        /// <summary>
        /// Number of bytes; 0 for the empty id.
        /// </summary>
        [XmlIgnore]
        public int Length
        {
            get { return bytes != null ? bytes.Length : 0; }
        }

        /// <summary>
        /// The bytes as hexadecimal digits; the form XmlSerializer stores.
        /// </summary>
        [XmlText]
        public string Hex
        {
            get { return Length > 0 ? BitConverter.ToString(bytes).Replace("-", "") : ""; }
            set
            {
                int n = value != null ? value.Length / 2 : 0;
                bytes = new byte[n];
                for (int i = 0; i < n; i++)
                    bytes[i] = Convert.ToByte(value.Substring(2 * i, 2), 16);
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// A copy of the bytes; empty for the empty id.
        /// </summary>
        public byte[] ToByteArray()
        {
            return bytes != null ? (byte[])bytes.Clone() : new byte[0];
        }

        /// <summary>
        /// The bytes as 32-bit words, high byte first, the last word padded with zero bytes: the
        /// seed of the random numbers an input draws.
        /// </summary>
        public uint[] ToUInt32Array()
        {
            var words = new uint[(Length + 3) / 4];
            for (int i = 0; i < Length; i++)
                words[i / 4] |= (uint)bytes[i] << (24 - 8 * (i % 4));
            return words;
        }

        /// <summary>
        /// The next id: the bytes read as one big-endian integer plus one, the carry running from
        /// the last byte towards the first (ff ff wraps to 00 00). The empty id stays empty.
        /// </summary>
        public static InputId operator ++(InputId a)
        {
            var res = new InputId(a.bytes);
            for (int i = res.Length - 1; i >= 0; i--)
                if (++res.bytes[i] != 0) break;
            return res;
        }

        public bool Equals(InputId other)
        {
            if (Length != other.Length) return false;
            for (int i = 0; i < Length; i++)
                if (bytes[i] != other.bytes[i]) return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            return obj is InputId && Equals((InputId)obj);
        }

        public override int GetHashCode()
        {
            int h = 17;
            for (int i = 0; i < Length; i++)
                h = h * 31 + bytes[i];
            return h;
        }

        public override string ToString()
        {
            return Hex;
        }

        #endregion
    }
}
