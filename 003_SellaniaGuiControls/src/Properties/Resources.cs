/*
 * Exposes the icons embedded in this assembly's resources as static properties, and each property
 * passes its own name to GetIcon as the resource key. GetIcon creates one ResourceManager on its
 * first call, keeps it in a static field for all later calls, and casts whatever GetObject returns
 * to Icon. Icons are not cached here, so every property read goes through GetObject again. The
 * properties need no setup and can be read in any order.
 */
using System.Drawing;
using System.Resources;

namespace Sellania.GuiControls.Properties
{
    /// <summary>
    /// The icons of this assembly, read from Properties/Resources.resx. Public and open for
    /// derivation, so that Icons2 and the other assemblies of the product can use it.
    /// </summary>
    public class Resources
    {
        /// <summary>
        /// Shared by all the icon properties; it stays null until the first GetIcon call and then
        /// keeps the manager for all later lookups.
        /// </summary>
        private static ResourceManager resourceManager;

        /// <summary>
        /// Every member is static, so an instance carries no state; the internal constructor lets
        /// only this assembly create one.
        /// </summary>
        internal Resources()
        {
        }

        /// <summary>
        /// Returns the icon stored under name. The name is matched against the resource keys as it
        /// is written, with no prefix or suffix added.
        /// </summary>
        private static Icon GetIcon(string name)
        {
            // The lazy creation means reading no icon costs nothing, and the first read builds the
            // manager that later reads reuse.
            if (resourceManager == null)
            {
                // The base name must match the embedded resource name in the assembly that holds
                // Resources. If it does not, GetObject throws MissingManifestResourceException on
                // the first lookup, and every icon fails the same way.
                resourceManager = new ResourceManager("Sellania.GuiControls.Properties.Resources", typeof(Resources).Assembly);
            }
            // An unknown name makes GetObject return null, so the caller gets a null icon instead
            // of an exception. A resource that exists but is not an Icon throws
            // InvalidCastException here.
            return (Icon)resourceManager.GetObject(name);
        }

        /// <summary>
        /// Each property's key string is the same as its own name; for example, New1 looks up
        /// "New1". Renaming a property or a resource without changing the other makes that property
        /// return null.
        /// </summary>
        public static Icon New1 { get { return GetIcon("New1"); } }
        public static Icon Open1 { get { return GetIcon("Open1"); } }
        public static Icon Save1 { get { return GetIcon("Save1"); } }
        public static Icon SaveAsText1 { get { return GetIcon("SaveAsText1"); } }
        public static Icon Cut1 { get { return GetIcon("Cut1"); } }
        public static Icon Copy1 { get { return GetIcon("Copy1"); } }
        public static Icon Paste1 { get { return GetIcon("Paste1"); } }
        public static Icon Delete1 { get { return GetIcon("Delete1"); } }
        public static Icon Run1 { get { return GetIcon("Run1"); } }
        public static Icon Stop1 { get { return GetIcon("Stop1"); } }
        public static Icon Filter1 { get { return GetIcon("Filter1"); } }
        public static Icon Zoom1 { get { return GetIcon("Zoom1"); } }
        public static Icon Font1 { get { return GetIcon("Font1"); } }
        public static Icon Calculator1 { get { return GetIcon("Calculator1"); } }
        public static Icon OpenFolder1 { get { return GetIcon("OpenFolder1"); } }
        public static Icon OpenFile1 { get { return GetIcon("OpenFile1"); } }
        public static Icon NewFolder1 { get { return GetIcon("NewFolder1"); } }
        public static Icon Shortcut1 { get { return GetIcon("Shortcut1"); } }
        public static Icon Settings1 { get { return GetIcon("Settings1"); } }
        public static Icon SettingsGroup1 { get { return GetIcon("SettingsGroup1"); } }
        public static Icon OneLevelUp1 { get { return GetIcon("OneLevelUp1"); } }
        public static Icon FieldProperties1 { get { return GetIcon("FieldProperties1"); } }
        public static Icon SplineChart1 { get { return GetIcon("SplineChart1"); } }
        public static Icon Table1 { get { return GetIcon("Table1"); } }
        public static Icon MeasureTree1 { get { return GetIcon("MeasureTree1"); } }
        public static Icon Database1 { get { return GetIcon("Database1"); } }
        public static Icon Log1 { get { return GetIcon("Log1"); } }
        public static Icon ConfigurationEditor1 { get { return GetIcon("ConfigurationEditor1"); } }
        public static Icon ConfigurationFile1 { get { return GetIcon("ConfigurationFile1"); } }
        public static Icon Python1 { get { return GetIcon("Python1"); } }
        public static Icon Function1 { get { return GetIcon("Function1"); } }
        public static Icon ShowDetails1 { get { return GetIcon("ShowDetails1"); } }
        public static Icon DependencyMatrix1 { get { return GetIcon("DependencyMatrix1"); } }
        public static Icon Information1 { get { return GetIcon("Information1"); } }
        public static Icon Console1 { get { return GetIcon("Console1"); } }
        public static Icon TwoColumns1 { get { return GetIcon("TwoColumns1"); } }
        public static Icon WindowScreenshot1 { get { return GetIcon("WindowScreenshot1"); } }
        public static Icon Collapse1 { get { return GetIcon("Collapse1"); } }
        public static Icon SQLFile1 { get { return GetIcon("SQLFile1"); } }
        public static Icon Compare1 { get { return GetIcon("Compare1"); } }
        public static Icon SortAscending1 { get { return GetIcon("SortAscending1"); } }
        public static Icon Refresh1 { get { return GetIcon("Refresh1"); } }
        public static Icon UpdatePanel1 { get { return GetIcon("UpdatePanel1"); } }
        public static Icon StackedAreaChart1 { get { return GetIcon("StackedAreaChart1"); } }
        public static Icon Legend1 { get { return GetIcon("Legend1"); } }
        public static Icon DataTable1 { get { return GetIcon("DataTable1"); } }
        public static Icon UIAboutBox1 { get { return GetIcon("UIAboutBox1"); } }
        public static Icon HelpApplication1 { get { return GetIcon("HelpApplication1"); } }
        public static Icon Question1 { get { return GetIcon("Question1"); } }
        public static Icon TextFile1 { get { return GetIcon("TextFile1"); } }
        public static Icon Web1 { get { return GetIcon("Web1"); } }
        public static Icon WebURL1 { get { return GetIcon("WebURL1"); } }
        /// <summary>
        /// Keys with underscores, such as "Matrix_1_2_1", are passed to GetIcon unchanged, like
        /// every other key.
        /// </summary>
        public static Icon Matrix_1_2_1 { get { return GetIcon("Matrix_1_2_1"); } }
        public static Icon Matrix_Sdc_1 { get { return GetIcon("Matrix_Sdc_1"); } }
        public static Icon Matrix_Zr_1 { get { return GetIcon("Matrix_Zr_1"); } }
        public static Icon MaterialDiffuse1 { get { return GetIcon("MaterialDiffuse1"); } }
    }
}
