// Stand-in for the Windows Script Host COM interop (stubs/IWshRuntimeLibrary): not WSH, only the
// target path of a shortcut and saving it.
namespace IWshRuntimeLibrary
{
    /// <summary>
    /// A shortcut (.lnk) file: the path it points to, and Save to write it.
    /// </summary>
    public interface IWshShortcut
    {
        string TargetPath { get; set; }

        void Save();
    }
}
