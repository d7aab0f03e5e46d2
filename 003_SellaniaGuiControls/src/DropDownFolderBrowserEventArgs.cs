using System;

namespace Sellania.GuiControls
{
    /// <summary>
    /// The full path of the folder or file chosen in a DropDownFolderBrowser.
    /// </summary>
    public class DropDownFolderBrowserEventArgs : EventArgs
    {
        private string path;

        public DropDownFolderBrowserEventArgs(string path)
        {
            this.path = path;
        }

        public string Path
        {
            get { return path; }
        }
    }
}
