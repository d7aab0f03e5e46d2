// Stand-in for the Windows Script Host COM interop (stubs/IWshRuntimeLibrary): reads and writes
// the target of a Shell Link (.lnk) file in the MS-SHLLINK format, as Windows keeps shortcuts.
using System;
using System.IO;
using System.Text;

namespace IWshRuntimeLibrary
{
    /// <summary>
    /// A shortcut file. Reading takes the local base path and common path suffix of the link's
    /// LinkInfo (the Unicode ones when present); writing stores the target there, in both forms.
    /// </summary>
    internal class WshShortcut : IWshShortcut
    {
        private const int HeaderSize = 0x4C;
        private const int HasLinkTargetIdList = 0x01;
        private const int HasLinkInfo = 0x02;
        private const int LinkInfoHeaderSize = 0x24;
        private static readonly byte[] LinkClsid = new Guid("00021401-0000-0000-C000-000000000046").ToByteArray();

        private readonly string pathLink;

        public WshShortcut(string pathLink)
        {
            this.pathLink = pathLink;
            TargetPath = "";
            if (File.Exists(pathLink))
            {
                TargetPath = Read(File.ReadAllBytes(pathLink));
            }
        }

        public string TargetPath { get; set; }

        public void Save()
        {
            // Only the target is written, so saving a shortcut read from an existing file drops
            // its arguments, working directory, icon and description; the WSH object keeps these,
            // since it holds them as properties too.
            File.WriteAllBytes(pathLink, Write(TargetPath ?? ""));
        }

        private static string Read(byte[] b)
        {
            if (b.Length < HeaderSize || BitConverter.ToInt32(b, 0) != HeaderSize)
            {
                throw new InvalidDataException("Not a shell link file.");
            }
            int flags = BitConverter.ToInt32(b, 0x14);
            int p = HeaderSize;
            if ((flags & HasLinkTargetIdList) != 0)
            {
                p += 2 + BitConverter.ToUInt16(b, p);
            }
            // A link with no LinkInfo, or one not on a local volume, gives an empty target here;
            // the WSH object also finds the target through the link's item ID list.
            if ((flags & HasLinkInfo) == 0)
            {
                return "";
            }
            int headerSize = BitConverter.ToInt32(b, p + 4);
            int infoFlags = BitConverter.ToInt32(b, p + 8);
            if ((infoFlags & 1) == 0)
            {
                return "";
            }
            if (headerSize >= LinkInfoHeaderSize)
            {
                return ReadUnicode(b, p + BitConverter.ToInt32(b, p + 0x1C)) + ReadUnicode(b, p + BitConverter.ToInt32(b, p + 0x20));
            }
            return ReadAnsi(b, p + BitConverter.ToInt32(b, p + 0x10)) + ReadAnsi(b, p + BitConverter.ToInt32(b, p + 0x18));
        }

        private static string ReadAnsi(byte[] b, int p)
        {
            int end = p;
            while (b[end] != 0)
            {
                end++;
            }
            return Encoding.Default.GetString(b, p, end - p);
        }

        private static string ReadUnicode(byte[] b, int p)
        {
            int end = p;
            while (b[end] != 0 || b[end + 1] != 0)
            {
                end += 2;
            }
            return Encoding.Unicode.GetString(b, p, end - p);
        }

        private static byte[] Write(string target)
        {
            byte[] ansi = Encoding.Default.GetBytes(target + "\0");
            byte[] unicode = Encoding.Unicode.GetBytes(target + "\0");
            byte[] volumeId = { 0x11, 0, 0, 0, 3, 0, 0, 0, 0, 0, 0, 0, 0x10, 0, 0, 0, 0 };
            int localBasePath = LinkInfoHeaderSize + volumeId.Length;
            int commonPathSuffix = localBasePath + ansi.Length;
            int localBasePathUnicode = commonPathSuffix + 1;
            int commonPathSuffixUnicode = localBasePathUnicode + unicode.Length;
            int linkInfoSize = commonPathSuffixUnicode + 2;

            using (MemoryStream m = new MemoryStream())
            using (BinaryWriter w = new BinaryWriter(m))
            {
                // ShellLinkHeader: a link with a LinkInfo, pointing to a file or folder, shown
                // normally.
                w.Write(HeaderSize);
                w.Write(LinkClsid);
                w.Write(HasLinkInfo);
                w.Write(Directory.Exists(target) ? 0x10 : 0x80);
                w.Write(new byte[24]);
                w.Write(File.Exists(target) ? (int)new FileInfo(target).Length : 0);
                w.Write(0);
                w.Write(1);
                w.Write(new byte[12]);
                // LinkInfo: a fixed volume without label and the local base path.
                w.Write(linkInfoSize);
                w.Write(LinkInfoHeaderSize);
                w.Write(1);
                w.Write(LinkInfoHeaderSize);
                w.Write(localBasePath);
                w.Write(0);
                w.Write(commonPathSuffix);
                w.Write(localBasePathUnicode);
                w.Write(commonPathSuffixUnicode);
                w.Write(volumeId);
                w.Write(ansi);
                w.Write((byte)0);
                w.Write(unicode);
                w.Write((short)0);
                // TerminalBlock
                w.Write(0);
                w.Flush();
                return m.ToArray();
            }
        }
    }
}
