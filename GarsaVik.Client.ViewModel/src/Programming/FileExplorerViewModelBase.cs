/*
 * Builds and keeps a sorted tree of file items for an explorer view, with subclasses supplying the
 * items, the item factory and the button and drag flags. RebuildTree clears Items and asks
 * BuildRootItems for root folders, then fills each root from LoadItems and sorts the children by
 * Header. If BuildRootItems returns null, the items are placed flat at the top level instead. The
 * tree is rebuilt when a client trade processor is imported and when the account-logged-in handler
 * runs. That handler then selects the first item whose header matches the one given to the
 * constructor. Setting SelectedFileTreeView raises a change notification and then calls the
 * OnItemSelected hook.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Model;
using Model.Client;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Programming.Common;
using GarsaVik.Client.ViewModel.Common;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace GarsaVik.Client.ViewModel.Programming
{
	public abstract class FileExplorerViewModelBase : ViewModelBase
	{
        private FileTreeViewItem _fileTreeViewItem;

		private ICommand _deleteCommand;
		private ICommand _doubleClickCommand;
		private ICommand _copyCommand;

		public abstract bool IsDeleteButtonVisible { get; }
		public abstract bool IsCopyButtonVisible { get; }
        public abstract bool IsDragEnabled { get; }

		/// <summary>
		/// Top-level items, ordered by TreeItemComparer whenever SortItems is called on this
		/// collection.
		/// </summary>
		private readonly SortableObservableCollection<FileTreeViewItem> _items = new SortableObservableCollection<FileTreeViewItem>(new TreeItemComparer());
		private bool _isExplorerEnabled = true;
		private readonly string _selectedItemHeader;

		private sealed class TreeItemComparer : IComparer<FileTreeViewItem>
		{
			public int Compare(FileTreeViewItem x, FileTreeViewItem y)
			{
                // Header is cast to string, so a non-string header throws InvalidCastException.
                // The comparison is ordinal, so "Zeta" sorts before "alpha" because uppercase code
                // units are lower.
                return String.CompareOrdinal((string)x.Header, (string)y.Header);
			}
		}

		protected FileExplorerViewModelBase(IEventManager domainEventManager, string selectedItemheader) : base(domainEventManager)
		{
			// The header stored here is searched for in OnAccountLoggedIn to restore a selection
			// after the tree is rebuilt.
			_selectedItemHeader = selectedItemheader;            
		}

		#region Public Properties

		public bool IsExplorerEnabled
		{
			get { return _isExplorerEnabled; }
			set
			{
				_isExplorerEnabled = value;
                OnPropertyChanged("IsExplorerEnabled");
			}
		}

		public ICommand DoubleClickCommand
		{
			get { return _doubleClickCommand; }
			set
			{
				_doubleClickCommand = value;
				OnPropertyChanged("DoubleClickCommand");
			}
		}

		public ICommand CopyCommand
		{
			get { return _copyCommand; }
			set
			{
				_copyCommand = value;
				OnPropertyChanged("CopyCommand");
			}
		}

		public ICommand DeleteCommand
		{
			get { return _deleteCommand; }
			set
			{
				_deleteCommand = value;
				OnPropertyChanged("DeleteCommand");
			}
		}

		public SortableObservableCollection<FileTreeViewItem> Items
		{
			get { return _items; }
		}

        public FileTreeViewItem SelectedFileTreeView
		{
			get { return _fileTreeViewItem; }
			set
			{
                // The reference check stops repeated assignments from raising duplicate
                // notifications. When the selection is cleared, the old item's IsSelected is set
                // to false; a non-null value leaves the old item's flag untouched. OnItemSelected
                // runs after the notification, so overrides see the new value.
                if (ReferenceEquals(value, _fileTreeViewItem))
                    return;

                if (value == null && _fileTreeViewItem != null)
                    _fileTreeViewItem.IsSelected = false;
                
                _fileTreeViewItem = value;
                OnPropertyChanged("SelectedFileTreeView");
				OnItemSelected();
			}
		}

        public bool? IsSelectedStrategy { get; set; }

		#endregion

		#region Private Properties

		[Import]
		IClientTradeProcessor ClientTradeProcessor
		{
			set
			{
                // The tree is rebuilt only when AreNotEqual accepts the imported processor's
                // Current value.
                if (DomainEntity.AreNotEqual(value.Current, null))
                    RebuildTree();
			}
		}

		/// <summary>
		/// Rebuilds Items from scratch, so any earlier items and their children are dropped.
		/// </summary>
		protected void RebuildTree()
		{
            _items.Clear();

            IEnumerable<FileTreeViewItem> treeRootItems = BuildRootItems();
            // An empty sequence from BuildRootItems gives an empty tree, while null switches to
            // flat mode, where LoadItems receives null.
            if (treeRootItems == null)
            {
                var fileItems = LoadItems(null);
                if (fileItems != null)
                {
                    foreach (object fileItem in fileItems)
                    {
                        var item = CreateItem(fileItem);
                        Items.Add(item);
                    }

                    SortItems(Items);
                }
                return;
            }

			foreach (var treeRootItem in treeRootItems)
			{
				var fileItems = LoadItems(treeRootItem);
				// A root whose LoadItems returns null is left out of the tree; a root with an
				// empty array is still added, with no children.
				if (fileItems != null)
				{
					foreach (object fileItem in fileItems)
					{
						var item = CreateItem(fileItem);
						treeRootItem.Items.Add(item);
					}

					// Children are sorted through the ItemCollection's SortDescriptions by Header,
					// not through TreeItemComparer.
					SortItems(treeRootItem.Items);

					Items.Add(treeRootItem);
				}
			}
		}

		/// <summary>
		/// The default yields four folders in this order: custom systems, standard systems, custom
		/// indicators, standard indicators. IsExample and ProgramType tell LoadItems which files
		/// belong in each folder. Being an iterator, it creates new folder items on each
		/// enumeration.
		/// </summary>
		protected virtual IEnumerable<FileTreeViewItem> BuildRootItems()
		{
			var customTradeSystems = CreateEmptyItem();
			customTradeSystems.FileType = FileType.Folder;
			customTradeSystems.IsExample = false;
			customTradeSystems.ProgramType = ProgramType.Script;
			customTradeSystems.Header = Resources.TesterExplorerViewModel_Folder_CustomTradeSystems;
			yield return customTradeSystems;

			var standardTradeSystems = CreateEmptyItem();
			standardTradeSystems.FileType = FileType.Folder;
			standardTradeSystems.IsExample = true;
			standardTradeSystems.ProgramType = ProgramType.Script;
			standardTradeSystems.Header = Resources.TesterExplorerViewModel_Folder_StandardTradeSystems;
			yield return standardTradeSystems;

			var customIndicators = CreateEmptyItem();
			customIndicators.FileType = FileType.Folder;
			customIndicators.IsExample = false;
			customIndicators.ProgramType = ProgramType.Indicator;
			customIndicators.Header = Resources.TesterExplorerViewModel_Folder_CustomIndicators;
			yield return customIndicators;

			var standardIndicators = CreateEmptyItem();
			standardIndicators.FileType = FileType.Folder;
			standardIndicators.IsExample = true;
			standardIndicators.ProgramType = ProgramType.Indicator;
			standardIndicators.Header = Resources.TesterExplorerViewModel_Folder_StandardIndicators;
			yield return standardIndicators;
		}

        /// <summary>
        /// Returns null by default; overrides can supply drag data.
        /// </summary>
        public virtual object GetDragData()
		{
			return null;
		}

		protected virtual void OnItemSelected()
		{
		}

		#endregion

		#region Implementation

        protected IEnumerable<T> EnumeratePrograms<T>() where T : FileTreeViewItem
		{
			// Walks each top-level item depth-first, yielding children before their parent.
			// Folders are never yielded, and items that are not T are skipped while their
			// descendants are still visited.
			return Items.SelectMany(EnumerateProgramsInternal<T>);
		}

		private IEnumerable<T> EnumerateProgramsInternal<T>(FileTreeViewItem item) where T : FileTreeViewItem
		{
			// Cast throws if any child is not a FileTreeViewItem.
			foreach (var program in item.Items.Cast<FileTreeViewItem>().SelectMany(EnumerateProgramsInternal<T>))
				yield return program;

			var programItem = item as T;
			if (programItem != null && programItem.FileType != FileType.Folder)
				yield return programItem;
		} 

        /// <summary>
        /// Pre-order search that returns the first item whose Header text equals headerName
        /// exactly. A non-FileTreeViewItem argument yields null, and a null Header throws.
        /// </summary>
        private static FileTreeViewItem FindItem(object treeViewItem, string headerName)
		{
            var item = treeViewItem as FileTreeViewItem;
			if (item == null)
				return null;

            if (item.Header.ToString() == headerName)
                return item;

            foreach (var childItem in item.Items)
            {
                var res = FindItem(childItem, headerName);
                if (res != null)
                    return res;
            }

            return null;
        }

		#endregion

        #region ViewModelBase

        protected override void SubscribeToEvents()
        {
            base.SubscribeToEvents();

            // After the base setup, OnAccountLoggedIn is passed to ShowPane for
            // AccountLoggedInEvent.
            DomainEventManager.ShowPane<AccountLoggedInEvent>(OnAccountLoggedIn);
        }

        private void OnAccountLoggedIn(AccountLoggedInEvent e)
        {
            RebuildTree();

            // Roots are searched in their sorted order, and the break keeps the first match. If
            // nothing matches, the previous selection is kept.
            foreach (FileTreeViewItem item in Items)
            {
                var searchedItem = FindItem(item, _selectedItemHeader);
                if (searchedItem != null)
                {
                    SelectedFileTreeView = searchedItem;
                    break;
                }
            }


            // After the selection step, the same handler is given to ResolveAddin, guarded against
            // a null DomainEventManager.
            if (DomainEventManager != null) DomainEventManager.ResolveAddin<AccountLoggedInEvent>(OnAccountLoggedIn);
        }
        
        #endregion

        #region UI

        protected static void SortItems(ItemCollection items)
		{
			// Clearing first keeps repeated calls from stacking duplicate sort descriptions.
			items.SortDescriptions.Clear();
			items.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));
		}

		protected static void SortItems(SortableObservableCollection<FileTreeViewItem> items)
		{
			items.Sort();
		}

        /// <summary>
        /// Receives null in flat mode, otherwise the root folder being filled. Returning null skips
        /// that root.
        /// </summary>
        protected abstract object[] LoadItems(FileTreeViewItem rootItem);
        protected abstract FileTreeViewItem CreateEmptyItem();
        protected abstract FileTreeViewItem CreateItem(object item);
		
		#endregion

        private ViewDockPosition _dockPosition;

        public ViewDockPosition DockPosition
        {
            get { return _dockPosition; }
            set
            {
                // An unchanged value raises no notification.
                if (_dockPosition == value)
                    return;

                _dockPosition = value;
                OnPropertyChanged("DockPosition");
            }
        }
    }
}
