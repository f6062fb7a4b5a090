/*
 * Shows one Windows shell namespace item as a WPF tree node, identified by a PIDL relative to its
 * parent node's IShellFolder. The constructors read the display name, parsing path and SFGAO
 * attributes through that folder, and folder nodes get a null placeholder child so the tree draws
 * an expander. Expanding replaces the placeholder by enumerating bindable child folders and, when
 * the explorer allows file selection, files matching its mask; archives are searched at once and
 * kept only if they yield children. Refresh takes a snapshot of the current children so that
 * re-enumeration can carry expansion state over by header. F2 opens the template's
 * PART_EditableHeader text box; Return or losing focus renames the directory on disk and refreshes
 * the parent.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using GarsaVik.Client.LayoutControls.Libraries;
using GarsaVik.Client.LayoutControls.Tools;
using Validation = GarsaVik.Client.LayoutControls.Tools.Validation;
using System.IO;
using System.Text.RegularExpressions;

namespace GarsaVik.Client.LayoutControls.Controls.FileExplorer
{
    /// <summary>
    /// Child nodes keep a reference to their parent and use the parent's _shellFolder for names,
    /// paths, attributes and Update, so those calls need a non-null _parent.
    /// </summary>
    public class ShellItem:TreeViewItem,IDisposable
    {
        #region Nested Types

        /// <summary>
        /// Placeholder child, a null entry, that makes a collapsed folder show an expander; Expand
        /// clears it, and FindChildItems treats a snapshot holding only this entry as a node that
        /// was never expanded.
        /// </summary>
        internal static readonly object DummyNode = null;

        #endregion

        #region Private Fields

        /// <summary>
        /// Raw COM pointer for this item's own folder; Update releases it and the wrapper before
        /// rebinding to a new pointer.
        /// </summary>
        private IntPtr _shellFolderPtr;

        private readonly ShellItem _parent;
        private IShellFolder _shellFolder;
        /// <summary>
        /// Snapshot of the previous children, taken by Refresh or copied from a matching old node;
        /// FindChildItems reads it, and Expand clears it once enumeration is done.
        /// </summary>
        private ShellItem[] _oldItems;
        private readonly FileExplorer _fileExplorer;
        /// <summary>
        /// Starts true so the first expansion enumerates; Expand sets it false and Refresh sets it
        /// true again.
        /// </summary>
        private bool _needUpdate = true;
        private TextBox _editableTextBox;

        #endregion

        #region Properties

        /// <summary>
        /// PIDL of this item relative to parent, relative to _parent need for quick update item
        /// </summary>
        internal IntPtr PidlRel;
        /// <summary>
        /// full Pidl combined with all parents pidl exemple: "Desktop/Computer/C:/myPath"
        /// </summary>
        private IntPtr PidlFull
        {
            get
            {
                // Clones the relative PIDL, then prepends each ancestor's relative PIDL and frees
                // the previous intermediate. For parent p and grandparent g over item x: clone x,
                // combine to p/x and free x, then combine to g/p/x and free p/x. The caller
                // receives a new PIDL.
                var pidlClone = NativeMethods.ILClone(PidlRel);
                for (var parent = _parent; parent != null; parent = parent._parent)
                {
                    var pidlCombine = NativeMethods.ILCombine(parent.PidlRel, pidlClone);
                    NativeMethods.ILFree(pidlClone);
                    pidlClone = pidlCombine;
                }
                return pidlClone;
            }
        }

        internal IntPtr ShellFolderPtr { get { return _shellFolderPtr; } }
        internal IShellFolder ShellFolder { get { return _shellFolder; } }

        #endregion

        #region Dependency Properties

        public bool EditModeHasError
        {
            get { return (bool)GetValue(EditModeHasErrorProperty); }
            set { SetValue(EditModeHasErrorProperty, value); }
        }

        /// <summary>
        /// Set on every text change while editing; FinishEditing skips the rename while it is true.
        /// </summary>
        public static readonly DependencyProperty EditModeHasErrorProperty =
            DependencyProperty.Register("EditModeHasError", typeof(bool), typeof(ShellItem), new PropertyMetadata(false));

        public ImageSource Icon
        {
            get { return (ImageSource)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ImageSource), typeof(ShellItem), new PropertyMetadata(null));

        public bool IsInEditMode
        {
            get { return (bool)GetValue(IsInEditModeProperty); }
            set { SetValue(IsInEditModeProperty, value); }
        }

        /// <summary>
        /// Changes are routed through IsInEditModePropertyChangedCallback to OnIsEditModeChanged,
        /// which can revert the value.
        /// </summary>
        public static readonly DependencyProperty IsInEditModeProperty =
            DependencyProperty.Register("IsInEditMode", typeof(bool),
            typeof(ShellItem), new PropertyMetadata(false, IsInEditModePropertyChangedCallback));

        /// <summary>
        /// Holds the parsing path, or the normal display name when the parsing name starts with
        /// "::".
        /// </summary>
        public string Path
        {
            get { return (string)GetValue(PathProperty); }
            set { SetValue(PathProperty, value); }
        }

        public static readonly DependencyProperty PathProperty =
            DependencyProperty.Register("Path", typeof(string), typeof(ShellItem), new PropertyMetadata(null));

        #endregion

        #region File Attributes

        /// <summary>
        /// True if item is folder
        /// </summary>
        public bool IsFolder { get; private set; }
        /// <summary>
        /// True if item is a link
        /// </summary>
        public bool IsLink { get; private set; }
        public bool IsShared { get; private set; }
        public bool IsFileSystem { get; private set; }
        public bool IsFileSysAncestor { get; private set; }
        public bool IsHidden { get; private set; }
        public bool HasSubfolder { get; private set; }
        public bool IsBrowsable { get; private set; }

        public bool IsArchive { get; private set; }
        public bool IsArchiveEntry { get; private set; }

        public bool CanRename 
        {
            // Only non-readonly file-system folders that are not a disk root report the stored
            // flag; every other item returns false.
            get { if (IsReadonly || IsDisk || !IsFolder || !IsFileSystem) return false; return _canRename; }
            private set { _canRename = value; }
        }
        public bool CanCreateSubFolder
        {
            get
            {
                // Reads the stored _canRename directly rather than CanRename, so a disk root such
                // as "C:\" is not excluded here by IsDisk.
                return !IsReadonly && _canRename && IsFolder && IsFileSystem;
            }
        }
        public bool CanRead { get; private set; }
        public bool IsReadonly { get; private set; }

        /// <summary>
        /// Path to folder is like "C:/" 
        /// </summary>
        public bool IsDisk { get; private set; }

        private bool _canRename;

        #endregion

        #region Constructor

        /// <summary>
        /// Root constructor: there is no parent folder, so the header comes from SHGetFileInfo on
        /// the PIDL. The placeholder is always added, whatever the attributes say.
        /// </summary>
        public ShellItem(FileExplorer fileExplorer, IntPtr pidl, IntPtr shellFolderPtr )
            : base()
        {
            _fileExplorer = fileExplorer;
            _shellFolderPtr = shellFolderPtr;
            PidlRel = pidl;

            // The passed pointer is already stored in the field; the parameter is then reused to
            // receive the desktop folder, which becomes _shellFolder and is queried for this
            // root's parsing name.
            NativeMethods.SHGetDesktopFolder(out shellFolderPtr);
            _shellFolder = (IShellFolder)Marshal.GetTypedObjectForIUnknown(shellFolderPtr, typeof(IShellFolder));
            NativeMethods.SHFILEINFO shFile = new NativeMethods.SHFILEINFO();
            NativeMethods.SHGetFileInfo(PidlRel, 0, ref shFile, NativeMethods.cbFileInfo, NativeMethods.SHGFI.DISPLAYNAME | NativeMethods.SHGFI.PIDL);
            Header = shFile.szDisplayName;
            // A 524-byte STRRET buffer with its leading type field zeroed; StrRetToBuf copies the
            // result into a 260-character builder.
            var strr = Marshal.AllocCoTaskMem(524);
            Marshal.WriteInt32(strr, 0, 0);
            var sb = new StringBuilder(260);
            if (_shellFolder.GetDisplayNameOf(PidlRel, NativeMethods.SHGNO.FORPARSING, strr) == NativeMethods.S_OK)
            {
                NativeMethods.StrRetToBuf(strr, PidlRel, sb, 260);
                Path = sb.ToString();
            }
            Marshal.FreeCoTaskMem(strr);
            SetAttributesFolder();
            Items.Add(DummyNode);
        }

        /// <summary>
        /// Constructor for a bindable child: it gets its own IShellFolder from the pointer, while
        /// the name and path are read through the parent's folder.
        /// </summary>
        public ShellItem(FileExplorer fileExplorer, ShellItem parent, IntPtr pidl, IntPtr shellFolderPtr)
               : base()
        {
            _fileExplorer = fileExplorer;
            _parent = parent;
            _shellFolderPtr = shellFolderPtr;
            _shellFolder = (IShellFolder)Marshal.GetTypedObjectForIUnknown(shellFolderPtr, typeof(IShellFolder));
            PidlRel = pidl;
            SetHeader();
            SetPath(NativeMethods.SHGNO.FORPARSING);
            SetAttributesFolder();
            // The placeholder is added only when the attributes report content, so empty folders
            // show no expander.
            if (HasSubfolder)
            {
                Items.Add(DummyNode);
            }
        }

        /// <summary>
        /// Constructor for non-folder items: no own folder is bound, and attributes are read
        /// through the parent's folder.
        /// </summary>
        public ShellItem(FileExplorer fileExplorer, ShellItem parent, IntPtr pidl)
            : base()
        {
            _fileExplorer = fileExplorer;
            _parent = parent;
            PidlRel = pidl;
            SetHeader();
            SetPath(NativeMethods.SHGNO.FORPARSING);
            SetAttributesFolder();
            if (HasSubfolder)
            {
                Items.Add(DummyNode);
            }
        }

        private void SetHeader()
        {
            var strr = Marshal.AllocCoTaskMem(524);
            Marshal.WriteInt32(strr, 0, 0);
            var sb = new StringBuilder(260);
            // INFOLDER gives the name relative to the parent folder, which is used as the tree
            // header.
            if (_parent._shellFolder.GetDisplayNameOf(PidlRel, NativeMethods.SHGNO.INFOLDER, strr) == NativeMethods.S_OK)
            {
                NativeMethods.StrRetToBuf(strr, PidlRel, sb, 260);
                Header = sb.ToString();
            }
            Marshal.FreeCoTaskMem(strr);
        }
        /// <summary>
        /// Return an image associated with an item
        /// </summary>
        private void SetIcon()
        {
            //Get icon of the item
            NativeMethods.SHFILEINFO shFile = new NativeMethods.SHFILEINFO();
            // The system image index iIcon is the cache key, so items sharing an icon share one
            // ImageSource; the native handle is destroyed in both branches once it has been used.
            shFile = GetIconInfo(shFile);
            if (shFile.hIcon != IntPtr.Zero)
            {
                if (_fileExplorer.CacheImage.ContainsKey(shFile.iIcon))
                {
                    Icon = _fileExplorer.CacheImage[shFile.iIcon];
                }
                else
                {
                    Icon = IconUtilities.ToImageSource(System.Drawing.Icon.FromHandle(shFile.hIcon));
                    _fileExplorer.CacheImage.Add(shFile.iIcon, Icon);
                }
                NativeMethods.DestroyIcon(shFile.hIcon);
            }
        }

        private NativeMethods.SHFILEINFO GetIconInfo(NativeMethods.SHFILEINFO info)
        {
            // With the PIDL flag, SHGetFileInfo takes the absolute PIDL, so the relative one is
            // expanded through PidlFull first.
            NativeMethods.SHGetFileInfo(PidlFull,
                (NativeMethods.FILE_ATTRIBUTE)0, ref info, NativeMethods.cbFileInfo,
                NativeMethods.SHGFI.ICON | NativeMethods.SHGFI.PIDL | NativeMethods.SHGFI.SMALLICON | NativeMethods.SHGFI.SYSICONINDEX);
            return info;
        }


        private void SetPath(NativeMethods.SHGNO uFlags = NativeMethods.SHGNO.FORPARSING)
        {
            var strr = Marshal.AllocCoTaskMem(524);

            Marshal.WriteInt32(strr, 0, 0);
            var sb = new StringBuilder(260);

            // Requires _parent, since the PIDL is relative to the parent's folder.
            if (_parent._shellFolder.GetDisplayNameOf(PidlRel, uFlags, strr) == NativeMethods.S_OK)
            {
                NativeMethods.StrRetToBuf(strr, PidlRel, sb, 260);
                Path = sb.ToString();
                // A "::" prefix marks a virtual item with no file path; Path is then re-read with
                // NORMAL flags and overwritten.
                if (Path.StartsWith("::"))
                {
                    SetPath(NativeMethods.SHGNO.NORMAL);
                }
            }
            Marshal.FreeCoTaskMem(strr);
        }

        private void SetAttributesFolder()
        {
            // On input this mask picks the attributes to query; GetAttributesOf writes the item's
            // actual bits back into the same variable.
            NativeMethods.SFGAO attributes = NativeMethods.SFGAO.BROWSABLE |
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
            
            // The root has no parent, so its own folder answers for it.
            if (_parent != null)
                _parent._shellFolder.GetAttributesOf(1,new[] {PidlRel},ref attributes);
            else
                _shellFolder.GetAttributesOf(1, new[] {PidlRel}, ref attributes);
            
            IsFolder = (attributes & NativeMethods.SFGAO.FOLDER) != 0;
            IsLink = (attributes & NativeMethods.SFGAO.LINK) != 0;
            IsShared = (attributes & NativeMethods.SFGAO.SHARE) != 0;
            IsFileSystem = (attributes & NativeMethods.SFGAO.FILESYSTEM) != 0;
            IsFileSysAncestor = (attributes & NativeMethods.SFGAO.FILESYSANCESTOR) != 0;
            IsHidden = (attributes & NativeMethods.SFGAO.HIDDEN) != 0;
            // True when any content bit is set, not only for subfolders.
            HasSubfolder = (attributes & NativeMethods.SFGAO.CONTENTSMASK) != 0;
            IsBrowsable = (attributes & NativeMethods.SFGAO.BROWSABLE) != 0;
            CanRename = (attributes & NativeMethods.SFGAO.CANRENAME) != 0;
            CanRead = (attributes & NativeMethods.SFGAO.STORAGE) != 0;
            IsReadonly = (attributes & NativeMethods.SFGAO.READONLY) != 0;
            bool isMoniker = (attributes & NativeMethods.SFGAO.CANMONIKER) != 0;
            // Example: "C:\" has length 3 and ends with ":\", so it counts as a disk; "C:\Data"
            // does not.
            IsDisk = !String.IsNullOrEmpty(Path) && (Path.Length == 3 && Path.EndsWith(@":\"));
            // A folder that supports moniker binding is an archive only if its lowercased path
            // matches the explorer's ArchiveMask regex; an empty mask means no archives.
            if (IsFolder)
                if (isMoniker)
                    IsArchive = !String.IsNullOrEmpty(_fileExplorer.ArchiveMask) && Regex.IsMatch(Path.ToLower(), _fileExplorer.ArchiveMask);

        }

        #endregion

        #region Other methods

        /// <summary>
        /// Recursion between find child and find supported
        /// </summary>
        private void Expand()
        {
            // Nothing to enumerate when files are hidden and the item reports no content.
            if (!(_fileExplorer.AllowFileSelect || HasSubfolder))
            {
                return;
            }

            if (_needUpdate)
            {
                // Removes the placeholder or the stale children before rebuilding.
                Items.Clear();
                FindChildItems(this);
                _oldItems = null;
                _needUpdate = false;
            }
        }

        private void FindChildItems(ShellItem item)
        {
            IntPtr enumId;
            if (item._shellFolder.EnumObjects(IntPtr.Zero, NativeMethods.SHCONTF.FOLDERS, out enumId) == NativeMethods.S_OK)
            {
                IEnumIDList eId = (IEnumIDList)Marshal.GetTypedObjectForIUnknown(enumId, typeof(IEnumIDList));
                IntPtr rgelt;
                int celt;
                // Fetches one PIDL per call; the loop ends when Next stops returning S_OK or
                // fetches nothing.
                while (eId.Next(1, out rgelt, out celt) == NativeMethods.S_OK && celt == 1)
                {
                    IntPtr deskId;
                    // Only children that can be bound to an IShellFolder become nodes here.
                    if (item._shellFolder.BindToObject(rgelt, IntPtr.Zero, ref NativeMethods.IID_IShellFolder, out deskId) == NativeMethods.S_OK)
                    {
                        ShellItem subItem = new ShellItem(_fileExplorer, item, rgelt, deskId);
                        // Anything under an archive, at any depth, is marked as an archive entry.
                        subItem.IsArchiveEntry = item.IsArchive||item.IsArchiveEntry;
                        // Real folders and drives (file-system ancestors), and folders directly
                        // inside an archive, are added straight away.
                        if (subItem.IsFileSysAncestor || (item.IsArchive && subItem.IsFolder))
                        {
                            if (item._oldItems != null)
                            {
                                // Skips a snapshot made of only the placeholder, which belongs to
                                // a node that was never expanded.
                                if (item._oldItems.Length !=1 || !Equals(item._oldItems[0], DummyNode))
                                {
                                    // Matching is by header. Setting IsExpanded raises OnExpanded,
                                    // so the new node expands at once using the grandchild
                                    // snapshot copied just before.
                                    var oldSubItems = item._oldItems.FirstOrDefault(x => x.Header.Equals(subItem.Header));
                                    if (oldSubItems != null)
                                    {
                                        subItem._oldItems = oldSubItems.Items.Cast<ShellItem>().ToArray();
                                        subItem.IsExpanded = oldSubItems.IsExpanded;
                                    }
                                }
                            }
                            subItem.SetIcon();
                            item.Items.Add(subItem);
                        }
                        else if (subItem.IsArchive || (subItem.IsFolder && subItem.IsArchiveEntry)) 
                        {
                            if (subItem.HasSubfolder)
                            {
                                FindChildItems(subItem);
                            }
                            else
                            {
                                FindSupportedFiles(subItem);
                            }
                            if (subItem.Items.Count > 0)
                            {
                                subItem.SetIcon();
                                item.Items.Add(subItem);
                            }
                            
                        }
                    }
                }
            }
            // Files are appended after all folders, so folders come first in the list.
            if (_fileExplorer.AllowFileSelect)
            {
                FindSupportedFiles(item);
        }
        }

        private void FindSupportedFiles(ShellItem item)
        {
            IntPtr enumId;
            // NONFOLDERS lists only files, so every result is built with the file constructor.
            if (item._shellFolder.EnumObjects(IntPtr.Zero, NativeMethods.SHCONTF.NONFOLDERS, out enumId) == NativeMethods.S_OK)
            {
                IEnumIDList eId = (IEnumIDList)Marshal.GetTypedObjectForIUnknown(enumId, typeof(IEnumIDList));
                IntPtr rgelt;
                int celt;
                while (eId.Next(1, out rgelt, out celt) == NativeMethods.S_OK && celt == 1)
                {
                    ShellItem subItem = new ShellItem(_fileExplorer, item, rgelt);
                    var tobeAdded = true;
                    // An empty FileMask accepts every file.
                    if (!String.IsNullOrEmpty(_fileExplorer.FileMask) && !IsSupportedFile(subItem))
                    {
                        tobeAdded = false;
                    }

                    if (tobeAdded)
                    {
                        subItem.SetIcon();
                        subItem.IsArchiveEntry = item.IsArchive || item.IsArchiveEntry;
                        item.Items.Add(subItem);
                    }
                }
            }
        }

        private bool IsSupportedFile(ShellItem subItem)
        {
            // The path is lowercased before matching, so the mask must match lowercase text.
            return Regex.IsMatch(subItem.Path.ToLower(), _fileExplorer.FileMask);
        }

        /// <summary>
        /// Takes ownership of newPidlFull and frees it. Its last ID is turned into a real PIDL
        /// relative to the parent's folder, which replaces PidlRel; a folder that binds also gets
        /// its IShellFolder replaced.
        /// </summary>
        internal void Update(IntPtr newPidlFull, FileExplorer.ShellItemUpdateType updateType)
        {
            IntPtr newPidlLast, pidlRel, foldPtr;
            if (newPidlFull != IntPtr.Zero)
            {

                newPidlLast = NativeMethods.ILClone(NativeMethods.ILFindLastID(newPidlFull));
                NativeMethods.SHGetRealIDL(_parent._shellFolder, newPidlLast, out pidlRel);

                // For a folder the old wrapper, pointer and PIDL are released before the new
                // binding is stored.
                if (IsFolder && _parent._shellFolder.BindToObject(pidlRel, IntPtr.Zero, ref NativeMethods.IID_IShellFolder, out foldPtr) == NativeMethods.S_OK)
                {
                    Marshal.ReleaseComObject(_shellFolder);
                    Marshal.Release(_shellFolderPtr);
                    NativeMethods.ILFree(PidlRel);

                    _shellFolderPtr = foldPtr;
                    _shellFolder = (IShellFolder)Marshal.GetTypedObjectForIUnknown(_shellFolderPtr, typeof(IShellFolder));
                    PidlRel = pidlRel;
                }
                else
                {
                    NativeMethods.ILFree(PidlRel);
                    PidlRel = pidlRel;
                }

                NativeMethods.ILFree(newPidlLast);
                NativeMethods.ILFree(newPidlFull);
            }

            // Renamed rereads the header and path; Updated rereads attributes for folders only;
            // the remaining types change nothing here.
            switch (updateType)
            {
                case FileExplorer.ShellItemUpdateType.Renamed:
                    SetHeader();
                    SetPath(NativeMethods.SHGNO.FORPARSING);
                    break;
                case FileExplorer.ShellItemUpdateType.Updated:

                    if (IsFolder) SetAttributesFolder();
                    break;
                case FileExplorer.ShellItemUpdateType.IconChange:
                case FileExplorer.ShellItemUpdateType.Deleted:
                case FileExplorer.ShellItemUpdateType.MediaChange:
                    break;
            }
        }

        /// <summary>
        /// Takes a snapshot of the current children so FindChildItems can restore expansion state
        /// by header, then rereads attributes and re-enumerates if Expand's guard allows it.
        /// </summary>
        internal void Refresh()
        {
            _needUpdate = true;
            _oldItems = Items.Cast<ShellItem>().ToArray();
            SetAttributesFolder();
            Expand();          
        }

        #endregion

        #region Editing

        private void OnIsEditModeChanged()
        {
            // A non-renamable item leaves edit mode at once; setting false re-enters through the
            // callback, where the value no longer changes.
            if (!CanRename)
            {
                IsInEditMode = false;
                return;
            }

            // Also reached from OnApplyTemplate, so edit mode set before the template exists
            // starts once the text box is found.
            if (!IsInEditMode || _editableTextBox == null)
            {
                return;
            }

            _editableTextBox.Text = (string)Header;
            _editableTextBox.SelectAll();
            // Focus is queued on the dispatcher at Input priority instead of being set during the
            // property change.
            Dispatcher.BeginInvoke(DispatcherPriority.Input, new Action(() =>
            {
                _editableTextBox.Focus();
                Keyboard.Focus(_editableTextBox);
            }));

            // Handlers are attached for each edit session and removed again in FinishEditing or on
            // Escape.
            _editableTextBox.LostFocus += EditableTextBoxOnLostFocus;
            _editableTextBox.TextChanged += EditableTextBoxOnTextChanged;
            _editableTextBox.KeyDown += EditableTextBoxOnKeyDown;
        }

        private void EditableTextBoxOnTextChanged(
            object sender, TextChangedEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // Invalid when the text equals the current header ignoring case, or is not a valid
            // directory name; for example "Docs" to "docs" counts as an error.
            EditModeHasError = textBox.Text.ToLower() == ((string)Header).ToLower() || !Validation.IsValidDirectoryName(textBox.Text); 

        }

        private void EditableTextBoxOnLostFocus(object sender, RoutedEventArgs e)
        {
            FinishEditing();
        }

        private void EditableTextBoxOnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                FinishEditing();
                e.Handled = true;
            }
        }

        private void FinishEditing()
        {
            // Handlers are detached before IsInEditMode changes, so a focus loss caused by leaving
            // edit mode cannot run this method a second time.
            _editableTextBox.TextChanged -= EditableTextBoxOnTextChanged;
            _editableTextBox.LostFocus -= EditableTextBoxOnLostFocus;
            _editableTextBox.KeyDown -= EditableTextBoxOnKeyDown;

            IsInEditMode = false;
            if (!EditModeHasError && Rename(_editableTextBox.Text))
            {
                // The parent was refreshed by Rename, so the new node is found by its new name and
                // selected.
                ShellItem child = _parent.GetChildByHeader(_editableTextBox.Text);
                if (child != null)
                {
                    child.IsSelected = true;
                }
            }
        }

        private bool Rename(string newName)
        {
            if (!CanRename) return false;
            // Example: parent path "C:\Data" and name "New" give "C:\Data\New".
            string newPath = System.IO.Path.Combine(_parent.Path, newName);
            if (!Validation.IsPathEquals(Path, newPath))
            {
                try
                {
                    // Any exception from the move returns false and leaves the tree untouched.
                    Directory.Move(Path, newPath);
                }
                catch (Exception)
                {
                    return false;
                }

                // The parent rebuilds its children, so this node is replaced by a fresh one.
                _parent.Refresh();
                return true;
            }

            return false;
        }

        private ShellItem GetChildByHeader(string header)
        {
            // Header is an object, so the static Equals compares it with the string without
            // casting.
            return Items.Cast<ShellItem>().FirstOrDefault(item => Equals(item.Header, header));
        }

        #endregion

        #region Overrides of FrameworkElement

        public override void OnApplyTemplate()
        {
            // The template must provide a TextBox named PART_EditableHeader; without it this
            // method throws.
            _editableTextBox = GetTemplateChild("PART_EditableHeader") as TextBox;
            if (_editableTextBox == null)
            {
                throw new Exception("Can't find \"PART_EditableHeader\"");
            }

            OnIsEditModeChanged();
        }

        #endregion

        #region Overrides of TreeViewItem

        protected override void OnExpanded(RoutedEventArgs e)
        {
            base.OnExpanded(e);
            // Only folders enumerate children when expanded.
            if (IsFolder)
            {
                Expand();
            }
        }

        /// <summary>
        /// Raises the <see cref="UIElement.KeyDown"/> routed 
        /// event. This event occurs when a keyboar key is pressed 
        /// while the element has focus.
        /// </summary>
        /// <param name="e">Event arguments for the KeyDown event.</param>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.F2)
            {
                // OnIsEditModeChanged resets this again for items that cannot be renamed.
                IsInEditMode = true;
                e.Handled = true;
            }

            // Escape cancels the edit: handlers are detached first, so the LostFocus that follows
            // does not commit a rename.
            if (e.Key == Key.Escape && IsInEditMode)
            {
                _editableTextBox.TextChanged -= EditableTextBoxOnTextChanged;
                _editableTextBox.LostFocus -= EditableTextBoxOnLostFocus;
                _editableTextBox.KeyDown -= EditableTextBoxOnKeyDown;
                IsInEditMode = false;
                e.Handled = true;
            }
        }

        #endregion

        private static void IsInEditModePropertyChangedCallback(
            DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            ShellItem item = (ShellItem)obj;
            item.OnIsEditModeChanged();
        }

        ~ShellItem()
        {
            // The finalizer frees the PIDL when Dispose was never called.
            Dispose();
        }

        public void Dispose()
        {
            // Zeroing PidlRel after freeing it makes a second Dispose do nothing.
            if (PidlRel != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(this.PidlRel);
                PidlRel = IntPtr.Zero;
            }
        }
    }
}
