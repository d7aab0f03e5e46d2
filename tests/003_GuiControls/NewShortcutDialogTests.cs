/*
 * Creates a shortcut with the dialog in one temporary folder, pointing at another folder, and
 * accepts it without user input. It then opens the link folder in a FolderTreeView. Selecting the
 * link reports the target folder, and expanding it lists the target's files.
 */
using System.IO;
using System.Windows.Forms;
using Sellania.GuiControls;
using Xunit;

namespace Sellania.Tests.GuiControls
{
    [Collection("GuiControls")]
    public class NewShortcutDialogTests
    {
        [Fact]
        public void OkCreatesAShortcutThatTheFolderTreeFollows()
        {
            string work = TestTools.NewTempDir();
            string links = Path.Combine(work, "links");
            string target = Path.Combine(work, "Measurements");
            Directory.CreateDirectory(links);
            Directory.CreateDirectory(target);
            File.WriteAllText(Path.Combine(target, "run1.s2p"), "");

            Gui.Run(() =>
            {
                using (NewShortcutDialog dialog = new NewShortcutDialog { RootPath = links, TargetPath = target })
                {
                    // The proposed path is the target folder's name plus .lnk, placed inside
                    // RootPath.
                    Assert.Equal(Path.Combine(links, "Measurements.lnk"), dialog.NewShortcutPath);
                    // The Shown handler clicks the accept button, so ShowDialog returns without
                    // anyone at the screen.
                    dialog.Shown += delegate { dialog.AcceptButton.PerformClick(); };
                    Assert.Equal(DialogResult.OK, dialog.ShowDialog());
                    // The name is taken now.
                    Assert.Null(dialog.NewShortcutPath);
                    // A name that no file may have gives no path either.
                    dialog.ShortcutName = "Measurements/2";
                    Assert.Null(dialog.NewShortcutPath);
                }

                FolderTreeView tree = new FolderTreeView();
                using (Gui.Show(tree))
                {
                    tree.RootPath = links;
                    tree.Nodes[0].Expand();
                    TreeNode link = tree.Nodes[0].Nodes["Measurements.lnk"];
                    tree.SelectedNode = link;
                    // The selected link counts as a directory and reports its target's path, not
                    // the .lnk file's path.
                    Assert.Equal(new[] { target }, tree.SelectedDirs);
                    link.Expand();
                    Assert.Equal(new[] { "run1.s2p" }, Gui.Texts(link.Nodes));
                }
            });
        }
    }
}
