// Stand-in for the Windows Script Host COM interop (stubs/IWshRuntimeLibrary): not WSH, only the
// shell object that creates and opens shortcut (.lnk) files.
namespace IWshRuntimeLibrary
{
    /// <summary>
    /// The WSH shell object; only shortcuts are offered.
    /// </summary>
    public interface WshShell
    {
        /// <summary>
        /// Returns an <see cref="IWshShortcut"/> for the .lnk file at <paramref name="pathLink"/>,
        /// holding its target when the file exists already. Nothing is written before Save.
        /// </summary>
        object CreateShortcut(string pathLink);
    }

    /// <summary>
    /// The creatable class behind <see cref="WshShell"/>.
    /// </summary>
    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            return new WshShortcut(pathLink);
        }
    }
}
