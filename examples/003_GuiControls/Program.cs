using System;
using System.IO;
using System.Windows.Forms;
using Sellania.GuiControls;

// Shows a folder in an AdvFolderTreeView and prints the selected folders and files, and every
// file double-clicked, until the window is closed.
// Usage: mono GuiControlsExample.exe [folder]   (the current folder by default)
class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        string folder = Path.GetFullPath(args.Length > 0 ? args[0] : ".");
        using (Form form = new Form { Text = folder, Width = 480, Height = 640 })
        {
            AdvFolderTreeView tree = new AdvFolderTreeView { Dock = DockStyle.Fill };
            form.Controls.Add(tree);
            tree.RootPath = folder;
            tree.ExpandRootPath = true;
            tree.ValueChanged += delegate
            {
                Console.WriteLine("Selected: " + string.Join(", ", tree.SelectedDirs) + " " + string.Join(", ", tree.SelectedFiles));
            };
            tree.FileMouseDoubleClick += (sender, e) => Console.WriteLine("Double-clicked: " + e.Path);
            Application.Run(form);
        }
    }
}
