/*
 * Shows a folder tree under a chosen root path as a multi-select tree view. Each folder's children
 * are loaded lazily when it expands, and files, shortcuts and files whose contents are listed as
 * sub-items can be shown too. Each real node carries a NodeTag whose Type, base icon index and
 * target path drive classification, sorting, path lookups and icon colouring. LoadDir is the one
 * loader used by expansion, property changes and refreshes; it merges fresh entries into existing
 * nodes by name, so nodes that still exist keep their expanded state. A FileSystemWatcher only
 * raises a flag, and a 100 ms UI timer polls that flag and runs UpdateDirs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Drawing;

namespace Sellania.GuiControls
{
  public class FolderTreeView : MultiSelectTreeView
  {
    #region event

    /// <summary>
    /// Raised by OnNodeMouseDoubleClick with the single selected file's target path.
    /// </summary>
    public event PathEventHandler FileMouseDoubleClick;

    protected virtual void OnFileMouseDoubleClick(PathEventArgs e)
    {
      if (FileMouseDoubleClick != null)
      {
        FileMouseDoubleClick(this, e);
      }
    }

    #endregion

    #region field

    /// <summary>
    /// Empty means no tree: InitRootPath then adds no node and leaves the watcher off.
    /// </summary>
    private string root_path = "";
    private bool show_files = true;
    private string file_filter = "*.*";
    private bool auto_refresh = true;
    private FolderTreeViewIcons icons = FolderTreeViewIcons.Small;
    private bool expand_root_path;
    /// <summary>
    /// Matched against file extensions case-insensitively; the first matching entry decides a
    /// file's sub-items.
    /// </summary>
    private FolderTreeViewFileSubItemsSettings[] file_sub_items_settings =
      new FolderTreeViewFileSubItemsSettings[0];
    private FileSystemWatcher watcher;
    /// <summary>
    /// Set by watcher event handlers, then cleared and acted on by timer_Tick on the UI thread.
    /// </summary>
    private bool watcherChanged;
    /// <summary>
    /// A Windows Forms timer, so its ticks run on the UI thread, where the tree may be changed.
    /// </summary>
    private Timer timer;
    /// <summary>
    /// These four flags pick which node kinds OnAfterSelect recolours; changing them affects only
    /// later selections.
    /// </summary>
    private bool coloredDirNodes = false;
    private bool coloredFileNodes = false;
    private bool coloredFileWithSubItemsNodes = false;
    private bool coloredFileSubItemNodes = false;


    #endregion

    #region propety

    /// <summary>
    /// Setting it rebuilds the whole tree through InitRootPath, dropping selection and expansion,
    /// even when the value is unchanged.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string RootPath
    {
      get { return (root_path); }
      set
      {
        root_path = value;
        InitRootPath();
      }
    }

    /// <summary>
    /// Takes effect immediately: true expands the root node, false collapses every node in the
    /// tree.
    /// </summary>
    public bool ExpandRootPath
    {
      get { return (expand_root_path); }
      set
      {
        expand_root_path = value;
        if (value)
        {
          ExpandRootPathNode();
        }
        else
        {
          CollapseAll();
        }
      }
    }

    /// <summary>
    /// Every change reloads all loaded folders, so files appear or vanish at once.
    /// </summary>
    public bool ShowFiles
    {
      get { return (show_files); }
      set
      {
        show_files = value;
        UpdateDirs();
      }
    }

    /// <summary>
    /// Reloads the tree with the new pattern and applies the same pattern to the watcher.
    /// </summary>
    public string FileFilter
    {
      get { return (file_filter); }
      set
      {
        file_filter = value;
        UpdateDirs();
        watcher.Filter = file_filter;
      }
    }

    /// <summary>
    /// Acts only on a real change. Turning it on reloads at once to catch changes made while it was
    /// off, and the watcher's events follow the flag.
    /// </summary>
    public bool AutoRefresh
    {
      get { return (auto_refresh); }
      set
      {
        if (auto_refresh != value)
        {
          auto_refresh = value;
          if (auto_refresh)
          {
            UpdateDirs();
          }
          watcher.EnableRaisingEvents = auto_refresh;
        }
      }
    }

    /// <summary>
    /// None removes the image list; Small and Large both use the shell icon list.
    /// </summary>
    public FolderTreeViewIcons Icons
    {
      get { return (icons); }
      set
      {
        icons = value;
        switch (icons)
        {
          case FolderTreeViewIcons.None:
            ImageList = null;
            break;
          case FolderTreeViewIcons.Small:
            ImageList = Shell32.ShellIcons;
            break;
          case FolderTreeViewIcons.Large:
            ImageList = Shell32.ShellIcons;
            break;
        }
      }
    }

    /// <summary>
    /// Its length sets how many colour slots the icon-offset arithmetic cycles through.
    /// </summary>
    public Color[] SelectedIconColors
    {
      get { return Shell32.Colors; }
    }

    public bool ColoredDirNodes
    {
      get { return coloredDirNodes; }
      set
      {
        coloredDirNodes = value;
      }
    }
    public bool ColoredFileNodes
    {
      get { return coloredFileNodes; }
      set
      {
        coloredFileNodes = value;
      }
    }
    public bool ColoredFileWithSubItemsNodes
    {
      get { return coloredFileWithSubItemsNodes; }
      set
      {
        coloredFileWithSubItemsNodes = value;
      }
    }
    public bool ColoredFileSubItemNodes
    {
      get { return coloredFileSubItemNodes; }
      set
      {
        coloredFileSubItemNodes = value;
      }
    }

    /// <summary>
    /// Restores each currently selected node to the base icon kept in its tag before the selection
    /// changes, so colouring from OnAfterSelect does not stay on deselected nodes.
    /// </summary>
    protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
    {
      foreach (TreeNode n in SelectedNodes)
      {
        if (n.ImageIndex != ((NodeTag)n.Tag).ImageIndex)
        {
          n.ImageIndex = ((NodeTag)n.Tag).ImageIndex;
          n.SelectedImageIndex = n.ImageIndex;
        }
      }
      base.OnBeforeSelect(e);
    }

    /// <summary>
    /// Gives each selected node of an enabled kind its own icon by adding an offset to its base
    /// index. counter advances only for coloured nodes and wraps at three times the colour count:
    /// with 2 colours the offsets run 1 to 6, then restart at 1 for the seventh coloured node.
    /// </summary>
    protected override void OnAfterSelect(TreeViewEventArgs e)
    {
      base.OnAfterSelect(e);
      int counter = 0;
      foreach (TreeNode n in SelectedNodes)
      {
        if ((IsNodeDir(n) && coloredDirNodes) ||
            (IsNodeFile(n) && coloredFileNodes) ||
            (IsNodeFileWithSubItems(n) && coloredFileWithSubItemsNodes) ||
            (IsNodeFileSubItem(n) && coloredFileSubItemNodes))
        {
          n.ImageIndex = ((NodeTag)n.Tag).ImageIndex + counter + 1;
          n.SelectedImageIndex = n.ImageIndex;
          counter = (counter + 1) % (3 * SelectedIconColors.Length);
        }
      }
    }

    /// <summary>
    /// Sets a node's icon to a colour slot chosen by the caller, and a negative i restores the base
    /// icon. Colours are spaced three indexes apart after the base, with (int)s added inside that
    /// step. With 4 colours and i = 5, the offset is 3 * (5 % 4) + 1 = 4, plus (int)s. A null node
    /// is ignored.
    /// </summary>
    public void ColoredIcon(TreeNode node, int i, IconStatus s = IconStatus.None)
    {
      if (node != null)
      {
        if( i < 0 )
        {
          node.ImageIndex = ((NodeTag)node.Tag).ImageIndex;
        }
        else
        {
          node.ImageIndex = ((NodeTag)node.Tag).ImageIndex + 3 * (i % SelectedIconColors.Length) + 1 + (int)s;
        }
        node.SelectedImageIndex = node.ImageIndex;
      }
    }

    /// <summary>
    /// Assigning does not reload. Because LoadDir keeps existing nodes by name, file nodes already
    /// loaded keep their kind until they are removed and re-added.
    /// </summary>
    public FolderTreeViewFileSubItemsSettings[] FileSubItemsSettings
    {
      get { return (file_sub_items_settings); }
      set { file_sub_items_settings = value; }
    }

    /// <summary>
    /// Returns each selected node's target path. For a shortcut to an existing file or folder, this
    /// is the target rather than the .lnk file.
    /// </summary>
    public string[] SelectedPaths
    {
      get
      {
        List<string> pathList = new List<string>(SelectedNodes.Count);
        foreach (TreeNode n in SelectedNodes)
        {
          pathList.Add(Node2Path(n));
        }
        return (pathList.ToArray());
      }
    }

    public TreeNode[] SelectedPathsNodes
    {
      get
      {
        List<TreeNode> pathList = new List<TreeNode>(SelectedNodes.Count);
        foreach (TreeNode n in SelectedNodes)
        {
          pathList.Add(n);
        }
        return (pathList.ToArray());
      }
    }

    /// <summary>
    /// Only Dir nodes, which include shortcuts that resolved to a folder.
    /// </summary>
    public string[] SelectedDirs
    {
      get
      {
        List<string> dirList = new List<string>();
        foreach (TreeNode n in SelectedNodes)
        {
          if (IsNodeDir(n))
          {
            dirList.Add(Node2Path(n));
          }
        }
        return (dirList.ToArray());
      }
    }

    public TreeNode[] SelectedDirsNodes
    {
      get
      {
        List<TreeNode> dirList = new List<TreeNode>();
        foreach (TreeNode n in SelectedNodes)
        {
          if (IsNodeDir(n))
          {
            dirList.Add(n);
          }
        }
        return (dirList.ToArray());
      }
    }

    /// <summary>
    /// Files and files with sub-items, but not their sub-items.
    /// </summary>
    public string[] SelectedFiles
    {
      get
      {
        List<string> fileList = new List<string>();
        foreach (TreeNode n in SelectedNodes)
        {
          if (IsNodeFile(n) || IsNodeFileWithSubItems(n))
          {
            fileList.Add(Node2Path(n));
          }
        }
        return (fileList.ToArray());
      }
    }

    public TreeNode[] SelectedFilesNodes
    {
      get
      {
        List<TreeNode> fileList = new List<TreeNode>();
        foreach (TreeNode n in SelectedNodes)
        {
          if (IsNodeFile(n) || IsNodeFileWithSubItems(n))
          {
            fileList.Add(n);
          }
        }
        return (fileList.ToArray());
      }
    }

    /// <summary>
    /// A sub-item's path is the containing file's path joined with the sub-item name.
    /// </summary>
    public string[] SelectedFilesIncludingSubItems
    {
      get
      {
        List<string> fileList = new List<string>();
        foreach (TreeNode n in SelectedNodes)
        {
          if (IsNodeFile(n) || IsNodeFileWithSubItems(n) || IsNodeFileSubItem(n))
          {
            fileList.Add(Node2Path(n));
          }
        }
        return (fileList.ToArray());
      }
    }

    public TreeNode[] SelectedFilesIncludingSubItemsNodes
    {
      get
      {
        List<TreeNode> fileList = new List<TreeNode>();
        foreach (TreeNode n in SelectedNodes)
        {
          if (IsNodeFile(n) || IsNodeFileWithSubItems(n) || IsNodeFileSubItem(n))
          {
            fileList.Add(n);
          }
        }
        return (fileList.ToArray());
      }
    }

    #endregion

    #region constructor

    /// <summary>
    /// The watcher gets no Path here and stays off until InitRootPath sets one. The timer runs from
    /// the start, but its ticks do nothing until a watcher event sets the flag.
    /// </summary>
    public FolderTreeView()
    {
      // With a sorter set, the TreeView keeps siblings ordered, so nodes that LoadDir appends
      // still appear with directories first.
      TreeViewNodeSorter = new FolderTreeNodeSorter();
      // init watcher for file changes
      watcher = new FileSystemWatcher();
      // Subdirectories are included, so one watcher on the root covers every loaded folder.
      watcher.IncludeSubdirectories = true;
      watcher.NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName |
        NotifyFilters.LastWrite;
      watcher.Filter = file_filter;
      watcher.Changed += new FileSystemEventHandler(OnWatcherChanged);
      watcher.Created += new FileSystemEventHandler(OnWatcherChanged);
      watcher.Deleted += new FileSystemEventHandler(OnWatcherChanged);
      watcher.Renamed += new RenamedEventHandler(OnWatcherRenamed);

      timer = new Timer();
      // Watcher events gathered between ticks lead to at most one refresh per tick.
      timer.Interval = 100;
      timer.Tick += new EventHandler(timer_Tick);
      timer.Start();
    }

    #endregion

    #region public

    /// <summary>
    /// Assigning RootPath on OK rebuilds the tree; Cancel leaves it unchanged.
    /// </summary>
    public void BrowseRootPath()
    {
      FolderBrowserDialog dlg = new FolderBrowserDialog();
      dlg.Description = "Select the root path.";
      dlg.SelectedPath = RootPath;
      if (dlg.ShowDialog() == DialogResult.OK)
      {
        RootPath = dlg.SelectedPath;
      }
    }

    /// <summary>
    /// Refreshes from each root downward. LoadDir recurses only into expanded folders, so collapsed
    /// branches are refreshed on their next expansion. BeginUpdate/EndUpdate keep the control from
    /// repainting halfway through the merge.
    /// </summary>
    public void UpdateDirs()
    {
      BeginUpdate();

      foreach (TreeNode childNode in Nodes)
      {
        LoadDir(childNode);
      }

      EndUpdate();
    }

    #endregion

    #region protected

    /// <summary>
    /// Reloads the node's children right before it opens. The expansion is cancelled when LoadDir
    /// reports that the folder or file is gone, and also for any node that is neither a folder nor
    /// a file with sub-items.
    /// </summary>
    protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
    {
      base.OnBeforeExpand(e);
      BeginUpdate();
      e.Cancel = LoadDir(e.Node);
      EndUpdate();
    }

    /// <summary>
    /// The collapse hides the descendants, so their coloured icons are reset first.
    /// </summary>
    protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
    {
      ResetImageIndex(e.Node.Nodes);
      base.OnBeforeCollapse(e);
    }

    /// <summary>
    /// Recurses only into expanded children; nodes under collapsed children are left as they are.
    /// </summary>
    private void ResetImageIndex(TreeNodeCollection nodes)
    {
      foreach (TreeNode childNode in nodes)
      {
        if (childNode.IsExpanded)
        {
          ResetImageIndex(childNode.Nodes);
        }
        if (childNode.ImageIndex != ((NodeTag)childNode.Tag).ImageIndex)
        {
          childNode.ImageIndex = ((NodeTag)childNode.Tag).ImageIndex;
          childNode.SelectedImageIndex = childNode.ImageIndex;
        }
      }
    }

    #endregion

    #region private

    /// <summary>
    /// The watcher is stopped and the pending flag cleared first, so events for the old root cannot
    /// trigger a refresh of the new tree.
    /// </summary>
    private void InitRootPath()
    {
      watcher.EnableRaisingEvents = false;
      watcherChanged = false;
      SelectedNodes = new List<TreeNode>(0);
      Nodes.Clear();
      if (!string.IsNullOrEmpty(root_path))
      {
        Nodes.Add(NewRootTreeNode(root_path));
        if (expand_root_path)
        {
          ExpandRootPathNode();
        }
        watcher.Path = root_path;
        watcher.EnableRaisingEvents = auto_refresh;
      }
    }

    /// <summary>
    /// Does nothing when no root path is set or the root is already expanded.
    /// </summary>
    private void ExpandRootPathNode()
    {
      if (!string.IsNullOrEmpty(root_path) && !Nodes[0].IsExpanded)
      {
        Nodes[0].Expand();
      }
    }

    /// <summary>
    /// Syncs a node's children with the disk and returns true when the node should not expand. For
    /// a folder it builds a scratch list of subfolders, then files if they are shown (matching
    /// file_filter, skipping hidden and system entries). It removes children whose name is absent
    /// from that list, adds new names, then reloads expanded children recursively. Files with
    /// sub-items are synced the same way from the list their setting returns. Any other node kind
    /// returns true.
    /// </summary>
    private bool LoadDir(TreeNode node)
    {
      if (IsNodeDir(node))
      {
        DirectoryInfo di = new DirectoryInfo(Node2Path(node));
        bool isEmpty = !di.Exists; // clear node, when directory does not exist; so isEmpty will be true
        // Only a holder for the fresh children; its own text and tag are never used.
        TreeNode newChildNodes = new TreeNode();
        if (!isEmpty)
        {
          foreach (DirectoryInfo childDirectory in di.GetDirectoriesSortedByName())
          {
            if (IsNotHiddenOrSystem(childDirectory.Attributes))
            {
              newChildNodes.Nodes.Add(NewDirTreeNode(childDirectory));
            }
          }
          if (show_files)
          {
            foreach (FileInfo childFile in di.GetFilesSortedByName(file_filter))
            {
              if (IsNotHiddenOrSystem(childFile.Attributes))
              {
                // Shortcuts are checked first, so a .lnk is never treated as a file with
                // sub-items, even if its extension is listed in the settings.
                if (IsShortcut(childFile))
                {
                  newChildNodes.Nodes.Add(NewShortCutTreeNode(childFile));
                }
                else
                {
                  if (IsFileWithSubItems(childFile))
                  {
                    newChildNodes.Nodes.Add(NewFileWithSubItemsTreeNode(childFile));
                  }
                  else
                  {
                    newChildNodes.Nodes.Add(NewFileTreeNode(childFile));
                  }
                }
              }
            }
          }
        }
        else  // directory does not exist
        {
          newChildNodes.Nodes.Add(new TreeNode());
        }
        // delete child nodes, which are not in directory
        for (int i = node.Nodes.Count - 1; i >= 0; i--)
        {
          // Matching by Name keeps existing nodes, along with their expansion and children, for
          // entries that still exist.
          if (!newChildNodes.Nodes.ContainsKey(node.Nodes[i].Name))
          {
            node.Nodes.RemoveAt(i);
          }
        }
        // add new child nodes
        foreach (TreeNode newChildNode in newChildNodes.Nodes)
        {
          // Only names not yet present are added, so an existing node keeps its old tag even if
          // the entry changed kind.
          if (!node.Nodes.ContainsKey(newChildNode.Name))
          {
            node.Nodes.Add(newChildNode);
          }
        }
        // update the child childNode (example: dir projects contains subdir source contains subdir GUI)
        foreach (TreeNode childNode in node.Nodes)
        {
          if (childNode.IsExpanded)
          {
            LoadDir(childNode);
          }
          else
          {
            // Placeholder nodes have no tag and are skipped. A collapsed folder left with no
            // children gets a blank child back, so its expand button reappears.
            if (childNode.Tag != null && IsNodeEmptyDir(childNode))
            {
              childNode.Nodes.Add(new TreeNode());
            }
          }
        }

        return isEmpty;
      }
      else if (IsNodeFileWithSubItems(node))
      {
        FileInfo f = new FileInfo(Node2Path(node));
        bool isEmpty = !f.Exists; // clear node, when file does not exist; so isEmpty will be true
        TreeNode newChildNodes = new TreeNode();
        if (!isEmpty)
        {
          for (int i = 0; i < file_sub_items_settings.Length; i++)
          {
            // The first setting whose extension matches supplies the sub-item list, and the loop
            // stops there.
            if (file_sub_items_settings[i].Extension.ToLower() == f.Extension.ToLower())
            {
              string[] subitemList = file_sub_items_settings[i].ListFileSubItems(f.FullName);
              foreach (string subitemFile in subitemList)
              {
                newChildNodes.Nodes.Add(NewFileSubItemTreeNode(f, subitemFile));
              }
              break;
            }
          }
        }
        else  // file does not exist
        {
          newChildNodes.Nodes.Add(new TreeNode());
        }
        // delete child nodes, which are not in file
        for (int i = node.Nodes.Count - 1; i >= 0; i--)
        {
          if (!newChildNodes.Nodes.ContainsKey(node.Nodes[i].Name))
          {
            node.Nodes.RemoveAt(i);
          }
        }
        // add new child nodes
        foreach (TreeNode newChildNode in newChildNodes.Nodes)
        {
          if (!node.Nodes.ContainsKey(newChildNode.Name))
          {
            node.Nodes.Add(newChildNode);
          }
        }
        return isEmpty;
      }

      // Plain files and sub-items have nothing to load, so returning true cancels their expansion.
      return true;
    }

    /// <summary>
    /// The root shows the full path as both text and name, and starts with a placeholder child so
    /// it can be expanded before anything is loaded.
    /// </summary>
    private TreeNode NewRootTreeNode(string p)
    {
      int iconIndex = Shell32.GetIconIndex(p);
      return new TreeNode(p, iconIndex, iconIndex)
      {
        Name = p,
        Tag = new NodeTag
        {
          Type = (int)FolderTreeViewNodeTypes.Dir,
          ImageIndex = iconIndex,
          TargetPath = p
        },
        Nodes = { new TreeNode() }
      };
    }

    /// <summary>
    /// The node's Name is the bare folder name, which is the key LoadDir merges on; the tag keeps
    /// the full path.
    /// </summary>
    private TreeNode NewDirTreeNode(DirectoryInfo d)
    {
      int iconIndex = Shell32.GetIconIndex(d);
      return new TreeNode(d.Name, iconIndex, iconIndex)
      {
        Name = d.Name,
        Tag = new NodeTag
        {
          Type = (int)FolderTreeViewNodeTypes.Dir,
          ImageIndex = iconIndex,
          TargetPath = d.FullName
        },
        Nodes = { new TreeNode() }
      };
    }

    private TreeNode NewFileTreeNode(FileInfo f)
    {
      int iconIndex = Shell32.GetIconIndex(f);
      return new TreeNode(f.Name, iconIndex, iconIndex)
      {
        Name = f.Name,
        Tag = new NodeTag
        {
          Type = (int)FolderTreeViewNodeTypes.File,
          ImageIndex = iconIndex,
          TargetPath = f.FullName
        }
      };
    }

    private TreeNode NewFileWithSubItemsTreeNode(FileInfo f)
    {
      int iconIndex = Shell32.GetIconIndex(f);
      return new TreeNode(f.Name, iconIndex, iconIndex)
      {
        Name = f.Name,
        Tag = new NodeTag
        {
          Type = (int)FolderTreeViewNodeTypes.FileWithSubItems,
          ImageIndex = iconIndex,
          TargetPath = f.FullName
        },
        Nodes = { new TreeNode() }
      };
    }

    /// <summary>
    /// Every sub-item uses the containing file's icon. For example, file C:\a.zip with sub-item
    /// x.txt gives the target path C:\a.zip\x.txt.
    /// </summary>
    private TreeNode NewFileSubItemTreeNode(FileInfo f, string subitem)
    {
      int iconIndex = Shell32.GetIconIndex(f);
      return new TreeNode(subitem, iconIndex, iconIndex)
      {
        Name = subitem,
        Tag = new NodeTag
        {
          Type = (int)FolderTreeViewNodeTypes.FileSubItem,
          ImageIndex = iconIndex,
          TargetPath = f.FullName + "\\" + subitem
        }
      };

    }


    /// <summary>
    /// Classifies a .lnk by what it points at. An existing folder becomes a Dir node, and an
    /// existing file becomes a File or FileWithSubItems node; both target the resolved path, so
    /// expanding or opening them uses the target. A missing target, or any exception while
    /// resolving, yields a File node for the .lnk itself. Text, name and icon always come from the
    /// .lnk.
    /// </summary>
    private TreeNode NewShortCutTreeNode(FileInfo f)
    {
      int iconIndex = Shell32.GetIconIndex(f);
      TreeNode node = new TreeNode(f.Name, iconIndex, iconIndex);
      node.Name = f.Name;
      try
      {
        string target = GetShortcutTargetPath(f);
        DirectoryInfo d = new DirectoryInfo(target);
        if (d.Exists)
        {
          node.Tag = new NodeTag
          {
            Type = (int)FolderTreeViewNodeTypes.Dir,
            ImageIndex = iconIndex,
            TargetPath = target
          };
          node.Nodes.Add(new TreeNode());
        }
        else
        {
          FileInfo fi = new FileInfo(target);
          if (fi.Exists)
          {
            if (IsFileWithSubItems(fi))
            {
              node.Tag = new NodeTag
              {
                Type = (int)FolderTreeViewNodeTypes.FileWithSubItems,
                ImageIndex = iconIndex,
                TargetPath = target
              };
              node.Nodes.Add(new TreeNode());
            }
            else
            {
              node.Tag = new NodeTag
              {
                Type = (int)FolderTreeViewNodeTypes.File,
                ImageIndex = iconIndex,
                TargetPath = target
              };
            }
          }
          else
          {
            node.Tag = new NodeTag
            {
              Type = (int)FolderTreeViewNodeTypes.File,
              ImageIndex = iconIndex,
              TargetPath = f.FullName
            };
          }
        }
      }
      catch
      {
        node.Tag = new NodeTag
        {
          Type = (int)FolderTreeViewNodeTypes.File,
          ImageIndex = iconIndex,
          TargetPath = f.FullName
        };
      }
      return (node);
    }

    /// <summary>
    /// Reads the path from the tag, so a tagless placeholder node would throw here.
    /// </summary>
    private string Node2Path(TreeNode node)
    {
      return (((NodeTag) node.Tag).TargetPath);
    }
 
    /// <summary>
    /// True only for Dir nodes with no children at all; a placeholder child makes it false.
    /// </summary>
    private bool IsNodeEmptyDir(TreeNode node)
    {
      return (IsNodeDir(node) && (node.Nodes.Count == 0));
    }

    private bool IsNodeDir(TreeNode node)
    {
      return (((NodeTag) node.Tag).Type == (int)FolderTreeViewNodeTypes.Dir);
    }

    private bool IsNodeFile(TreeNode node)
    {
      return (((NodeTag) node.Tag).Type == (int)FolderTreeViewNodeTypes.File);
    }

    private bool IsNodeFileWithSubItems(TreeNode node)
    {
      return (((NodeTag)node.Tag).Type == (int)FolderTreeViewNodeTypes.FileWithSubItems);
    }

    private bool IsNodeFileSubItem(TreeNode node)
    {
      return (((NodeTag)node.Tag).Type == (int)FolderTreeViewNodeTypes.FileSubItem);
    }

    /// <summary>
    /// Either attribute alone excludes the entry.
    /// </summary>
    private bool IsNotHiddenOrSystem(FileAttributes a)
    {
      return (((a & FileAttributes.System) != FileAttributes.System) &&
        ((a & FileAttributes.Hidden) != FileAttributes.Hidden));
    }

    /// <summary>
    /// Compares extensions case-insensitively and stops at the first match; with no settings the
    /// result is false.
    /// </summary>
    private bool IsFileWithSubItems(FileInfo fi)
    {
      bool fileWithSubItems = false;
      for (int i = 0; i < file_sub_items_settings.Length; i++)
      {
        // compare extensions
        fileWithSubItems = (fileWithSubItems || (file_sub_items_settings[i].Extension.ToLower() ==
          fi.Extension.ToLower()));
        if (fileWithSubItems)
        {
          break;
        }
      }
      return fileWithSubItems;
    }

    /// <summary>
    /// Case-insensitive and based on the extension only.
    /// </summary>
    private bool IsShortcut(FileInfo fi)
    {
      return (fi.Extension.ToLower() == ".lnk");
    }

    /// <summary>
    /// Resolves the target through the Windows Script Host shortcut object; any exception
    /// propagates to the catch in NewShortCutTreeNode.
    /// </summary>
    private string GetShortcutTargetPath(FileInfo fi)
    {
      IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
      IWshRuntimeLibrary.IWshShortcut link = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(fi.FullName);
      return (link.TargetPath);
    }

    /// <summary>
    /// Only sets the flag, and the UI timer performs the reload; changes, creations and deletions
    /// are all handled alike.
    /// </summary>
    private void OnWatcherChanged(object source, FileSystemEventArgs e)
    {
      // This function runs on a thread of the thread pool. For details see the next site.
      // http://msdn.microsoft.com/en-us/library/system.io.filesystemwatcher.onchanged.aspx
      watcherChanged = true;
    }

    /// <summary>
    /// Renames are handled like the other changes: the next tick reloads all loaded folders.
    /// </summary>
    private void OnWatcherRenamed(object source, RenamedEventArgs e)
    {
      // This function runs on a thread of the thread pool. For details see the next site.
      // http://msdn.microsoft.com/en-us/library/system.io.filesystemwatcher.onchanged.aspx
      watcherChanged = true;
    }

    /// <summary>
    /// The flag is cleared before reloading, so events that arrive during UpdateDirs cause another
    /// refresh on a later tick. The timer is stopped meanwhile, so no tick is handled during the
    /// reload.
    /// </summary>
    private void timer_Tick(object sender, EventArgs e)
    {
      if (watcherChanged)
      {
        watcherChanged = false;
        timer.Stop();
        UpdateDirs();
        timer.Start();
      }
    }

    /// <summary>
    /// Any left press starts a copy drag of the single selected path, read after the base class has
    /// handled the press. With no selected node or several, no drag starts.
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      if (e.Button == MouseButtons.Left)
      {
        string[] paths = SelectedPaths;
        if (paths.Length == 1)
        {
          DoDragDrop(paths[0], DragDropEffects.Copy);
        }
      }
    }

    /// <summary>
    /// Raises FileMouseDoubleClick only when the selection holds exactly one file or
    /// file-with-sub-items node and no folder. SelectedFiles does not count sub-items, so a
    /// selected sub-item alone never raises it.
    /// </summary>
    protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
    {
      base.OnNodeMouseDoubleClick(e);
      if (e.Button == MouseButtons.Left && SelectedDirs.Length == 0 && SelectedFiles.Length == 1)
      {
        OnFileMouseDoubleClick(new PathEventArgs(SelectedFiles[0]));
      }
    }

    #endregion
  }

  /// <summary>
  /// Carries the target path of the double-clicked file to FileMouseDoubleClick handlers.
  /// </summary>
  public class PathEventArgs : EventArgs
  {
    private string path;

    public PathEventArgs(string path)
    {
      this.path = path;
    }

    public string Path
    {
      get { return path; }
    }
  }

  /// <summary>
  /// Sorts directories before files; within each group the nodes are
  /// ordered by their text in logical (natural) order.
  /// </summary>

  public class FolderTreeNodeSorter : System.Collections.IComparer
  {
    /// <summary>
    /// Node types come from the tags, so shortcuts that resolved to a folder sort among the
    /// directories; both arguments need tagged nodes.
    /// </summary>
    public int Compare(object x, object y)
    {
      TreeNode tx = x as TreeNode;
      TreeNode ty = y as TreeNode;
      bool txNodeIsDir = ((((NodeTag)tx.Tag).Type == (int)FolderTreeViewNodeTypes.Dir));
      bool tyNodeIsDir = ((((NodeTag)ty.Tag).Type == (int)FolderTreeViewNodeTypes.Dir));
      if (txNodeIsDir && !tyNodeIsDir)
      {
        return (-1);
      }
      if (!txNodeIsDir && tyNodeIsDir)
      {
        return (1);
      }
      return Shlwapi.StrCmpLogicalW(tx.Text, ty.Text);
    }
  }

}

/// <summary>
/// Stored in NodeTag.Type as an int, and the casts in FolderTreeView compare against these values.
/// </summary>
public enum FolderTreeViewNodeTypes { Dir, File, FileWithSubItems, FileSubItem };
