/*
 * Checks the folder tree control, and the toolbar-wrapped variant that embeds it, against a
 * temporary folder that the constructor fills. xUnit builds a new instance for each test, so each
 * test gets a freshly filled folder. Each test runs its whole body on the UI thread of Gui.Run,
 * inside a form from Gui.Show. It sets RootPath first and then expands the single top node.
 * Listing order, filtering and selection are all read from that node's children.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Sellania.GuiControls;
using Xunit;

namespace Sellania.Tests.GuiControls
{
    [Collection("GuiControls")]
    public class FolderTreeViewTests
    {
        private readonly string root = TestTools.NewTempDir();

        public FolderTreeViewTests()
        {
            // dir10 and dir2 are named so that natural order (2 before 10) differs from plain
            // character order, which would put dir10 first.
            Directory.CreateDirectory(Path.Combine(root, "dir10"));
            Directory.CreateDirectory(Path.Combine(root, "dir2"));
            File.WriteAllText(Path.Combine(root, "dir2", "inner.txt"), "");
            // file10.txt and File2.txt differ in case and in their number. The expected order
            // File2, file10 shows that case is ignored and digit runs are compared by value.
            File.WriteAllText(Path.Combine(root, "file10.txt"), "");
            File.WriteAllText(Path.Combine(root, "File2.txt"), "");
            File.WriteAllText(Path.Combine(root, "a.csv"), "");
            // The dot-prefixed file appears in none of the expected lists, not even under the
            // *.txt filter.
            File.WriteAllText(Path.Combine(root, ".hidden.txt"), "");
        }

        [Fact]
        public void ListsFoldersThenFilesInNaturalOrderHonoursTheFilterAndReportsTheSelection()
        {
            Gui.Run(() =>
            {
                FolderTreeView tree = new FolderTreeView();
                using (Gui.Show(tree))
                {
                    tree.RootPath = root;
                    // After RootPath is set, the tree's only top node is the root folder itself.
                    TreeNode rootNode = tree.Nodes[0];
                    rootNode.Expand();
                    Assert.Equal(new[] { "dir2", "dir10", "a.csv", "File2.txt", "file10.txt" }, Gui.Texts(rootNode.Nodes));

                    // Changing the filter re-lists the node that is already expanded. a.csv drops
                    // out, while the folders stay because the filter only applies to files.
                    tree.FileFilter = "*.txt";
                    Assert.Equal(new[] { "dir2", "dir10", "File2.txt", "file10.txt" }, Gui.Texts(rootNode.Nodes));

                    // Looking children up by name requires the nodes to be keyed by their file or
                    // folder names.
                    tree.SelectedNode = rootNode.Nodes["file10.txt"];
                    Assert.Equal(new[] { Path.Combine(root, "file10.txt") }, tree.SelectedFiles);
                    // Selections are split by kind: a file shows up in SelectedFiles and leaves
                    // SelectedDirs empty.
                    Assert.Empty(tree.SelectedDirs);
                    tree.SelectedNode = rootNode.Nodes["dir2"];
                    Assert.Equal(new[] { Path.Combine(root, "dir2") }, tree.SelectedPaths);

                    // A folder deleted since it was listed does not open.
                    Directory.Delete(Path.Combine(root, "dir10"));
                    // The node for the deleted folder is still listed. Expanding it must fail
                    // quietly rather than throw.
                    rootNode.Nodes["dir10"].Expand();
                    Assert.False(rootNode.Nodes["dir10"].IsExpanded);
                }
            });
        }

        [Fact]
        public void AdvFolderTreeViewFiltersFromItsToolbarAndReportsSelectionChanges()
        {
            Gui.Run(() =>
            {
                AdvFolderTreeView view = new AdvFolderTreeView();
                int changes = 0;
                view.ValueChanged += delegate { changes++; };
                using (Gui.Show(view))
                {
                    view.RootPath = root;
                    // Setting RootPath raises ValueChanged exactly once.
                    Assert.Equal(1, changes);
                    // The inner tree is found among the child controls so that the test can expand
                    // and select nodes directly.
                    FolderTreeView tree = view.Controls.OfType<FolderTreeView>().Single();
                    TreeNode rootNode = tree.Nodes[0];
                    rootNode.Expand();
                    // The filter box is found by its Name across all toolbars, so renaming the
                    // item breaks this lookup.
                    ToolStripItem filter = view.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Single(i => i.Name == "tFilter");

                    // Setting the toolbar item's text applies the filter to the tree at once, with
                    // no separate confirm step.
                    filter.Text = "*.txt";
                    Assert.Equal(new[] { "dir2", "dir10", "File2.txt", "file10.txt" }, Gui.Texts(rootNode.Nodes));
                    filter.Text = "*.*";
                    Assert.Equal(new[] { "dir2", "dir10", "a.csv", "File2.txt", "file10.txt" }, Gui.Texts(rootNode.Nodes));

                    tree.SelectedNode = rootNode.Nodes["a.csv"];
                    // A selection made in the inner tree is reported as the wrapper's second
                    // ValueChanged, after the one from RootPath.
                    Assert.Equal(2, changes);
                    Assert.Equal(new[] { Path.Combine(root, "a.csv") }, view.SelectedFiles);
                    Assert.Empty(view.SelectedDirs);
                }
            });
        }

        [Fact]
        public void DataFilterIsChosenFromTheDropDownRelativeToTheRootAndResetWithIt()
        {
            Gui.Run(() =>
            {
                AdvFolderTreeView view = new AdvFolderTreeView();
                int changes = 0;
                view.DataFilterChanged += delegate { changes++; };
                using (Gui.Show(view))
                {
                    view.RootPath = root;
                    // The counter is reset after setting RootPath so that only changes caused by
                    // the drop-down are counted.
                    changes = 0;
                    ToolStripSplitButton browse = view.Controls.OfType<ToolStrip>().SelectMany(s => s.Items.OfType<ToolStripSplitButton>()).Single(i => i.Name == "bDataFilterBrowse");

                    // Opening the drop-down lists the current root folder at that moment. Folders
                    // become submenus.
                    browse.ShowDropDown();
                    // Folders first, then the files without their extensions.
                    Assert.Equal(new[] { "dir2", "dir10", "a", "File2", "file10" }, browse.DropDownItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray());
                    ToolStripMenuItem dir2 = (ToolStripMenuItem)browse.DropDownItems[0];
                    dir2.ShowDropDown();
                    // The first entry of dir2's submenu is inner.txt. Clicking it stores its full
                    // path and turns the data filter on, raising one change.
                    dir2.DropDownItems[0].PerformClick();
                    browse.HideDropDown();

                    Assert.Equal(Path.Combine(root, "dir2", "inner.txt"), view.DataFilterFilePath);
                    Assert.True(view.DataFilterOn);
                    Assert.Equal(1, changes);

                    // Turning the filter off counts as a second change.
                    view.DataFilterOn = false;
                    Assert.Equal(2, changes);

                    // Moving the root clears the chosen file. With no file, DataFilterOn cannot be
                    // set to true and stays false.
                    view.RootPath = Path.Combine(root, "dir2");
                    Assert.Equal("", view.DataFilterFilePath);
                    view.DataFilterOn = true;
                    Assert.False(view.DataFilterOn);
                }
            });
        }
    }
}
