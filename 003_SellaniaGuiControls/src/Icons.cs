/*
 * Provides toolbar images from bitmaps embedded in the Windows Forms assembly, looked up by name
 * under the System.Windows.Forms. prefix. Each property getter loads a new Bitmap on every access
 * and makes its fuchsia pixels transparent. Icons2 is an empty subclass of the project's resources
 * class.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace Sellania.GuiControls
{
  public class Icons2 : Sellania.GuiControls.Properties.Resources
  {
  }
}

namespace Sellania.GuiControls
{
  public class Icons
  {
    // the bitmaps are embedded in the assembly that contains System.Windows.Forms.Form
    static Assembly assembly = Assembly.GetAssembly(typeof(System.Windows.Forms.Form));
    static Image GetBitmap(string s)
    {
      Bitmap b = new Bitmap(assembly.GetManifestResourceStream("System.Windows.Forms." + s));
      b.MakeTransparent(Color.Fuchsia);
      return b;
    }
    public static Image New { get { return GetBitmap("new.bmp"); } }
    public static Image Open { get { return GetBitmap("open.bmp"); } }
    public static Image Save { get { return GetBitmap("save.bmp"); } }
    public static Image Cut { get { return GetBitmap("cut.bmp"); } }
    public static Image Copy { get { return GetBitmap("copy.bmp"); } }
    public static Image Paste { get { return GetBitmap("paste.bmp"); } }
    public static Image Delete { get { return GetBitmap("delete.bmp"); } }
  }
}
