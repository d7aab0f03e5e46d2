namespace Sellania.GuiControls
{
    /// <summary>
    /// Makes files of one extension (a container such as an archive) expandable in the folder
    /// tree: their items are listed as child nodes and can be opened as a stream.
    /// </summary>
    public class FolderTreeViewFileSubItemsSettings
    {
        /// <summary>
        /// The extension with its dot, e.g. ".zip"; compared ignoring case.
        /// </summary>
        public string Extension { get; set; }

        public ListFileSubItemsDelegate ListFileSubItems { get; set; }

        public GetStreamOfFileSubItem GetStreamOfFileSubItem { get; set; }
    }
}
