/*
 * Builds and caches shell file icons in one shared ImageList, together with marked copies of each.
 * A lookup asks the shell for a path's small icon and uses the shell's icon index as the cache
 * key. On a miss it renders the icon and, for every entry in Colors, adds three copies: one with a
 * colored square, one with the square and a green check, and one with the square and a red cross.
 * All of these are appended as one block, and the block's first index is returned.
 * ShowFileProperties opens the shell Properties dialog.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.InteropServices;
using System.IO;
using System.Collections.Generic;

namespace Sellania.GuiControls
{
    public static class Shell32
    {
        /// <summary>
        /// This list is only ever appended to, so an index once returned stays valid. Its size, 16
        /// by 16 scaled through HighDPI, decides whether small or large shell icons are drawn.
        /// </summary>
        internal static ImageList ShellIcons = NewImageList(HighDPI.ScaleValueX(16), HighDPI.ScaleValueY(16));
        /// <summary>
        /// Unscaled, the colored square is 6 by 6 at (10, 10), the lower right of a 16 by 16 icon.
        /// </summary>
        private static int highDPIRectangleX = HighDPI.ScaleValueX(10);
        private static int highDPIRectangleY = HighDPI.ScaleValueY(10);
        private static int highDPIRectangleW = HighDPI.ScaleValueX(6);
        private static int highDPIRectangleH = HighDPI.ScaleValueY(6);

        // good
        private static int goodSize = 7;
        private static int goodOffsetX = 0;
        /// <summary>
        /// 15 - 7 = 8 sets the mark against the bottom edge. Unscaled, the check runs from (0, 11)
        /// down to (3, 15) and up to (7, 8), with 7 / 2 giving 3 in integer division.
        /// </summary>
        private static int goodOffsetY = (15 - goodSize);
        private static int highDPIGoodX1 = HighDPI.ScaleValueX(goodOffsetX);
        private static int highDPIGoodY1 = HighDPI.ScaleValueY(goodOffsetY + goodSize / 2);
        private static int highDPIGoodX2 = HighDPI.ScaleValueX(goodOffsetX + goodSize / 2);
        private static int highDPIGoodY2 = HighDPI.ScaleValueY(goodOffsetY + goodSize);
        private static int highDPIGoodX3 = HighDPI.ScaleValueX(goodOffsetX + goodSize);
        private static int highDPIGoodY3 = HighDPI.ScaleValueY(goodOffsetY);

        // bad
        private static int badSize = 7;
        private static int badOffsetX = 0;
        private static int badOffsetY = (15 - badSize);
        /// <summary>
        /// Unscaled, the cross is the two diagonals of the square from (0, 8) to (7, 15).
        /// </summary>
        private static int highDPIBadX1 = HighDPI.ScaleValueX(badOffsetX);
        private static int highDPIBadY1 = HighDPI.ScaleValueY(badOffsetY);
        private static int highDPIBadX2 = HighDPI.ScaleValueX(badOffsetX + badSize);
        private static int highDPIBadY2 = HighDPI.ScaleValueY(badOffsetY + badSize);
        private static int highDPIBadX3 = HighDPI.ScaleValueX(badOffsetX);
        private static int highDPIBadY3 = HighDPI.ScaleValueY(badOffsetY + badSize);
        private static int highDPIBadX4 = HighDPI.ScaleValueX(badOffsetX + badSize);
        private static int highDPIBadY4 = HighDPI.ScaleValueY(badOffsetY);

        /// <summary>
        /// Maps the shell's icon index to the first index of its block in ShellIcons, so files that
        /// share a shell icon share one block.
        /// </summary>
        internal static Dictionary<IntPtr, int> IndexHashtable = new Dictionary<IntPtr, int>();

        /// <summary>
        /// The order fixes each color's place in a block, and the length fixes the block size, 3 *
        /// Length + 1, which is 31 for these 10 colors.
        /// </summary>
        internal static Color[] Colors = new Color[]
        {
            Color.Black,
            Color.Brown,
            Color.Red,
            Color.Orange,
            Color.Yellow,
            Color.Green,
            Color.Blue,
            Color.Violet,
            Color.Gray,
            Color.LightGray,
        };

        internal static int GetIconIndex(string path)
        {
            bool folder = Directory.Exists(path);
            return GetIconIndex2(path, folder);
        }

        internal static int GetIconIndex(DirectoryInfo di)
        {
            return GetIconIndex2(di.FullName, true);
        }

        internal static int GetIconIndex(FileInfo fi)
        {
            return GetIconIndex2(fi.FullName, false);
        }

        /// <summary>
        /// Returns the block's first index, or -1 if building it threw. For color number c, offset
        /// 3c + 1 holds the squared icon, 3c + 2 adds the check and 3c + 3 adds the cross; Red,
        /// with c = 2, sits at offsets 7, 8 and 9.
        /// </summary>
        private static int GetIconIndex2(string path, bool folder)
        {
            int iconIndex = -1;
            SHFILEINFO shfi = Shell32.GetSHFileInfo(path, true, folder);
            if (IndexHashtable.ContainsKey(shfi.iIcon))
            {
                // already have this icon?
                iconIndex = IndexHashtable[shfi.iIcon];
            }
            else
            {
                // don't have icon yet
                try
                {
                    Image[] images = new Image[3 * Colors.Length + 1];
                    // Add the icon to the imagelist
                    SHFILEINFO shfi2 = Shell32.GetSHFileInfo(path, false, folder);
                    // Above 16 pixels the large icon is drawn instead, and it is resized when it
                    // differs from the list's size.
                    if (ShellIcons.ImageSize.Width > 16)
                    {
                        Image image = System.Drawing.Icon.FromHandle(shfi2.hIcon).ToBitmap();
                        if (image.Size != ShellIcons.ImageSize)
                        {
                            image = new Bitmap(image, ShellIcons.ImageSize);
                        }
                        images[0] = image;
                    }
                    else
                    {
                        images[0] = System.Drawing.Icon.FromHandle(shfi.hIcon).ToBitmap();
                    }

                    // The block starts at the current count because AddRange appends after all
                    // existing images.
                    iconIndex = ShellIcons.Images.Count;
                    IndexHashtable[shfi.iIcon] = iconIndex;

                    Win32.DestroyIcon(shfi2.hIcon);

                    iconIndex = ShellIcons.Images.Count;
                    for (int c = 0; c < Colors.Length; c++)
                    {
                        // Each variant draws on a clone, which leaves slot 0 plain. The check and
                        // cross copies clone the squared image, so they carry the square too.
                        Image colorImg = images[0].Clone() as Image;
                        using (Graphics g = Graphics.FromImage(colorImg))
                        {
                            g.FillRectangle(new SolidBrush(Colors[c]), new Rectangle(highDPIRectangleX, highDPIRectangleY, highDPIRectangleW, highDPIRectangleH));
                        }
                        images[(3 * c) + 1] = colorImg;

                        Image goodColorImg = colorImg.Clone() as Image;
                        using (Graphics g = Graphics.FromImage(goodColorImg))
                        {
                            Pen goodPen = new Pen(Color.Green, 2);
                            g.DrawLine(goodPen, highDPIGoodX1, highDPIGoodY1, highDPIGoodX2, highDPIGoodY2);
                            g.DrawLine(goodPen, highDPIGoodX2, highDPIGoodY2, highDPIGoodX3, highDPIGoodY3);
                        }
                        images[(3 * c) + 2] = goodColorImg;

                        Image badColorImg = colorImg.Clone() as Image;
                        using (Graphics g = Graphics.FromImage(badColorImg))
                        {
                            Pen badPen = new Pen(Color.Red, 2);
                            g.DrawLine(badPen, highDPIBadX1, highDPIBadY1, highDPIBadX2, highDPIBadY2);
                            g.DrawLine(badPen, highDPIBadX3, highDPIBadY3, highDPIBadX4, highDPIBadY4);
                        }
                        images[(3 * c) + 3] = badColorImg;
                    }
                    ShellIcons.Images.AddRange(images);
                }
                catch
                {
                    iconIndex = -1;
                }
            }
            // Runs on both the cached and the new path; only bitmap copies of the icon are kept.
            Win32.DestroyIcon(shfi.hIcon);
            return (iconIndex);
        }

        private static ImageList NewImageList(int width, int height)
        {
            return new ImageList
            {
                ColorDepth = ColorDepth.Depth32Bit,
                ImageSize = new Size(width, height)
            };
        }

        /// <summary>
        /// With SHGFI_USEFILEATTRIBUTES the shell picks the icon from the name and the attributes
        /// passed rather than from the file itself, so the path need not exist. The caller must
        /// destroy the returned hIcon.
        /// </summary>
        private static SHFILEINFO GetSHFileInfo(string path, bool small, bool folder)
        {
            SHFILEINFO shfi = new SHFILEINFO();

            uint small_or_large = small ? Win32.SHGFI_SMALLICON : Win32.SHGFI_LARGEICON;
            uint attribute = folder ? Win32.FILE_ATTRIBUTE_DIRECTORY | Win32.FILE_ATTRIBUTE_SYSTEM : Win32.FILE_ATTRIBUTE_NORMAL;

            Win32.SHGetFileInfo(
                path,
                attribute,
                ref shfi,
                (uint)Marshal.SizeOf(shfi),
                Win32.SHGFI_ICON |
                Win32.SHGFI_USEFILEATTRIBUTES |
                small_or_large);

            return shfi;
        }

        public static bool ShowFileProperties(string filepath)
        {
            var info = new SHELLEXECUTEINFO();
            info.cbSize = Marshal.SizeOf(info);
            info.lpVerb = "properties";
            info.lpFile = filepath;
            info.nShow = Win32.SW_SHOW;
            info.fMask = Win32.SEE_MASK_INVOKEIDLIST;
            return (Win32.ShellExecuteEx(ref info));
        }

        /// <summary>
        /// Returns the plain icon at the start of the path's block, or null when the lookup gave
        /// -1.
        /// </summary>
        public static Image GetIconImage(string path)
        {
            int index = GetIconIndex(path);
            if (0 <= index)
            {
                return (ShellIcons.Images[index]);
            }
            else
            {
                return (null);
            }
        }
    }
}
