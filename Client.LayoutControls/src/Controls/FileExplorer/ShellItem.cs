/*
 * Shows one Windows shell namespace entry (a drive, folder, archive or file) as a lazily filled
 * WPF tree node, driven through native shell COM interfaces. Each item holds an item ID list
 * relative to its parent. Names and attributes are read through the parent's IShellFolder, and
 * children are listed through the item's own folder. Expanding a folder fills its children the
 * first time, or again after CheckFile marks them dirty; CheckFile keeps the old children so the
 * new ones can take over their expansion state. Renaming runs through a template TextBox: F2 or
 * IsInEditMode opens it, Enter or losing focus commits the new name, and Escape cancels.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using GarsaVik.Client.LayoutControls.Libraries;
using GarsaVik.Client.LayoutControls.Tools;


namespace GarsaVik.Client.LayoutControls.Controls.FileExplorer {
  public class ShellItem : TreeViewItem, IDisposable {
    /// <summary>
    /// Placeholder child that lets a collapsed folder show an expander before its real children are
    /// listed.
    /// </summary>
    internal static readonly object DummyNode;

    public static readonly DependencyProperty EditModeHasErrorProperty =
      DependencyProperty.Register("EditModeHasError", typeof (bool), typeof (ShellItem), new UIPropertyMetadata(false));

    public static readonly DependencyProperty IconProperty =
      DependencyProperty.Register("Icon", typeof (ImageSource), typeof (ShellItem), new UIPropertyMetadata(null));

    public static readonly DependencyProperty IsInEditModeProperty =
      DependencyProperty.Register("IsInEditMode", typeof (bool), typeof (ShellItem), new UIPropertyMetadata(false, IsInEditModePropertyChangedCallback));

    public static readonly DependencyProperty PathProperty =
      DependencyProperty.Register("Path", typeof (string), typeof (ShellItem), new UIPropertyMetadata(null));

    private readonly ShellItem _parent;
    private IShellFolder _ShellFolder;
    private TextBox _editableTextBox;
    private readonly FileExplorer _fileExplorer;
    /// <summary>
    /// Snapshot of the previous children, taken by CheckFile, so that rebuilt children can take
    /// over the expansion state of old ones with the same header; it is cleared after one rebuild.
    /// </summary>
    private ShellItem[] _oldItems;
    internal IntPtr Pidl;
    private bool f_canRename;
    /// <summary>
    /// Starts true, so the first expansion always lists the children.
    /// </summary>
    private bool _childrenDirty = true;


    /// <summary>
    /// Root constructor. The given pointer is kept in ShellFolderPtr, but the variable is then
    /// overwritten by SHGetDesktopFolder, so _ShellFolder wraps the desktop folder and this item's
    /// name and attributes are read through it. The dummy node is added whatever the attributes
    /// say.
    /// </summary>
    public ShellItem(FileExplorer fileExplorer, IntPtr pidl, IntPtr shellFolderPtr) {
      this._fileExplorer = fileExplorer;
      ShellFolderPtr = shellFolderPtr;
      Pidl = pidl;
      NativeMethods.SHGetDesktopFolder(out shellFolderPtr);
      _ShellFolder = (IShellFolder) Marshal.GetTypedObjectForIUnknown(shellFolderPtr, typeof (IShellFolder));

      var shinfo = new NativeMethods.SHFILEINFO();
      var num = NativeMethods.SHGetFileInfo(Pidl, 0, ref shinfo, NativeMethods.cbFileInfo,
        NativeMethods.SHGFI.DISPLAYNAME | NativeMethods.SHGFI.PIDL);
      Header = shinfo.szDisplayName;

      // Room for a 4-byte type tag followed by 260 two-byte characters; the tag is zeroed before
      // the shell fills the buffer.
      var ptr = Marshal.AllocCoTaskMem(260*2 + 4);
      Marshal.WriteInt32(ptr, 0, 0);
      var strResult = new StringBuilder(260);
      if (_ShellFolder.GetDisplayNameOf(Pidl, NativeMethods.SHGNO.FORPARSING, ptr) == 0) {
        NativeMethods.StrRetToBuf(ptr, Pidl, strResult, 260);
        Path = strResult.ToString();
      }

      Marshal.FreeCoTaskMem(ptr);

      // Runs after Path is set, because IsDisk inside LoadAttributes is worked out from Path.
      LoadAttributes();

      Items.Add(DummyNode);
    }

    /// <summary>
    /// Folder constructor: shellFolderPtr is the folder bound for this child, used later to list
    /// its own children, while the header, path and attributes come from the parent's folder.
    /// </summary>
    public ShellItem(FileExplorer fileExplorer, ShellItem parent, IntPtr pidl, IntPtr shellFolderPtr) {
      this._fileExplorer = fileExplorer;
      _parent = parent;
      ShellFolderPtr = shellFolderPtr;
      _ShellFolder = (IShellFolder) Marshal.GetTypedObjectForIUnknown(shellFolderPtr, typeof (IShellFolder));
      Pidl = pidl;
      ReFormatDisplayName();
      Parse();
      LoadAttributes();
      if (HasSubfolder) {
        Items.Add(DummyNode);
      }
    }

    /// <summary>
    /// File constructor: the item gets no IShellFolder of its own, so it has nothing to list
    /// beneath it.
    /// </summary>
    public ShellItem(FileExplorer fileExplorer, ShellItem parent, IntPtr pidl) {
      this._fileExplorer = fileExplorer;
      _parent = parent;
      Pidl = pidl;
      ReFormatDisplayName();
      Parse();
      LoadAttributes();
      if (HasSubfolder) {
        Items.Add(DummyNode);
      }
    }

    /// <summary>
    /// Builds an absolute ID list by prepending each ancestor's relative ID in turn. With
    /// grandparent G, parent P and item C, the first pass gives P+C and the second gives G+P+C, and
    /// each intermediate list is freed. The caller owns the returned list.
    /// </summary>
    private IntPtr PidlFull {
      get {
        var num = NativeMethods.ILClone(Pidl);
        var parent = _parent;
        while (parent != null) {
          var source = NativeMethods.ILCombine(parent.Pidl, num);
          NativeMethods.ILFree(num);
          num = source;
          parent = parent._parent;
        }

        return num;
      }
    }

    internal IntPtr ShellFolderPtr { get; private set; }
    internal IShellFolder ShellFolder {
      get { return _ShellFolder; }
    }

    public bool EditModeHasError {
      get { return (bool) GetValue(EditModeHasErrorProperty); }
      set { SetValue(EditModeHasErrorProperty, value); }
    }

    public ImageSource Icon {
      get { return (ImageSource) GetValue(IconProperty); }
      set { SetValue(IconProperty, value); }
    }

    public bool IsInEditMode {
      get { return (bool) GetValue(IsInEditModeProperty); }
      set { SetValue(IsInEditModeProperty, value); }
    }

    public string Path {
      get { return (string) GetValue(PathProperty); }
      set { SetValue(PathProperty, value); }
    }

    public bool IsFolder { get; private set; }
    public bool IsLink { get; private set; }
    public bool IsShared { get; private set; }
    public bool IsFileSystem { get; private set; }
    public bool IsFileSysAncestor { get; private set; }
    public bool IsHidden { get; private set; }
    public bool HasSubfolder { get; private set; }
    public bool IsBrowsable { get; private set; }
    /// <summary>
    /// File is Archive
    /// </summary>
    public bool IsArchive { get; private set; }
    /// <summary>
    /// File is Archive Entry
    /// </summary>
    public bool IsArchiveEntry { get; private set; }
    /// <summary>
    /// Reports false for read-only items, drive roots such as "C:\", non-folders and
    /// non-file-system items, whatever the shell reported for renaming.
    /// </summary>
    public bool CanRename {
      get {
        if (IsReadonly || IsDisk || !IsFolder || !IsFileSystem) {
          return false;
        }

        return f_canRename;
      }
      private set { f_canRename = value; }
    }
    public bool CanCreateSubFolder {
      get { return !IsReadonly && f_canRename && IsFolder && IsFileSystem; }
    }
    public bool CanRead { get; private set; }
    public bool IsReadonly { get; private set; }
    public bool IsDisk { get; private set; }

    /// <summary>
    /// Lists the folder children of item. A child is shown if it contains file-system items, or if
    /// it is a folder directly inside an archive. Archives, and folders lying inside one, are
    /// otherwise listed eagerly and recursively and added only when they end up with at least one
    /// child. Children that meet neither rule are dropped. Files follow when file selection is
    /// allowed.
    /// </summary>
    private void EnumerateSubitems(ShellItem item) {
      IntPtr enumIDListPtr;
      if (item._ShellFolder.EnumObjects(IntPtr.Zero, NativeMethods.SHCONTF.FOLDERS, out enumIDListPtr) == 0) {
        var enumIDList = (IEnumIDList) Marshal.GetTypedObjectForIUnknown(enumIDListPtr, typeof (IEnumIDList));
        IntPtr child;
        int numReceived;
        while (enumIDList.Next(1, out child, out numReceived) == 0 && numReceived == 1) {
          IntPtr shellFolderPtr;
          if (item._ShellFolder.BindToObject(child, IntPtr.Zero, ref NativeMethods.IID_IShellFolder,
            out shellFolderPtr) == 0) {
            var folder = new ShellItem(_fileExplorer, item, child, shellFolderPtr);
            // Membership in an archive is inherited down the tree.
            folder.IsArchiveEntry = item.IsArchive | item.IsArchiveEntry;
            if (folder.IsFileSysAncestor || item.IsArchive && folder.IsFolder) {
              if (item._oldItems != null) {
                // A snapshot that holds only the dummy node had never been expanded, so it has no
                // state worth copying.
                if (item._oldItems.Length != 1 || !ReferenceEquals(item._oldItems[0], DummyNode)) {
                  var old = item._oldItems.FirstOrDefault(sitem => Equals(sitem.Header, folder.Header));
                  if (old != null) {
                    folder._oldItems = old.Items.Cast<ShellItem>().ToArray();
                    folder.IsExpanded = old.IsExpanded;
                  }
                }
              }
              folder.LoadIcon();
              item.Items.Add(folder);
            }
            else if ((folder.IsArchive || folder.IsFolder && folder.IsArchiveEntry)) {
              if (folder.HasSubfolder) {
                EnumerateSubitems(folder);
              }
              else {
                EnumerateFiles(folder);
              }

              if (folder.Items.Count > 0) {
                folder.LoadIcon();
                item.Items.Add(folder);
              }
            }
          }
        }
      }

      if (_fileExplorer.AllowFileSelect) {
        EnumerateFiles(item);
      }
    }

    /// <summary>
    /// Adds the non-folder children of item. When a FileMask is set, only files whose extension
    /// matches it are kept.
    /// </summary>
    private void EnumerateFiles(ShellItem item) {
      IntPtr enumIDListPtr;
      if (item._ShellFolder.EnumObjects(IntPtr.Zero, NativeMethods.SHCONTF.NONFOLDERS, out enumIDListPtr) == 0) {
        var enumIDList = (IEnumIDList) Marshal.GetTypedObjectForIUnknown(enumIDListPtr, typeof (IEnumIDList));
        IntPtr child;
        int numReceived;
        while (enumIDList.Next(1, out child, out numReceived) == 0 && numReceived == 1) {
          var file = new ShellItem(_fileExplorer, item, child);
          var add = true;
          if (!string.IsNullOrWhiteSpace(_fileExplorer.FileMask)) {
            if (!CheckCondition(file)) {
              add = false;
            }
          }
          if (add) {
            file.LoadIcon();
            file.IsArchiveEntry = item.IsArchive | item.IsArchiveEntry;
            item.Items.Add(file);
          }
        }
      }
    }
    private bool CheckCondition(ShellItem item) {
      // Matches the extension including its dot and without anchoring. For "report.txt" the input
      // is ".txt", so both "txt" and "^\.txt$" match.
      return Regex.IsMatch(System.IO.Path.GetExtension(item.Path), _fileExplorer.FileMask);
    }

    /// <summary>
    /// Icons are cached on the explorer by system image index, so items with the same icon share
    /// one ImageSource. The native handle is destroyed either way once the index has been looked
    /// up.
    /// </summary>
    private void LoadIcon() {
      var shinfo = new NativeMethods.SHFILEINFO();
      shinfo = ExtractShellIcon(shinfo);
      if (shinfo.hIcon != IntPtr.Zero) {
        if (_fileExplorer._iconCache.ContainsKey(shinfo.iIcon)) {
          Icon = _fileExplorer._iconCache[shinfo.iIcon];
        }
        else {
          Icon = Tools.IconUtilities.ToImageSource(System.Drawing.Icon.FromHandle(shinfo.hIcon));
          _fileExplorer._iconCache.Add(shinfo.iIcon, Icon);
        }
        NativeMethods.DestroyIcon(shinfo.hIcon);
      }
    }
    private NativeMethods.SHFILEINFO ExtractShellIcon(NativeMethods.SHFILEINFO shinfo) {
      var num = NativeMethods.SHGetFileInfo(PidlFull, 0, ref shinfo, NativeMethods.cbFileInfo,
        NativeMethods.SHGFI.ICON | NativeMethods.SHGFI.PIDL | NativeMethods.SHGFI.SMALLICON |
          NativeMethods.SHGFI.SYSICONINDEX);
      return shinfo;
    }

    /// <summary>
    /// Sets Path to the parsing name from the parent's folder. If that name contains "CLSID", it
    /// asks once more with NORMAL, and that result overwrites Path.
    /// </summary>
    private void Parse(NativeMethods.SHGNO Mask = NativeMethods.SHGNO.FORPARSING) {
      var ptr = Marshal.AllocCoTaskMem(4 + 260*2);
      Marshal.WriteInt32(ptr, 0, 0);
      var strResult = new StringBuilder(260);
      if (_parent._ShellFolder.GetDisplayNameOf(Pidl, Mask, ptr) == 0) {
        NativeMethods.StrRetToBuf(ptr, Pidl, strResult, 260);
        Path = strResult.ToString();
        if (Path.Contains("CLSID")) {
          // Redo
          Parse(NativeMethods.SHGNO.NORMAL);
        }
      }
      Marshal.FreeCoTaskMem(ptr);
    }

    /// <summary>
    /// Sets the header to the name relative to the parent folder.
    /// </summary>
    private void ReFormatDisplayName() {
      var ptr = Marshal.AllocCoTaskMem(4 + 260*2);
      Marshal.WriteInt32(ptr, 0, 0);
      var strResult = new StringBuilder(260);
      if (_parent._ShellFolder.GetDisplayNameOf(Pidl, NativeMethods.SHGNO.INFOLDER, ptr) == 0) {
        var result = NativeMethods.StrRetToBuf(ptr, Pidl, strResult, 260);
        Header = strResult.ToString();
      }
      Marshal.FreeCoTaskMem(ptr);
    }

    /// <summary>
    /// flags is both the request mask and the result. It is asked of the parent's folder when there
    /// is one; otherwise it is asked of this item's own folder, which is the desktop for the root.
    /// </summary>
    private void LoadAttributes() {
      var flags = NativeMethods.SFGAO.BROWSABLE |
        NativeMethods.SFGAO.CANMONIKER |
        NativeMethods.SFGAO.CANRENAME |
        NativeMethods.SFGAO.CONTENTSMASK |
        NativeMethods.SFGAO.FILESYSANCESTOR |
        NativeMethods.SFGAO.FILESYSTEM |
        NativeMethods.SFGAO.FOLDER |
        NativeMethods.SFGAO.HIDDEN |
        NativeMethods.SFGAO.LINK |
        NativeMethods.SFGAO.SHARE |
        NativeMethods.SFGAO.STORAGE;
      if (_parent != null) {
        var hr = _parent._ShellFolder.GetAttributesOf(1, new IntPtr[] {Pidl}, ref flags);
      }
      else {
        var hr = _ShellFolder.GetAttributesOf(1, new IntPtr[] {Pidl}, ref flags);
      }

      IsFolder = (flags & NativeMethods.SFGAO.FOLDER) != 0;
      IsLink = (flags & NativeMethods.SFGAO.LINK) != 0;
      IsShared = (flags & NativeMethods.SFGAO.SHARE) != 0;
      IsFileSystem = (flags & NativeMethods.SFGAO.FILESYSTEM) != 0;
      IsFileSysAncestor = (flags & NativeMethods.SFGAO.FILESYSANCESTOR) != 0;
      IsHidden = (flags & NativeMethods.SFGAO.HIDDEN) != 0;
      HasSubfolder = (flags & NativeMethods.SFGAO.CONTENTSMASK) != 0;
      IsBrowsable = (flags & NativeMethods.SFGAO.BROWSABLE) != 0;
      CanRename = (flags & NativeMethods.SFGAO.CANRENAME) != 0;
      CanRead = (flags & NativeMethods.SFGAO.STORAGE) != 0;
      IsReadonly = (flags & NativeMethods.SFGAO.READONLY) != 0;
      var canMoniker = (flags & NativeMethods.SFGAO.CANMONIKER) != 0;
      // True only for drive roots, e.g. "D:\" has length 3 and ends in ":\"; it depends on Path
      // being set first.
      IsDisk = !string.IsNullOrWhiteSpace(Path)
        && Path.Length == 3
        && Path.EndsWith(":\\");
      // A folder counts as an archive only when it also reports CANMONIKER and its extension
      // matches the explorer's ArchiveMask.
      if (IsFolder) {
        if (canMoniker) {
          // Check if the path is compatible with your archive type configration
          IsArchive = !string.IsNullOrWhiteSpace(_fileExplorer.ArchiveMask)
           && Regex.IsMatch(System.IO.Path.GetExtension(Path), _fileExplorer.ArchiveMask);
        }
      }
    }

    /// <summary>
    /// Rebuilds the children only when they are dirty. _oldItems is cleared afterwards so that old
    /// expansion state is applied to one rebuild only.
    /// </summary>
    private void LoadChildren() {
      if (_fileExplorer.AllowFileSelect || HasSubfolder) {
        if (_childrenDirty) {
          Items.Clear();
          EnumerateSubitems(this);
          _oldItems = null;
          _childrenDirty = false;
        }
      }
    }
    
    /// <summary>
    /// Re-resolves this item after a shell change notification. The method takes ownership of pidl
    /// and frees it, and it uses only the last ID of that list, resolved through the parent's
    /// folder, so the item must have a parent. Folders whose new ID binds are switched to the new
    /// IShellFolder after the old one is released. In every case the old ID list is freed and
    /// replaced.
    /// </summary>
    internal void CheckDisk(IntPtr pidl, FileExplorer.ShellItemUpdateType action) {
      if (pidl != IntPtr.Zero) {
        IntPtr childID;
        IntPtr pidlPNew;
        var gData = NativeMethods.ILClone(NativeMethods.ILFindLastID(pidl));
        var return_value = NativeMethods.SHGetRealIDL(_parent._ShellFolder, gData, out pidlPNew);
        if (IsFolder) {
          IntPtr ppv;
          if (_parent._ShellFolder.BindToObject(pidlPNew, IntPtr.Zero, ref NativeMethods.IID_IShellFolder,
            out ppv) == 0) {
            var value1 = Marshal.ReleaseComObject(_ShellFolder);
            var value2 = Marshal.Release(ShellFolderPtr);
            NativeMethods.ILFree(Pidl);
            ShellFolderPtr = ppv;
            _ShellFolder = (IShellFolder) Marshal.GetTypedObjectForIUnknown(ShellFolderPtr, typeof (IShellFolder));
            Pidl = pidlPNew;
          }
          else {
            NativeMethods.ILFree(Pidl);
            Pidl = pidlPNew;
          }
        }
        else {
          NativeMethods.ILFree(Pidl);
          Pidl = pidlPNew;
        }
        NativeMethods.ILFree(gData);
        NativeMethods.ILFree(pidl);
      }

      // A rename refreshes the header and the path; an update reloads attributes only for folders.
      switch (action) {
      case FileExplorer.ShellItemUpdateType.Renamed:
        ReFormatDisplayName();
        Parse();
        break;
      case FileExplorer.ShellItemUpdateType.Updated:
        if (IsFolder) {
          LoadAttributes();
        }
        break;

      }
    }

    /// <summary>
    /// Forces a full refresh of this item and its children. The snapshot is taken before the
    /// children are cleared so that expanded subfolders stay expanded.
    /// </summary>
    internal void CheckFile() {
      _childrenDirty = true;
      _oldItems = Items.Cast<ShellItem>().ToArray();
      LoadAttributes();
      LoadChildren();
    }

    /// <summary>
    /// Runs whenever IsInEditMode changes and again when the template is applied. An item that
    /// cannot be renamed is forced out of edit mode. Otherwise the current header is loaded into
    /// the text box and selected, and the edit handlers are attached.
    /// </summary>
    private void UpdateEditMode() {
      if (!CanRename) {
        IsInEditMode = false;
        return;
      }
      if (!IsInEditMode || _editableTextBox == null) {
        return;
      }

      _editableTextBox.Text = (string) Header;
      _editableTextBox.SelectAll();
      // Focusing is posted to the dispatcher at Input priority rather than done inline, so it runs
      // after the current work completes.
      var operation = Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(FocusEditableTextBox));

      _editableTextBox.LostFocus += EditableTextBoxOnLostFocus;
      _editableTextBox.TextChanged += EditableTextBoxOnTextChanged;
      _editableTextBox.PreviewKeyDown += EditableTextBoxOnKeyDown;
    }

    private void EditableTextBoxOnTextChanged(object sender, TextChangedEventArgs e) {
      var textBox = (TextBox) sender;
      // Flags an error when the extension changes or the name is not a valid directory name;
      // "Docs.old" edited to "Docs.new" is an error because ".old" differs from ".new".
      EditModeHasError = System.IO.Path.GetExtension(textBox.Text) != System.IO.Path.GetExtension((string) Header) ||
        !Tools.Validation.IsValidDirectoryName(textBox.Text);
    }

    private void EditableTextBoxOnLostFocus(object sender, RoutedEventArgs e) {
      EndEdit();
    }

    private void EditableTextBoxOnKeyDown(object sender, KeyEventArgs e) {
      if (e.Key == Key.Return) {
        EndEdit();
        e.Handled = true;
      }

    }

    /// <summary>
    /// Handlers are detached before leaving edit mode so that nothing fires twice. A rename that
    /// succeeds rebuilds the parent's children, so the renamed entry is a new object, found again
    /// by its header and then selected.
    /// </summary>
    private void EndEdit() {
      _editableTextBox.TextChanged -= EditableTextBoxOnTextChanged;
      _editableTextBox.LostFocus -= EditableTextBoxOnLostFocus;
      _editableTextBox.PreviewKeyDown -= EditableTextBoxOnKeyDown;

      IsInEditMode = false;

      if (!EditModeHasError) {
        if (TryRename(_editableTextBox.Text)) {
          var child = _parent.GetChildByHeader(_editableTextBox.Text);
          if (child != null) {
            child.IsSelected = true;
          }
        }
      }
    }

    /// <summary>
    /// Moves the directory inside the parent's path. It returns false when renaming is not allowed,
    /// when the new path equals the current one, or when the move throws. After a successful move
    /// the parent is refreshed, which replaces this instance in the tree.
    /// </summary>
    private bool TryRename(string text) {
      if (!CanRename) {
        return false;
      }
      var newPath = System.IO.Path.Combine(_parent.Path, text);
      if (!Tools.Validation.IsPathEquals(Path, newPath)) {
        try {
          System.IO.Directory.Move(Path, newPath);
        }
        catch (Exception) {
          return false;
        }
        _parent.CheckFile();
        return true;
      }
      return false;
    }
    private ShellItem GetChildByHeader(string header) {
      return Items.Cast<ShellItem>().FirstOrDefault(item => Equals(item.Header, header));
    }
    #region Implementations

    /// <summary>
    /// The control requires a style whose template has a TextBox named PART_EditableTextBox;
    /// without one it throws here.
    /// </summary>
    public override void OnApplyTemplate() {
      _editableTextBox = GetTemplateChild("PART_EditableTextBox") as TextBox;
      if (_editableTextBox == null) {
        throw new NullReferenceException("EditableTextBox has not been initialized in ShellItem. Consider " +
          "using style targeted to this class type");
      }
      UpdateEditMode();
    }
    /// <summary>
    /// Children are listed only when a folder is expanded.
    /// </summary>
    protected override void OnExpanded(RoutedEventArgs e) {
      base.OnExpanded(e);
      if (IsFolder) {
        LoadChildren();
      }
    }
    protected override void OnKeyDown(KeyEventArgs e) {
      base.OnKeyDown(e);
      if (e.Key == Key.F2) {
        IsInEditMode = true;
        e.Handled = true;
      }

      // Escape leaves edit mode without calling EndEdit, so no rename is attempted.
      if (e.Key == Key.Escape) {
        if (IsInEditMode) {
          _editableTextBox.TextChanged -= EditableTextBoxOnTextChanged;
          _editableTextBox.LostFocus -= EditableTextBoxOnLostFocus;
          _editableTextBox.PreviewKeyDown -= EditableTextBoxOnKeyDown;
          IsInEditMode = false;
          e.Handled = true;
        }
      }
    }
    #endregion

    #region Methods
    private static void IsInEditModePropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e) {
      var item = (ShellItem) obj;
      item.UpdateEditMode();
    }

    /// <summary>
    /// Frees this item's own relative ID list and zeroes it so that a second call frees nothing.
    /// </summary>
    public void Dispose() {
      if (Pidl != IntPtr.Zero) {
        Marshal.FreeCoTaskMem(Pidl);
        Pidl = IntPtr.Zero;
      }
    }
    private void FocusEditableTextBox() {
      _editableTextBox.Focus();
      Keyboard.Focus(_editableTextBox);
    }

    #endregion

  }
}
