/*
 * Supplies toolbar and menu images sized for the current display scaling. Two static fields hold a
 * 16 by 16 logical size, converted through HighDPI once when the class is first used, and every
 * image property and NewImageList share that size. Each property reads an icon from the project
 * resources, asks for the variant closest to that size, and converts it to a bitmap on every call.
 * An ImageList made by NewImageList has the same pixel size as these images, so they can be added
 * to it without being stretched.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sellania.GuiControls.Properties;

namespace Sellania.GuiControls
{
    /// <summary>
    /// Static holder with no state beyond the two size fields; each getter hands the caller a new
    /// Image, and the caller decides how long to keep it.
    /// </summary>
    public static class HighDPIIcons
    {
        /// <summary>
        /// Width in device pixels for a 16-unit icon, scaled on the horizontal axis; it is set by
        /// the static initializer and never recomputed, so a later change in scaling is not picked
        /// up here.
        /// </summary>
        private static int w = HighDPI.ScaleValueX(16);
        /// <summary>
        /// Height counterpart of w, scaled on the vertical axis, so it can differ from w when
        /// horizontal and vertical DPI differ.
        /// </summary>
        private static int h = HighDPI.ScaleValueY(16);
        /// <summary>
        /// Creates an empty ImageList whose ImageSize is w by h; for example, with w and h of 24
        /// the list holds 24 by 24 images, the same size the properties below produce.
        /// </summary>
        public static ImageList NewImageList()
        {
            return new ImageList() { ImageSize = new Size(w, h) };
        }
        /// <summary>
        /// Each getter builds a new Icon from the resource at w by h, which picks the closest size
        /// stored in the icon, then returns ToBitmap as a new Bitmap; repeated reads give separate
        /// objects, so keep the result when the same image is needed often.
        /// </summary>
        public static Image New { get { return new Icon(Resources.New1, w, h).ToBitmap(); } }
        public static Image Open { get { return new Icon(Resources.Open1, w, h).ToBitmap(); } }
        public static Image Save { get { return new Icon(Resources.Save1, w, h).ToBitmap(); } }
        public static Image SaveAsText { get { return new Icon(Resources.SaveAsText1, w, h).ToBitmap(); } }
        public static Image Cut { get { return new Icon(Resources.Cut1, w, h).ToBitmap(); } }
        public static Image Copy { get { return new Icon(Resources.Copy1, w, h).ToBitmap(); } }
        public static Image Paste { get { return new Icon(Resources.Paste1, w, h).ToBitmap(); } }
        public static Image Delete { get { return new Icon(Resources.Delete1, w, h).ToBitmap(); } }
        public static Image Run { get { return new Icon(Resources.Run1, w, h).ToBitmap(); } }
        public static Image Stop { get { return new Icon(Resources.Stop1, w, h).ToBitmap(); } }
        public static Image Filter { get { return new Icon(Resources.Filter1, w, h).ToBitmap(); } }
        public static Image Zoom { get { return new Icon(Resources.Zoom1, w, h).ToBitmap(); } }
        public static Image Font { get { return new Icon(Resources.Font1, w, h).ToBitmap(); } }
        public static Image Calculator { get { return new Icon(Resources.Calculator1, w, h).ToBitmap(); } }
        public static Image OpenFolder { get { return new Icon(Resources.OpenFolder1, w, h).ToBitmap(); } }
        public static Image OpenFile { get { return new Icon(Resources.OpenFile1, w, h).ToBitmap(); } }
        public static Image NewFolder { get { return new Icon(Resources.NewFolder1, w, h).ToBitmap(); } }
        public static Image Shortcut { get { return new Icon(Resources.Shortcut1, w, h).ToBitmap(); } }
        public static Image Settings { get { return new Icon(Resources.Settings1, w, h).ToBitmap(); } }
        public static Image SettingsGroup { get { return new Icon(Resources.SettingsGroup1, w, h).ToBitmap(); } }
        public static Image OneLevelUp { get { return new Icon(Resources.OneLevelUp1, w, h).ToBitmap(); } }
        public static Image FieldProperties { get { return new Icon(Resources.FieldProperties1, w, h).ToBitmap(); } }
        public static Image SplineChart { get { return new Icon(Resources.SplineChart1, w, h).ToBitmap(); } }
        public static Image Table { get { return new Icon(Resources.Table1, w, h).ToBitmap(); } }
        public static Image MeasureTree { get { return new Icon(Resources.MeasureTree1, w, h).ToBitmap(); } }
        public static Image Database { get { return new Icon(Resources.Database1, w, h).ToBitmap(); } }
        public static Image Log { get { return new Icon(Resources.Log1, w, h).ToBitmap(); } }
        public static Image ConfigurationEditor { get { return new Icon(Resources.ConfigurationEditor1, w, h).ToBitmap(); } }
        public static Image ConfigurationFile { get { return new Icon(Resources.ConfigurationFile1, w, h).ToBitmap(); } }
        public static Image Python { get { return new Icon(Resources.Python1, w, h).ToBitmap(); } }
        public static Image Function { get { return new Icon(Resources.Function1, w, h).ToBitmap(); } }
        public static Image ShowDetails { get { return new Icon(Resources.ShowDetails1, w, h).ToBitmap(); } }
        public static Image DependencyMatrix { get { return new Icon(Resources.DependencyMatrix1, w, h).ToBitmap(); } }
        public static Image Information { get { return new Icon(Resources.Information1, w, h).ToBitmap(); } }
        public static Image Console { get { return new Icon(Resources.Console1, w, h).ToBitmap(); } }
        public static Image TwoColumns { get { return new Icon(Resources.TwoColumns1, w, h).ToBitmap(); } }
        public static Image WindowScreenshot { get { return new Icon(Resources.WindowScreenshot1, w, h).ToBitmap(); } }
        public static Image Collapse { get { return new Icon(Resources.Collapse1, w, h).ToBitmap(); } }
        public static Image SQLFile { get { return new Icon(Resources.SQLFile1, w, h).ToBitmap(); } }
        public static Image Compare { get { return new Icon(Resources.Compare1, w, h).ToBitmap(); } }
        public static Image SortAscending { get { return new Icon(Resources.SortAscending1, w, h).ToBitmap(); } }
        public static Image Refresh { get { return new Icon(Resources.Refresh1, w, h).ToBitmap(); } }
        public static Image UpdatePanel { get { return new Icon(Resources.UpdatePanel1, w, h).ToBitmap(); } }
        public static Image StackedAreaChart { get { return new Icon(Resources.StackedAreaChart1, w, h).ToBitmap(); } }
        public static Image Legend { get { return new Icon(Resources.Legend1, w, h).ToBitmap(); } }
        public static Image DataTable { get { return new Icon(Resources.DataTable1, w, h).ToBitmap(); } }
        public static Image UIAboutBox { get { return new Icon(Resources.UIAboutBox1, w, h).ToBitmap(); } }
        public static Image HelpApplication { get { return new Icon(Resources.HelpApplication1, w, h).ToBitmap(); } }
        public static Image Question { get { return new Icon(Resources.Question1, w, h).ToBitmap(); } }
        public static Image TextFile { get { return new Icon(Resources.TextFile1, w, h).ToBitmap(); } }
        public static Image Web { get { return new Icon(Resources.Web1, w, h).ToBitmap(); } }
        public static Image WebURL { get { return new Icon(Resources.WebURL1, w, h).ToBitmap(); } }
        /// <summary>
        /// The matrix images follow the same pattern, but their resource names end in "_1" rather
        /// than "1", and the property name drops only the trailing "1".
        /// </summary>
        public static Image Matrix_1_2 { get { return new Icon(Resources.Matrix_1_2_1, w, h).ToBitmap(); } }
        public static Image Matrix_Sdc { get { return new Icon(Resources.Matrix_Sdc_1, w, h).ToBitmap(); } }
        public static Image Matrix_Zr { get { return new Icon(Resources.Matrix_Zr_1, w, h).ToBitmap(); } }
        /// <summary>
        /// Adding an image means adding the icon to Resources and a getter in this same form, so
        /// that it shares w and h.
        /// </summary>
        public static Image MaterialDiffuse { get { return new Icon(Resources.MaterialDiffuse1, w, h).ToBitmap(); } }
    }
}
