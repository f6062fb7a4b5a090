/*
 * Provides the programming-explorer panel model. On first access to Control, it builds the view
 * model from the persisted trade-system name and subscribes to selection and item-collection
 * changes. It then shows the view model through the host, creates the file explorer view, attaches
 * the context menu, and saves the expand state on tree-item double clicks. RebuildTreeView applies
 * the saved or default expand state once the item list reaches its threshold, then detaches
 * itself. DockPosition changes are forwarded to the view model.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GarsaVik.Client.View.Programming;
using GarsaVik.Client.ViewModel.Programming;
using GarsaVik.Client.ViewModel.Programming.Common;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Workspace;
using Client.Contracts;
using System.Runtime.Serialization;
using GarsaVik.Client.ViewModel;
using System.Collections.Specialized;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Programming;
using Model;
using Model.Client;
using Model.Client20.DataAccess;


namespace GarsaVik.Client.Components.Models.Programming
{
    [DataContract]
	public class ModelProgrammingExplorer : ViewStateBase<ProgrammingExplorerViewModel>, IDockPositionAware
    {
        #region Contsants

        /// <summary>
        /// RebuildTreeView waits for this many top-level items. For example, with 3 items it
        /// returns and stays subscribed, while at 4 items it applies the expand state and detaches.
        /// </summary>
        private const int CountForFirstExpand = 4;

        #endregion

        #region Variables

        private FrameworkElement _control;

        private ViewDockPosition _viewDockPosition;

        #endregion

        #region Persist fields

        [DataMember]
        private string SelectedTradeSystemName { get; set; }

        [DataMember]
        private List<bool> IsExpandedList { get; set; }

        #endregion

        #region .ctor

        /// <summary>
        /// The base receives the add-in's MiscSettings.
        /// </summary>
        public ModelProgrammingExplorer() : base(global::Client.Components.AddinSettings.MiscSettings)
        {
        }
        #endregion

        #region Imported

        [Import]
        private IMefHost MefHost { get; set; }

        [Import]
        private IDomainEventManager DomainEventManager { get; set; }

        [Import]
        private IDatabaseHandler SystemLog { get; set; }

        #endregion

        #region Properties

        public override string Caption
        {
            get { return GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.ProgrammingExplorerFactory_ProgrammingExplorerStrategyView; }
        }

        public override string Name
        {
            get { return Caption; }
        }

        public override FrameworkElement Control
        {
            get
            {
                // Everything below runs once, and later reads return the cached view.
                if (_control == null)
                {
                    ViewModel = new ProgrammingExplorerViewModel(DomainEventManager, SelectedTradeSystemName, SystemLog);
                    ViewModel.PropertyChanged +=
                        DisableNewDeleteFileCommand;

                    // RebuildTreeView removes this subscription itself after it has run once.
                    ViewModel.Items.CollectionChanged += RebuildTreeView;

                    
                    MefHost.ShowResource(ViewModel);

                    _control = new FileExplorerView(ViewModel);

                    // The ResourceDictionary indexer returns null for a missing key, so the
                    // context menu is optional.
                    var menu = _control.Resources["TesterExplorerPopupContextMenu"];
                    if (menu != null)
                    {
                        var contextMenu = (System.Windows.Controls.ContextMenu)menu;
                        // The menu's DataContext is set to the view model so its bindings resolve
                        // against that view model.
                        contextMenu.DataContext = ViewModel;
                        _control.ContextMenu = contextMenu;
                    }
                    // Each time this event reaches the view, the current expand flags are captured
                    // into IsExpandedList.
                    _control.AddHandler(System.Windows.Controls.TreeViewItem.MouseDoubleClickEvent, new MouseButtonEventHandler(SaveExpandedState));
                }
                return _control;
            }
        }

        private void SaveExpandedState(object sender, RoutedEventArgs e)
        {
            // The list is replaced rather than appended to, giving one flag per current top-level
            // item in order.
            IsExpandedList = new List<bool>();
            foreach (var treeViewItem in ViewModel.Items)
            {
                IsExpandedList.Add(treeViewItem.IsExpanded);
            }
        }

        private void RebuildTreeView(object sender, NotifyCollectionChangedEventArgs eventArgs)
        {
            // The early return keeps the subscription, so later collection changes retry until the
            // threshold is met.
            if (ViewModel.Items.Count < CountForFirstExpand)
            {
                return;
            }

            // Saved flags are applied by index. For example, a saved list of [true, false] with 5
            // items sets items 0 and 1 and leaves items 2 to 4 as they were.
            if (IsExpandedList != null)
            {
                if (IsExpandedList.Count > 0)
                {
                    for (int i = 0; i < IsExpandedList.Count; i++)
                    {
                        ViewModel.Items[i].IsExpanded = IsExpandedList[i];
                    }
                    ViewModel.Items.CollectionChanged -= RebuildTreeView;
                    return ;
                }
            }

			// When no saved flags exist, only the two standard folders are expanded, matched by
			// their localized names.
			foreach (var treeViewItem in ViewModel.Items)
			{
				treeViewItem.IsExpanded = (treeViewItem.Name.Equals(GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_StandardTradeSystems))
					|| (treeViewItem.Name.Equals(GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.TesterExplorerViewModel_Folder_StandardIndicators));
			}
            // The handler is detached so the default expand state is applied only once.
            ViewModel.Items.CollectionChanged -= RebuildTreeView;
        }

        /// <summary>
        /// Reacts only to SelectedFileTreeView notifications. The selected item is cast to
        /// SourceTreeViewItem, so any other selection type throws here.
        /// </summary>
        private void DisableNewDeleteFileCommand(object sender, PropertyChangedEventArgs eventArgs)
        {
            if (eventArgs.PropertyName.Equals(ViewModel.GetName(() => ViewModel.SelectedFileTreeView)))
            {
                if (ViewModel != null)
                {
                    if (ViewModel.SelectedFileTreeView != null)
                    {
                        // Only items with a source file update the name. Selecting something
                        // without one keeps the previous name.
                        if (((SourceTreeViewItem)ViewModel.SelectedFileTreeView).SourceFile != null)
                        {
                            if (ViewModel == null || ((SourceTreeViewItem)ViewModel.SelectedFileTreeView).SourceFile == null) return;
                            SelectedTradeSystemName = ((SourceTreeViewItem)ViewModel.SelectedFileTreeView).SourceFile.Name;
                        }
                    }
                }
            }
        }

        protected override void OnDisposing()
        {
            // RemoveHandler works with a new delegate because delegates compare equal by target
            // and method. Both ViewModel and _control come from the Control getter.
            base.OnDisposing();
            ViewModel.PropertyChanged -=
                    DisableNewDeleteFileCommand;
            _control.RemoveHandler(System.Windows.Controls.TreeViewItem.MouseDoubleClickEvent, new MouseButtonEventHandler(SaveExpandedState));
        }
        #endregion

        #region IDockPositionAware Members

        public ViewDockPosition DockPosition
        {
            get
            {
                return _viewDockPosition;
            }
            set
            {
                // An unchanged value returns early, so the view model is not updated again.
                if (_viewDockPosition == value)
                {
                    return;
                }
                _viewDockPosition = value;
                // The new position is forwarded to the view model created in Control.
                ViewModel.DockPosition = _viewDockPosition;
            }
        }
        #endregion
    }
}
