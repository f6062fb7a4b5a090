/*
 * A WPF control that shows the shell namespace as a tree rooted at the desktop, and keeps the
 * SelectedPath dependency property in step with the tree selection in both directions.
 * OnApplyTemplate finds the PART_Tree TreeView. Init then builds the root ShellItem from the
 * desktop PIDL and IShellFolder and registers for shell change notifications on the main window's
 * handle, and SetPath expands to and selects the item for SelectedPath. A tree selection writes
 * SelectedPath through SetSelectedPath, and an outside write to SelectedPath walks the tree
 * through SetPath; the shared _isInternalUpdate flag stops each direction from re-triggering the
 * other. Dispose deregisters the notification.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Linq;
using GarsaVik.Client.LayoutControls.Libraries;
using GarsaVik.Client.LayoutControls.Tools;

namespace GarsaVik.Client.LayoutControls.Controls.FileExplorer
{
    [TemplatePart(Name = "PART_Tree", Type = typeof(TreeView))]
    public class FileExplorer : Control, IDisposable
    {
        public enum ShellItemUpdateType
        {
            Created,
            IconChange,
            Updated,
            Renamed,
            Deleted,
            MediaChange
        }

        #region constructors
        static FileExplorer()
        {
            // Overriding the default style key makes WPF look up the theme style for FileExplorer,
            // whose template must supply PART_Tree.
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(FileExplorer), new FrameworkPropertyMetadata(typeof(FileExplorer)));
        }
        #endregion

        #region fields
        private TreeView _tree;
        /// <summary>
        /// Id returned by SHChangeNotifyRegister; it stays zero until Init runs, and Dispose
        /// deregisters only when it is nonzero.
        /// </summary>
        private uint _notifyId;
        private ShellItem _desktopItem;
        /// <summary>
        /// True while the control itself sets the selection or SelectedPath, so
        /// OnSelectedPathChanged does not call SetPath again.
        /// </summary>
        private bool _isInternalUpdate;
        private ShellItem _computerItem;
        /// <summary>
        /// Last tree selection as a ShellItem, or null; CreateSubFolder uses it as the parent
        /// folder.
        /// </summary>
        private ShellItem _selectedItem;
        private IntPtr _hWnd;

        internal Dictionary<int, ImageSource> CacheImage = new Dictionary<int, ImageSource>();
        #endregion

        #region properties
        /// <summary>
        /// Found lazily among the desktop's direct children, by comparing each Path with the
        /// display name of the drives special folder. A miss is not cached, so the search repeats
        /// on the next access. It requires Init to have set _desktopItem.
        /// </summary>
        private ShellItem ComputerItem
        {
            get
            {
                if (_computerItem != null)
                    return _computerItem;

                NativeMethods.SHFILEINFO info = new NativeMethods.SHFILEINFO();
                IntPtr pidlComputer;
                NativeMethods.SHGetSpecialFolderLocation(IntPtr.Zero, NativeMethods.CSIDL.DRIVES, out pidlComputer);

                // SHGFI.PIDL tells SHGetFileInfo that the first argument is an ID list and not a
                // path string; DISPLAYNAME fills szDisplayName, which the loop below matches.
                NativeMethods.SHGetFileInfo(pidlComputer, 0, ref info, NativeMethods.cbFileInfo, NativeMethods.SHGFI.TYPENAME | NativeMethods.SHGFI.DISPLAYNAME | NativeMethods.SHGFI.PIDL);
                // The ID list from SHGetSpecialFolderLocation is freed as soon as its info has
                // been read.
                Marshal.FreeCoTaskMem(pidlComputer);

                foreach (ShellItem item in _desktopItem.Items)
                {
                    if (item.Path == info.szDisplayName)
                    {
                        _computerItem = item;
                        break;
                    }
                }

                return _computerItem;
            } // get
        } // ComputerItem
        #endregion

        #region dependency properties

        public static readonly DependencyProperty AllowFileSelectProperty = DependencyProperty.Register("AllowFileSelect", typeof(bool), typeof(FileExplorer), new PropertyMetadata(false, AllowFileSelectPropertyChangedCallback));
        public bool AllowFileSelect
        {
            get { return (bool)GetValue(AllowFileSelectProperty); }
            set { SetValue(AllowFileSelectProperty, value); }
        } // AllowFileSelect

        /// <summary>
        /// This has no change callback: a new value takes effect only at the next selection change.
        /// </summary>
        public static readonly DependencyProperty AllowFolderSelectProperty = DependencyProperty.Register("AllowFolderSelect", typeof(bool), typeof(FileExplorer), new PropertyMetadata(true));
        public bool AllowFolderSelect
        {
            get { return (bool)GetValue(AllowFolderSelectProperty); }
            set { SetValue(AllowFolderSelectProperty, value); }
        } // AllowFolderSelect

        /// <summary>
        /// Written by SelectedItemChangedCallback from the selected item, so callers can bind a
        /// create-folder command to it.
        /// </summary>
        public static readonly DependencyProperty CanCreateSubFolderProperty = DependencyProperty.Register("CanCreateSubFolder", typeof(bool), typeof(FileExplorer), new PropertyMetadata(false));
        public bool CanCreateSubFolder
        {
            get { return (bool)GetValue(CanCreateSubFolderProperty); }
            set { SetValue(CanCreateSubFolderProperty, value); }
        } // CanCreateSubFolder

        public static readonly DependencyProperty CreateSubFolderDefaultNameProperty = DependencyProperty.Register("CreateSubFolderDefaultName", typeof(string), typeof(FileExplorer), new PropertyMetadata("New Folder"));
        public string CreateSubFolderDefaultName
        {
            get { return (string)GetValue(CreateSubFolderDefaultNameProperty); }
            set { SetValue(CreateSubFolderDefaultNameProperty, value); }
        } // CreateSubFolderDefaultName

        /// <summary>
        /// FileMask and ArchiveMask share one callback; either change refreshes the whole tree.
        /// </summary>
        public static readonly DependencyProperty FileMaskProperty = DependencyProperty.Register("FileMask", typeof(string), typeof(FileExplorer), new PropertyMetadata(null, FileMaskPropertyChangedCallback));
        public string FileMask
        {
            get { return (string)GetValue(FileMaskProperty); }
            set { SetValue(FileMaskProperty, value); }
        } // FileMask

        public static readonly DependencyProperty ArchiveMaskProperty = DependencyProperty.Register("ArchiveMask", typeof(string), typeof(FileExplorer), new PropertyMetadata(null, FileMaskPropertyChangedCallback));
        public string ArchiveMask
        {
            get { return (string)GetValue(ArchiveMaskProperty); }
            set { SetValue(ArchiveMaskProperty, value); }
        } // ArchiveMask

        /// <summary>
        /// Holds null when the selected item's kind is not allowed by AllowFileSelect or
        /// AllowFolderSelect.
        /// </summary>
        public static readonly DependencyProperty SelectedPathProperty = DependencyProperty.Register("SelectedPath", typeof(string), typeof(FileExplorer), new PropertyMetadata(null, SelectedPathPropertyChangedCallback));
        public string SelectedPath
        {
            get { return (string)GetValue(SelectedPathProperty); }
            set { SetValue(SelectedPathProperty, value); }
        } // SelectedPath

        /// <summary>
        /// The static callbacks cast the sender and forward to virtual instance handlers, so
        /// subclasses can override the reaction.
        /// </summary>
        private static void AllowFileSelectPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var fileExplorer = (FileExplorer) obj;
            fileExplorer.OnAllowFileSelectChanged(obj, e);
        }

        private static void FileMaskPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var fileExplorer = (FileExplorer) obj;
            fileExplorer.OnFileMaskChanged(obj, e);
        }

        private static void SelectedPathPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var fileExplorer = (FileExplorer) obj;
            fileExplorer.OnSelectedPathChanged(obj, e);
        }

        protected virtual void OnAllowFileSelectChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Before the template is applied there is no tree, so the new value is only stored.
            if (_desktopItem != null)
                _desktopItem.Refresh();
        }

        protected virtual void OnFileMaskChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (_desktopItem != null)
                _desktopItem.Refresh();
        }

        protected virtual void OnSelectedPathChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Writes made by SetSelectedPath land here as well; skipping them avoids walking the
            // tree back to the item that caused them.
            if (_isInternalUpdate)
                return;

            SetPath(SelectedPath);
        }
        #endregion

        #region private methods
        private void Init()
        {
            // The handler is hooked first, so the selection that SetPath makes right after Init
            // reaches SelectedItemChangedCallback.
            _tree.SelectedItemChanged += SelectedItemChangedCallback;

            IntPtr pidlDesktop;
            NativeMethods.SHGetSpecialFolderLocation(IntPtr.Zero, NativeMethods.CSIDL.DESKTOP, out pidlDesktop);

            IntPtr desktopIShellFolder;
            NativeMethods.SHGetDesktopFolder(out desktopIShellFolder);

            // The root is expanded at once so that its children, among them the item ComputerItem
            // searches for, are present.
            _desktopItem = new ShellItem(this, pidlDesktop, desktopIShellFolder) { IsExpanded = true };
            _tree.Items.Add(_desktopItem);

            // Notifications are registered recursively on the desktop ID list, so they cover the
            // whole namespace below it.
            HandleFileSystemNotifications(pidlDesktop);
        }

        private void HandleFileSystemNotifications(IntPtr pidl)
        {
            NativeMethods.SHChangeNotifyEntry shCNE = new NativeMethods.SHChangeNotifyEntry { pIdl = pidl, Recursively = true };

            // Application.Current.MainWindow must exist and have a created handle; shell messages
            // go to that window, not to this control.
            _hWnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            _notifyId = NativeMethods.SHChangeNotifyRegister(_hWnd,
                NativeMethods.SHCNRF.InterruptLevel | NativeMethods.SHCNRF.ShellLevel,
                NativeMethods.SHCNE.ALLEVENTS | NativeMethods.SHCNE.INTERRUPT,
                NativeMethods.WM.SH_NOTIFY, // uMsg
                1,
                new[] { shCNE });

            // WindowProc sees the messages only through this hook; if the handle has no
            // HwndSource, no hook is added.
            var source = HwndSource.FromHwnd(_hWnd);
            if (source != null) source.AddHook(WindowProc);
        }

        private IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if ((NativeMethods.WM)msg == NativeMethods.WM.SH_NOTIFY)
            {
                // For SH_NOTIFY messages, wParam points to the SHNOTIFYSTRUCT and lParam carries
                // the SHCNE event code.
                NativeMethods.SHNOTIFYSTRUCT shNotify = (NativeMethods.SHNOTIFYSTRUCT)Marshal.PtrToStructure(wParam, typeof(NativeMethods.SHNOTIFYSTRUCT));
                NativeMethods.SHCNE eventEnum = (NativeMethods.SHCNE)lParam;

                // Every listed event code ends in break, so the tree is not changed here.
                switch (eventEnum)
                {
                    case NativeMethods.SHCNE.RENAMEITEM:
                    case NativeMethods.SHCNE.CREATE:
                    case NativeMethods.SHCNE.RENAMEITEM | NativeMethods.SHCNE.CREATE:
                    case NativeMethods.SHCNE.DELETE:
                    case NativeMethods.SHCNE.MKDIR:
                    case NativeMethods.SHCNE.RMDIR:
                    case NativeMethods.SHCNE.MEDIAINSERTED:
                    case NativeMethods.SHCNE.MEDIAREMOVED:
                    case NativeMethods.SHCNE.DRIVEREMOVED:
                    case NativeMethods.SHCNE.DRIVEADD:
                    case NativeMethods.SHCNE.NETSHARE:
                    case NativeMethods.SHCNE.NETUNSHARE:
                    case NativeMethods.SHCNE.ATTRIBUTES:
                    case NativeMethods.SHCNE.UPDATEDIR:
                    case NativeMethods.SHCNE.UPDATEITEM:
                    case NativeMethods.SHCNE.UPDATEIMAGE:
                    case NativeMethods.SHCNE.DRIVEADDGUI:
                    case NativeMethods.SHCNE.RENAMEFOLDER:
                        break;
                }
            }

            // handled is left unchanged, so the message still reaches other hooks and the window.
            return IntPtr.Zero;
        }

        /// <summary>
        /// Depth-first search that checks each child's relative ID list and then recurses into that
        /// child before moving to its next sibling. An item whose only child is ShellItem.DummyNode
        /// has not been enumerated yet, so the search stops there instead of descending.
        /// </summary>
        private static ShellItem FindItemByPidl(ShellItem item, IntPtr pidl)
        {
            if (item.Items.Count == 1 && item.Items[0] == ShellItem.DummyNode)
                return null;

            foreach (ShellItem child in item.Items)
            {
                if (NativeMethods.ILIsEqual(child.PidlRel, pidl))
                    return child;

                var current = FindItemByPidl(child, pidl);
                if (current != null)
                    return current;
            }

            return null;
        }

        /// <summary>
        /// Walks a full ID list one ID at a time from the desktop item, starting after its first
        /// ID. A zero pointer returns the desktop itself; the first ID with no matching item gives
        /// null, and the walk ends at the empty terminator.
        /// </summary>
        private ShellItem GetItem(IntPtr pidlFull)
        {
            var current = _desktopItem;
            if (pidlFull == IntPtr.Zero)
                return current;

            IntPtr pidl = NativeMethods.ILGetNext(pidlFull);
            while (pidl != IntPtr.Zero)
            {
                ShellItem item = FindItemByPidl(current, pidl);
                if (item != null)
                {
                    current = item;
                }
                else
                {
                    current = null;
                    break;
                }
                pidl = NativeMethods.ILGetNext(pidl);
                if (NativeMethods.ILIsEmpty(pidl))
                    break;
            }

            return current;
        }

        /// <summary>
        /// A separator is added only to the first component, so a drive such as "C:" becomes the
        /// rooted "C:\"; CombinePath("C:\", "Users") then gives "C:\Users".
        /// </summary>
        private static string CombinePath(string s1, string s2)
        {
            var s = s2;
            if (string.IsNullOrEmpty(s1))
                s += Path.DirectorySeparatorChar;
            return Path.Combine(s1, s);
        }

        /// <summary>
        /// Finds an item that exists on disk from a given arbitrary path.
        /// </summary>
        private string GetCloseExistingPath(string path)
        {
            // Builds the path one component at a time and keeps the longest existing prefix: for
            // "C:\Data\missing\x.txt", with only C:\Data present, it returns "C:\Data". It returns
            // "" when even the first component does not exist.
            var dirs = path.Split(Path.DirectorySeparatorChar);
            var currentpath = "";
            foreach (var s in dirs)
            {
                var s2 = CombinePath(currentpath, s);
                if (!Directory.Exists(s2) && !File.Exists(s2))
                    break;
                currentpath = s2;
            }
            return currentpath;
        }

        /// <summary>
        /// Retrieves the ShellItem corresponding to the given path.
        /// </summary>
        private ShellItem GetShellItemByPath(ShellItem parent, string path)
        {
            // Only direct children are compared, using Validation.IsPathEquals; the result is null
            // when none match.
            return parent.Items
                .Cast<ShellItem>()
                .FirstOrDefault(item => Tools.Validation.IsPathEquals(item.Path, path));
        }

        /// <summary>
        /// Finds a shell item from the given path, and expands to and selects that item.
        /// </summary>
        private void SetPath(string path)
        {
            if (_desktopItem == null || path == null)
                return;

            // Trimming trailing separators keeps the last component from being empty; "C:\"
            // becomes "C:", which CombinePath turns back into "C:\".
            var closestpath = GetCloseExistingPath(path.TrimEnd(Path.DirectorySeparatorChar));
            var dirs = closestpath.Split(Path.DirectorySeparatorChar);
            // Nothing is selected when no prefix exists or the result has no root, as with a
            // relative path.
            if (string.IsNullOrEmpty(closestpath) || string.IsNullOrEmpty(Path.GetPathRoot(closestpath)))
                return;

            // The walk starts under the Computer item, so both it and the desktop are expanded
            // first for their children to exist.
            _desktopItem.IsExpanded = true;
            ComputerItem.IsExpanded = true;
            var current = ComputerItem;
            var currentpath = "";
            // Each step extends the cumulative path, finds that child and expands it, so its
            // children are available for the next step. The walk stops at the first miss, and the
            // deepest match found is selected.
            foreach (var s in dirs)
            {
                currentpath = CombinePath(currentpath, s);
                var item = GetShellItemByPath(current, currentpath);
                if (item == null)
                    break;
                current = item;
                current.IsExpanded = true;
            }
            // The flag is raised before the selection, so a SelectedPath write caused by the
            // selection does not re-enter SetPath.
            _isInternalUpdate = true;
            current.IsSelected = true;
            current.BringIntoView();
            _isInternalUpdate = false;
        }

        private void SetSelectedPath(string path)
        {
            _isInternalUpdate = true;
            SelectedPath = path;
            _isInternalUpdate = false;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Does nothing without a selection. Otherwise it makes a free folder name under the
        /// selected item, creates the folder, refreshes the parent, selects the new child and turns
        /// on edit mode.
        /// </summary>
        public void CreateSubFolder()
        {
            if (_selectedItem == null)
                return;

            var newfolder = FileSystemHelper.GetFreeFolderName(Path.Combine(_selectedItem.Path, CreateSubFolderDefaultName));

            // IO or permission errors from CreateDirectory propagate to the caller.
            Directory.CreateDirectory(newfolder);
            _selectedItem.IsExpanded = true;
            _selectedItem.Refresh();
            foreach (ShellItem item in _selectedItem.Items)
            {
                if (item.Path == newfolder)
                {
                    item.IsSelected = true;
                    break;
                }
            } // foreach
            
            // _selectedItem is read again here; the selection change above may already have
            // replaced it through SelectedItemChangedCallback.
            _selectedItem.IsInEditMode = true;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // A template without a TreeView named PART_Tree is rejected with an exception.
            _tree = GetTemplateChild("PART_Tree") as TreeView;
            if (_tree == null)
                throw new Exception("Template part \"PART_Tree\" not found");

            Init();
            // Applies any SelectedPath that was set before the tree existed.
            SetPath(SelectedPath);
        } // OnApplyTemplate

        private void SelectedItemChangedCallback(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A null or non-ShellItem selection leaves SelectedPath unchanged.
            _selectedItem = _tree.SelectedItem as ShellItem;
            if (_selectedItem == null)
                return;

            CanCreateSubFolder = _selectedItem.CanCreateSubFolder;
            // For example, selecting a file while AllowFileSelect is false sets SelectedPath to
            // null, while a folder with AllowFolderSelect true publishes its Path.
            if ((_selectedItem.IsFolder && AllowFolderSelect) || (!_selectedItem.IsFolder && AllowFileSelect))
                SetSelectedPath(_selectedItem.Path);
            else
                SetSelectedPath(null);
        }

        /// <summary>
        /// The finalizer deregisters the shell notification if Dispose was never called.
        /// </summary>
        ~FileExplorer()
        {
            Dispose();
        } // ~FileExplorer

        public void Dispose()
        {
            if (_notifyId > 0)
            {
                NativeMethods.SHChangeNotifyDeregister(_notifyId);
                GC.SuppressFinalize(this);
            }
        } // Dispose

        #endregion
    } // class FileExplorer
}
