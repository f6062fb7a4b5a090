/*
 * Holds the program-management explorer pane and carries two things across sessions: the name of
 * the selected trade system node and which top-level tree items were expanded. Reading Control
 * first builds the view model with the saved name, hooks its property changes and item collection,
 * and wraps it in the view. After that, selection changes update the saved name and a double-click
 * snapshots the expansion flags. The first item change that leaves at least two items applies the
 * saved flags or a default, and the dock position is forwarded to the view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.Serialization;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.ProgramManagement;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.Programming.Common;

namespace GarsaVik.Client.Components.Components.ProgramManagement.Explorer
{
    [DataContract]
    public class ManagementExplorerModel : ViewStateBase<ManagementExplorerViewModel>, global::Client.Contracts.IDockPositionAware
    {
        #region Constants
        
        /// <summary>
        /// Expansion is restored only once this many top-level items are present.
        /// </summary>
        private const int RequiredItemsCount = 2;
        
        #endregion

        #region Fields

        private System.Windows.FrameworkElement _control;

        /// <summary>
        /// Held here and copied into the view model only when the value changes.
        /// </summary>
        private GarsaVik.Client.Contracts.ViewDockPosition _dockPosition;
        #endregion

        #region Constructors

        public ManagementExplorerModel() 
            : base(global::Client.Components.AddinSettings.ID)
        {
        }
        #endregion

        #region Properties

        #region ISupportSerialization Members

        /// <summary>
        /// Header of the selected tree node, given to the view model constructor when the control
        /// is built.
        /// </summary>
        [DataMember]
        private string SelectedTradeSystemName { get; set; }

        /// <summary>
        /// One flag per top-level item, matched to the items by index.
        /// </summary>
        [DataMember]
        private List<bool> IsExpandedList { get; set; }

        #endregion ISupportSerialization Members

        #region MEF Mechanism
        [Import]
        private global::Client.Contracts.IMefHost MefHost { get; set; }

        [Import]
        private global::Model.IEventManager DomainEventManager { get; set; }

        #endregion MEF Mechanism
        #endregion

        #region IViewState Members

        /// <inheritdoc />
        public override string Caption { get { return GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.ProgrammingExplorerFactory_ProgrammingExplorerStrategyView; } }
        
        /// <inheritdoc />
        public override string Name { get { return Caption; } }

        /// <inheritdoc />
        public override System.Windows.FrameworkElement Control
        {
            get
            {
                if (_control != null) return _control;
                ViewModel = new ManagementExplorerViewModel(DomainEventManager, SelectedTradeSystemName);
                ViewModel.PropertyChanged += ViewModelOnPropertyChanged;
                // A one-shot handler: ItemsOnCollectionChanged removes itself once it has applied
                // the expansion state.
                ViewModel.Items.CollectionChanged += ItemsOnCollectionChanged;

                MefHost.ShowResource(ViewModel);

                _control = new ManagementExplorerView(ViewModel);

                ((System.Windows.Controls.Control)_control).MouseDoubleClick += SaveExpandedStates;
                return _control;
            }

        }

        private void ViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The string from AssistantManager names the watched property; the selected node's
            // Header must be a string, or the cast throws.
            if (e.PropertyName == global::Client.Components.AssistantManager.FreeDatabase(1177))
                if (ViewModel.SelectedFileTreeView != null)
                    SelectedTradeSystemName = (string)ViewModel.SelectedFileTreeView.Header;
        }

        private void SaveExpandedStates(object sender, System.Windows.RoutedEventArgs e)
        {
            IsExpandedList = new List<bool>();
            foreach (var item in ViewModel.Items)
                IsExpandedList.Add(item.IsExpanded);
        }

        private void ItemsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {

            if (ViewModel.Items.Count < RequiredItemsCount)
                return;
            // Saved flags are applied by index up to the shorter list, so three saved flags and
            // two items set only the first two items. Without saved flags, only the item whose
            // header matches the standard trade systems folder text is expanded.
            if (IsExpandedList != null && IsExpandedList.Count > 0)
                for (int i = 0; i < IsExpandedList.Count && i < ViewModel.Items.Count; i++)
                    ViewModel.Items[i].IsExpanded = IsExpandedList[i];
            else
                foreach (var item in ViewModel.Items)
                    item.IsExpanded = item.Header.ToString() == GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.ManagementExplorerViewModel_Folder_StandardTradeSystems;

            // Unsubscribing after the first restore keeps later item changes from overriding what
            // the user expanded.
            ViewModel.Items.CollectionChanged -= ItemsOnCollectionChanged;
        }

        protected override void OnDisposing()
        {
            if (ViewModel != null)
                ViewModel.PropertyChanged -= ViewModelOnPropertyChanged;
            base.OnDisposing();
        }
        #endregion IViewState Members

        #region ViewDockPosition Members

        /// <inheritdoc />
        public GarsaVik.Client.Contracts.ViewDockPosition DockPosition
        {
            get { return _dockPosition; }
            set
            {
                // Setting a different value dereferences ViewModel, so Control must have been read
                // first.
                if (_dockPosition == value)
                    return;
                _dockPosition = value;
                ViewModel.DockPosition = _dockPosition;
            }
        }

        #endregion ViewDockPosition Members
    }
}
