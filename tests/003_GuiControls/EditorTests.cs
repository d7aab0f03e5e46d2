/*
 * Tests the Editor base class through a minimal subclass that keeps its text in a TextBox. Each
 * test runs its code on the GUI thread via Gui.Run and shows the editor for the length of a using
 * block. The tests cover the new/save/load round trip, the FileInfo caption with its "*" for
 * unsaved edits, the Ctrl+S shortcut, and the save-changes prompt answered through Gui.Answer.
 */
using System.IO;
using System.Windows.Forms;
using Sellania.GuiControls;
using Xunit;

namespace Sellania.Tests.GuiControls
{
    /// <summary>
    /// Tests in one xUnit collection run one after another, never in parallel.
    /// </summary>
    [Collection("GuiControls")]
    public class EditorTests
    {
        /// <summary>
        /// An editor of one text, kept in a text box of the editor's panel.
        /// </summary>
        private class TextEditor : Editor
        {
            public readonly TextBox Box = new TextBox { Dock = DockStyle.Fill };

            public TextEditor()
            {
                panel1.Controls.Add(Box);
                // Every text change marks the editor dirty, including those made by LoadItem and
                // NewItem; the tests still expect UnsavedChanges to be false after a load or a new
                // item.
                Box.TextChanged += delegate { UnsavedChanges = true; };
            }

            public override void NewItem()
            {
                Box.Text = "new";
            }

            public override void LoadItem(string fp)
            {
                Box.Text = File.ReadAllText(fp);
            }

            public override void SaveItem(string fp)
            {
                File.WriteAllText(fp, Box.Text);
            }

            public void PressControlS()
            {
                // An empty message is enough to drive ProcessShortCut with Ctrl+S without a real
                // keypress.
                Message msg = new Message();
                ProcessShortCut(ref msg, Keys.Control | Keys.S);
            }
        }

        /// <summary>
        /// xUnit creates a new instance for each test, so each test gets its own temporary
        /// directory.
        /// </summary>
        private readonly string root = TestTools.NewTempDir();

        [Fact]
        public void NewSaveAndLoadRoundTrip()
        {
            string file = Path.Combine(root, "notes.txt");
            File.WriteAllText(file, "first");
            Gui.Run(() =>
            {
                TextEditor editor = new TextEditor { RootPath = root };
                using (Gui.Show(editor))
                {
                    // Returns false when the load went ahead; after a Cancel answer below, the
                    // same kind of call returns true.
                    Assert.False(editor.LoadItemWithSaveChangesDialog(file));
                    Assert.Equal("first", editor.Box.Text);
                    Assert.Equal("notes.txt", editor.FileInfo);

                    editor.Box.Text = "second";
                    Assert.Equal("notes.txt*", editor.FileInfo);
                    editor.PressControlS();
                    Assert.Equal("second", File.ReadAllText(file));
                    Assert.False(editor.UnsavedChanges);

                    Assert.False(editor.NewItemWithSaveChangesDialog());
                    Assert.Equal("new", editor.Box.Text);
                    // A new item has no file, so FilePath is emptied.
                    Assert.Equal("", editor.FilePath);
                    Assert.False(editor.UnsavedChanges);

                    Assert.False(editor.LoadItemWithSaveChangesDialog(file));
                    Assert.Equal("second", editor.Box.Text);
                }
            });
        }

        [Fact]
        public void UnsavedChangesAreAskedForBeforeNew()
        {
            string file = Path.Combine(root, "notes.txt");
            File.WriteAllText(file, "first");
            Gui.Run(() =>
            {
                TextEditor editor = new TextEditor { RootPath = root, FileDescription = "Notes" };
                using (Gui.Show(editor))
                {
                    editor.LoadItemWithSaveChangesDialog(file);
                    editor.Box.Text = "second";

                    // Cancel keeps the edit.
                    var asked = Gui.Answer("Notes", DialogResult.Cancel);
                    Assert.True(editor.NewItemWithSaveChangesDialog());
                    Assert.Equal(1, asked.Count);
                    Assert.Equal("second", editor.Box.Text);

                    // Yes saves it first.
                    asked.Answer = DialogResult.Yes;
                    // Yes saves the edit to the loaded file, then creates the new item.
                    Assert.False(editor.NewItemWithSaveChangesDialog());
                    Assert.Equal(2, asked.Count);
                    Assert.Equal("second", File.ReadAllText(file));
                    Assert.Equal("new", editor.Box.Text);
                }
            });
        }
    }
}
