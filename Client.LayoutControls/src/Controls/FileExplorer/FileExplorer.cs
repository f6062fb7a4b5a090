/*
 * Shows the Windows shell namespace as a tree in a templated WPF control and keeps the tree's
 * selection and the SelectedPath property in step in both directions. OnApplyTemplate finds the
 * PART_Tree TreeView, loads the desktop as the root ShellItem, registers for shell change
 * notifications through the main window's message hook, and then expands the tree to any
 * SelectedPath that was set earlier. A path written to SelectedPath is matched node by node below
 * the computer node. Selecting a node writes its path back, or null when that kind of node may not
 * be selected. The _isUpdatingPath flag stops each direction from triggering the other.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Animation;
using GarsaVik.Client.LayoutControls.Libraries;
using GarsaVik.Client.LayoutControls.Tools;

namespace GarsaVik.Client.LayoutControls.Controls.FileExplorer
{
    [TemplatePart(Name = "PART_Tree", Type = typeof(TreeView))]
    public class FileExplorer : Control, IDisposable
    {
        #region Fields

        TreeView _tree;
        /// <summary>
        /// Registration id from SHChangeNotifyRegister; it stays zero until LoadDesktop registers,
        /// and Dispose deregisters only when it is nonzero.
        /// </summary>
        uint _notifyId;
        ShellItem _desktopItem;
        /// <summary>
        /// Set while the control itself changes the selection or SelectedPath, so that
        /// OnSelectedPathChanged does not expand the tree again.
        /// </summary>
        bool _isUpdatingPath;
        ShellItem _computerItem;
        ShellItem _selectedItem;
        /// <summary>
        /// Handle of the application's main window; shell notifications are posted to it, and
        /// WndProc is hooked onto its HwndSource.
        /// </summary>
        IntPtr _hwnd;

        public static readonly DependencyProperty AllowFileSelectProperty;
        public static readonly DependencyProperty AllowFolderSelectProperty;
        public static readonly DependencyProperty CanCreateSubFolderProperty;
        public static readonly DependencyProperty CreateSubFolderDefaultNameProperty;
        public static readonly DependencyProperty FileMaskProperty;
        public static readonly DependencyProperty ArchiveMaskProperty;
        public static readonly DependencyProperty SelectedPathProperty;

        #endregion

        #region Constructors

        static FileExplorer() 
        {
            // Defaults are files not selectable and folders selectable. FileMask and ArchiveMask
            // share one change callback, so a change to either rechecks the tree from the desktop
            // node.
            AllowFileSelectProperty = DependencyProperty.Register("AllowFileSelect", typeof(bool), typeof(FileExplorer),
                                                                new UIPropertyMetadata(false, AllowFileSelectPropertyChangedCallback));
            AllowFolderSelectProperty = DependencyProperty.Register("AllowFolderSelect", typeof(bool), typeof(FileExplorer),
                                                                     new UIPropertyMetadata(true));
            CanCreateSubFolderProperty = DependencyProperty.Register("CanCreateSubFolder", typeof(bool), typeof(FileExplorer),
                                                                     new UIPropertyMetadata(false));
            // The default folder name is read from ResManager once, when the type is initialised,
            // not per instance.
            CreateSubFolderDefaultNameProperty = DependencyProperty.Register("CreateSubFolderDefaultName", typeof(string),
                                                                             typeof(FileExplorer),
                                                                             new UIPropertyMetadata(
                                                                                 ResManager.Instance.GetText("FileExplorerNewFolder")));
            FileMaskProperty = DependencyProperty.Register("FileMask", typeof(string), typeof(FileExplorer),
                                                           new UIPropertyMetadata(null, FileMaskPropertyChangedCallback));
            ArchiveMaskProperty = DependencyProperty.Register("ArchiveMask", typeof(string), typeof(FileExplorer),
                                                           new UIPropertyMetadata(null, FileMaskPropertyChangedCallback));
            SelectedPathProperty = DependencyProperty.Register("SelectedPath", typeof(string), typeof(FileExplorer), 
                                                               new UIPropertyMetadata(null, SelectedPathPropertyChangedCallback));

            // Makes the control pick up its default style, and with it the template that must
            // contain PART_Tree.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FileExplorer), new FrameworkPropertyMetadata(typeof(FileExplorer)));
        }

        public FileExplorer()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// Lazily finds the child of the desktop node that stands for the computer (drives) folder
        /// and caches it. If no child matches, it returns null and the search runs again on the
        /// next read.
        /// </summary>
        private ShellItem ComputerItem
        {
            get
            {
                if (_computerItem != null) return _computerItem;

                NativeMethods.SHFILEINFO shFileInfo = new NativeMethods.SHFILEINFO();
                // get display name of computer via enum of top level folder
                IntPtr pidlTopLevelFolder;
                int n;
                // The drives folder's display name is looked up first, because the computer node's
                // Path equals that name. The PIDL is freed right after SHGetFileInfo, since only
                // szDisplayName is needed.
                n = NativeMethods.SHGetSpecialFolderLocation(IntPtr.Zero, NativeMethods.CSIDL.DRIVES, out pidlTopLevelFolder);

                var res = NativeMethods.SHGetFileInfo(pidlTopLevelFolder, 0,
                                          ref shFileInfo, NativeMethods.cbFileInfo,
                                          NativeMethods.SHGFI.DISPLAYNAME | NativeMethods.SHGFI.PIDL |
                                          NativeMethods.SHGFI.TYPENAME);

                Marshal.FreeCoTaskMem(pidlTopLevelFolder);
                // enumerate top level node to find computer's node
                foreach (ShellItem item in _desktopItem.Items)
                {
                    // the computer node's path is its display name
                    if (item.Path == shFileInfo.szDisplayName)
                    {
                        _computerItem = item;
                        break;
                    }
                }


                return _computerItem;
            }
        }
        #endregion //Properties

        #region Protected Methods

        //dp getter setter
        public bool AllowFileSelect
        {
            get { return (bool)GetValue(AllowFileSelectProperty); }
            set { SetValue(AllowFileSelectProperty, value); }
        }
        public bool AllowFolderSelect
        {
            get { return (bool)GetValue(AllowFolderSelectProperty); }
            set { SetValue(AllowFolderSelectProperty, value); }
        }
        public bool CanCreateSubFolder
        {
            get { return (bool)GetValue(CanCreateSubFolderProperty); }
            set { SetValue(CanCreateSubFolderProperty, value); }
        }
        public string CreateSubFolderDefaultName
        {
            get { return (string)GetValue(CreateSubFolderDefaultNameProperty); }
            set { SetValue(CreateSubFolderDefaultNameProperty, value); }
        }
        public string FileMask
        {
            get { return (string)GetValue(FileMaskProperty); }
            set { SetValue(FileMaskProperty, value); }
        }
        public string ArchiveMask
        {
            get { return (string)GetValue(ArchiveMaskProperty); }
            set { SetValue(ArchiveMaskProperty, value); }
        }
        public string SelectedPath
        {
            get { return (string)GetValue(SelectedPathProperty); }
            set { SetValue(SelectedPathProperty, value); }
        }

        internal Dictionary<int, ImageSource> versionList = new Dictionary<int, ImageSource>();

        /// <summary>
        /// Must run after _tree is set in OnApplyTemplate. It builds the root ShellItem from the
        /// desktop PIDL and the desktop IShellFolder pointer, expands it, and watches the whole
        /// desktop namespace for changes.
        /// </summary>
        private void LoadDesktop()
        {
            _tree.SelectedItemChanged += SelectedItemChangedCallback;
            IntPtr pidlDesktop;
            int n;
            n = NativeMethods.SHGetSpecialFolderLocation(IntPtr.Zero, NativeMethods.CSIDL.DESKTOP, out pidlDesktop);
            IntPtr ppsf;
            NativeMethods.SHGetDesktopFolder(out ppsf);
            _desktopItem = new ShellItem(this, pidlDesktop, ppsf) { IsExpanded = true };
            _tree.Items.Add(_desktopItem);
            RegisterChangeNotify(pidlDesktop);
        }

        //register for shell change notifications
        private void RegisterChangeNotify(IntPtr pidl)
        {
            // Recursively is true, so one registration on the desktop PIDL covers every folder
            // below it.
            NativeMethods.SHChangeNotifyEntry fsne = new NativeMethods.SHChangeNotifyEntry 
                                                    { pIdl = pidl, Recursively = true };
            // Application.Current.MainWindow must exist and have a handle here. If
            // HwndSource.FromHwnd returns null, the registration is still made but no hook
            // receives the messages.
            _hwnd = new WindowInteropHelper(Application.Current.MainWindow).Handle;
            _notifyId = NativeMethods.SHChangeNotifyRegister(
                    _hwnd,
                    NativeMethods.SHCNRF.InterruptLevel | NativeMethods.SHCNRF.ShellLevel,
                    NativeMethods.SHCNE.ALLEVENTS | NativeMethods.SHCNE.INTERRUPT,
                    NativeMethods.WM.SH_NOTIFY, 1, new[] { fsne });

            // get window Handle via HwndSource
            var source = HwndSource.FromHwnd(_hwnd);
            if (source != null) source.AddHook(WndProc);
        }

        /// <summary>
        /// Reacts only to message id 1025. It reads the notification struct from wParam and
        /// switches on the event code in lParam. It always returns zero and never sets handled, so
        /// other hooks on the main window still see every message.
        /// </summary>
        IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == 1025)
            {
                NativeMethods.SHNOTIFYSTRUCT shNotify = (NativeMethods.SHNOTIFYSTRUCT)Marshal.PtrToStructure(wParam, typeof(NativeMethods.SHNOTIFYSTRUCT));
                switch ((NativeMethods.SHCNE)(uint)lParam.ToInt32())
                {
                    case NativeMethods.SHCNE.RENAMEFOLDER:
                        break;
                    case NativeMethods.SHCNE.RENAMEITEM:
                        break;
                    case NativeMethods.SHCNE.CREATE:
                        break;
                    case NativeMethods.SHCNE.DELETE:
                        break;
                    case NativeMethods.SHCNE.MKDIR:
                        break;
                    case NativeMethods.SHCNE.RMDIR:
                        break;
                    case NativeMethods.SHCNE.MEDIAINSERTED:
                        break;
                    case NativeMethods.SHCNE.MEDIAREMOVED:
                        break;
                    case NativeMethods.SHCNE.DRIVEREMOVED:
                        break;
                    case NativeMethods.SHCNE.DRIVEADD:
                        break;
                    case NativeMethods.SHCNE.NETSHARE:
                        break;
                    case NativeMethods.SHCNE.NETUNSHARE:
                        break;
                    case NativeMethods.SHCNE.ATTRIBUTES:
                        break;
                    case NativeMethods.SHCNE.UPDATEDIR:
                        break;
                    case NativeMethods.SHCNE.UPDATEITEM:
                        break;
                    case NativeMethods.SHCNE.UPDATEIMAGE:
                        break;
                    case NativeMethods.SHCNE.DRIVEADDGUI:
                        break;
                    case NativeMethods.SHCNE.RENAMEITEM | NativeMethods.SHCNE.CREATE:
                        break;
                }
            }

            return IntPtr.Zero;
        }

        private static ShellItem FindItemByPidl(ShellItem item, IntPtr pidl)
        {
            if (item.Items.Count == 1)
            {
                if (item.Items[0] == ShellItem.DummyNode)
                {
                    return null;
                }
            }

            foreach (ShellItem folderItem in item.Items)
            {
                if (NativeMethods.ILIsEqual(folderItem.@lock, pidl))
                {
                    return folderItem;
                }

                ShellItem childItem = FindItemByPidl(folderItem, pidl);

                if (childItem != null)
                {
                    return childItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks a full PIDL from the desktop node. ILGetNext first skips the leading item, then
        /// each remaining item is searched recursively below the node found so far. A zero PIDL
        /// yields the desktop node, and any item that cannot be found yields null. The loop stops
        /// when the next item in the list is empty.
        /// </summary>
        private ShellItem GetItem(IntPtr pidlFull)
        {
            ShellItem item = _desktopItem;

            if (pidlFull == IntPtr.Zero) return item;

            IntPtr pidlRelative = NativeMethods.ILGetNext(pidlFull);

            // wrap ShellItems path through need ShellItem
            while (pidlRelative != IntPtr.Zero)
            {
                ShellItem temp = FindItemByPidl(item, pidlRelative);

                if (temp != null)
                {
                    item = temp;
                }
                else
                {
                    item = null;
                    break;
                }
                pidlRelative = NativeMethods.ILGetNext(pidlRelative);

                if (NativeMethods.ILIsEmpty(pidlRelative)) break;
            }

            return item;
        }

        /// <summary>
        /// Adds a separator only to the first part, so a drive is made rooted. For example,
        /// CombinePath("", "C:") gives "C:\", and then CombinePath("C:\", "Users") gives
        /// "C:\Users".
        /// </summary>
        static string CombinePath(string basePath, string part)
        {
            string path = part;
            if (String.IsNullOrEmpty(basePath))
            {
                path = path + Path.DirectorySeparatorChar;
            }

            return Path.Combine(basePath, path);
        }

        /// <summary>
        /// Returns the longest leading part of fullPath that exists as a directory or file. For
        /// example, if "C:\Users\x" exists but "C:\Users\x\missing" does not,
        /// "C:\Users\x\missing\a.txt" gives "C:\Users\x". It stops at the first missing part, even
        /// if later parts would exist.
        /// </summary>
        private string GetValidPath(string fullPath)
        {
            string[] paths = fullPath.Split(Path.DirectorySeparatorChar);
            string[] var = paths;
            string ret = "";
            foreach (string path in var)// Iterate through every path between '\\' to find exists folders or files
            {
                // combine the part found so far with the next one, e.g. "..\Documents and Settings" and a user folder
                string tempPath = CombinePath(ret, path);
                if (!Directory.Exists(tempPath) && !File.Exists(tempPath))
                {
                    break;
                }
                ret = tempPath;
            }
            return ret;
        }

        private ShellItem GetShellItemByPath(ShellItem parent, string path)
        {
            // Compares through Validation.IsPathEquals, not ==, and returns null when no direct
            // child of parent matches.
            return parent.Items.Cast<ShellItem>().FirstOrDefault(item => Validation.IsPathEquals(item.Path, path));
        }

        /// <summary>
        /// Does nothing until LoadDesktop has set _desktopItem, which is why OnApplyTemplate calls
        /// it again.
        /// </summary>
        private void ExpandToPath(string fullPath)
        {
            if (_desktopItem == null || fullPath == null) return;
            // Separators are trimmed from both ends, so a path that has no root after trimming
            // (such as a relative one) ends the call at the check below.
            string fixPath = fullPath.Trim(new char[] { Path.DirectorySeparatorChar });
            string validPath = GetValidPath(fixPath);
            // split the valid path into its parts
            var paths = validPath.Split(new char[] { Path.DirectorySeparatorChar });

            // invalid input
            if (String.IsNullOrEmpty(validPath) || String.IsNullOrEmpty(Path.GetPathRoot(validPath)))
            {
                return;
            }
            // The walk starts at the computer node. Each node that matches is expanded before the
            // next, longer path is looked up in its Items. For example, "C:\Users\x" looks up
            // "C:\", then "C:\Users", then "C:\Users\x".
            _desktopItem.IsExpanded = true;
            ComputerItem.IsExpanded = true;
            ShellItem prevItem = ComputerItem;
            string tempPath = "";
            // Drill the path to create a complete visual tree in view of what we had in the variable Paths.
            foreach (string path in paths)
            {
                tempPath = CombinePath(tempPath, path);
                ShellItem item = GetShellItemByPath(prevItem, tempPath);

                if (item == null) break;

                prevItem = item;
                prevItem.IsExpanded = true;
            }

            // Selecting the deepest node that matched raises SelectedItemChanged, which writes
            // that node's path, or null, back to SelectedPath. The flag keeps that write from
            // starting another ExpandToPath.
            _isUpdatingPath = true;
            prevItem.IsSelected = true;
            prevItem.BringIntoView();
            _isUpdatingPath = false;
        }

        /// <summary>
        /// Writes SelectedPath without letting OnSelectedPathChanged move the tree. The flag is
        /// cleared afterwards, even if it was already set by ExpandToPath.
        /// </summary>
        private void SetSelectedPathSilently(string path)
        {
            _isUpdatingPath = true;
            SelectedPath = path;
            _isUpdatingPath = false;
        }

        #endregion

        #region Callbacks

        /// <summary>
        /// Before the template is applied there is no tree, so nothing is rechecked. After that,
        /// CheckFile runs from the desktop node.
        /// </summary>
        protected virtual void OnAllowFileSelectChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (_desktopItem != null)
                _desktopItem.CheckFile();
        }
        protected virtual void OnFileMaskChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            if (_desktopItem != null)
                _desktopItem.CheckFile();            
        }
        protected virtual void OnSelectedPathChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            // Only outside writes to SelectedPath move the tree. Writes made while the control
            // updates the path are ignored here.
            if (_isUpdatingPath) return;
            ExpandToPath(this.SelectedPath);
        }

        #endregion //Callbacks

        #region Base Class Overrides

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _tree = GetTemplateChild("PART_Tree") as TreeView;

            // The template must supply a TreeView named PART_Tree. Otherwise the control cannot
            // work and an ApplicationException is thrown with a text from ResManager.
            if (_tree == null) throw new ApplicationException(ResManager.Instance.GetText("FileExplorerProject"));

            // LoadDesktop runs first, so the desktop node exists when ExpandToPath applies a
            // SelectedPath that was set before the template was loaded.
            LoadDesktop();

            ExpandToPath(SelectedPath);
        }
        /// <summary>
        /// Does nothing when no ShellItem is selected. It creates a folder under the selected item
        /// with a name that FileSystemHelper.GetFreeFolderName derives from
        /// CreateSubFolderDefaultName. Then it expands and rechecks that item, selects the child
        /// whose Path equals the new path exactly, and puts _selectedItem into edit mode.
        /// </summary>
        public void CreateSubFolder()
        {
            if (_selectedItem == null) return;

            string path = FileSystemHelper.GetFreeFolderName(Path.Combine(_selectedItem.Path, CreateSubFolderDefaultName));
            Directory.CreateDirectory(path);
            _selectedItem.IsExpanded = true;
            _selectedItem.CheckFile();
            foreach (ShellItem item in _selectedItem.Items)
            {
                if (item.Path == path)
                {
                    item.IsSelected = true;
                    break;
                }
            }
            // _selectedItem is read after the loop; if selecting the new child changed the tree's
            // selection, SelectedItemChangedCallback has already pointed it at that child.
            _selectedItem.IsInEditMode = true;
        }

        #endregion

        #region Private Members

        #region Callbacks

        private static void AllowFileSelectPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FileExplorer explorer = (FileExplorer)obj;
            explorer.OnAllowFileSelectChanged(obj, e);
        }
        private static void FileMaskPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FileExplorer explorer = (FileExplorer)obj;
            explorer.OnFileMaskChanged(obj, e);
        }
        private void SelectedItemChangedCallback(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // A selected item that is not a ShellItem leaves SelectedPath and CanCreateSubFolder
            // as they were.
            _selectedItem = _tree.SelectedItem as ShellItem;
            if (_selectedItem == null) return;
            CanCreateSubFolder = _selectedItem.CanCreateSubFolder;
            // For example, with AllowFolderSelect true and AllowFileSelect false, selecting a file
            // sets SelectedPath to null, while selecting a folder sets it to that folder's path.
            if (_selectedItem.IsFolder && AllowFolderSelect || !_selectedItem.IsFolder && AllowFileSelect)
            {
                SetSelectedPathSilently(_selectedItem.Path);
            }
            else
            {
                SetSelectedPathSilently(null);
            }
        }
        private static void SelectedPathPropertyChangedCallback(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            FileExplorer explorer = (FileExplorer)obj;
            explorer.OnSelectedPathChanged(obj, e);
        }

        #endregion //Callbacks

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Deregisters the shell notification only if registration produced a nonzero id; the
        /// result of the call is not used.
        /// </summary>
        public void Dispose()
        {
           if (_notifyId >0)
           {
               bool succeeded = NativeMethods.SHChangeNotifyDeregister(_notifyId);
               GC.SuppressFinalize(this);
           } 
        }

        #endregion

        public enum ShellItemUpdateType
        {
            Created,
            IconChange,
            Updated,
            Renamed,
            Deleted,
            MediaChange
        }
    }
}
