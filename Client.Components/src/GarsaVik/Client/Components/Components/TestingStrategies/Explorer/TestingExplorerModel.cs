/*
 * Builds the tree explorer panel for testing the first time Control is read, and keeps two pieces
 * of tree state across data contract serialization: the header of the last selected item and the
 * expanded flag of each top-level item. Control creates the view model from the saved selection,
 * hooks its PropertyChanged and Items.CollectionChanged events, wraps it in a FileExplorerView and
 * attaches a context menu taken from the view's resources. Each left mouse button release saves
 * the expanded flags. They are applied once, when the tree first holds at least four items.
 * DockPosition is forwarded to the view model.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GarsaVik.Client.ViewModel;
using Client.Components;
using Client.Contracts;
using GarsaVik.Client.View.Programming;
using GarsaVik.Client.ViewModel.Programming.Common;
using GarsaVik.Client.ViewModel.Testing;
using Model;
using Model.Client;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.Contracts;
using System.Runtime.Serialization;

namespace GarsaVik.Client.Components.Components.TestingStrategies.Explorer
{
    [DataContract]
    public class TestingExplorerModel : ViewStateBase<TestingExplorerViewModel>, IDockPositionAware
    {
        #region Constants
        private const int RootItemsCount = 4;
        #endregion

        #region Fields
        private FrameworkElement _control;
        private ViewDockPosition _dockPosition;
        /// <summary>
        /// One flag per item of ViewModel.Items, in the same order. It is null until the first
        /// mouse release or deserialization.
        /// </summary>
        private List<Boolean> _isExpandedList;
        /// <summary>
        /// Header text of the last selected tree item. It is passed to the view model when Control
        /// is built, so a value restored before the first read of Control selects that item again.
        /// </summary>
        private string _selectedTradeSystemName;
        #endregion

        #region Import Mef-components

        /// <summary>
        /// Диалоговый хост.
        /// </summary>
        [Import]
        private IMefHost MefHost { get; set; }

        /// <summary>
        /// Класс доступа к данным.
        /// </summary>
        [Import]
        private IEventManager DomainEventManager { get; set; }

        /// <summary>
        /// Журнал.
        /// </summary>
        [Import]
        private ISystemLog SystemLog { get; set; }

        [Import]
        public IInstrumentsProcessor InstrumentsProcessor { get; set; }
        #endregion

        #region Constructor
        public TestingExplorerModel()
            : base(AddinSettings.AddinName)
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Private DataMember properties are still written and read by the data contract
        /// serializer, so both values persist with the panel state.
        /// </summary>
        [DataMember]
        private string SelectedTradeSystemName
        {
            get { return _selectedTradeSystemName; }
            set { _selectedTradeSystemName = value; }
        }

        [DataMember]
        private List<Boolean> IsExpandedList
        {
            get { return _isExpandedList; }
            set { _isExpandedList = value; }
        }

        public override string Caption
        {
            get
            {
                // Same expression as TestingExplorerModelFactory.Caption, so the factory and the
                // panel show the same title.
                return AssistantManager.FreeDatabase(3110) + Resources.ProgrammingExplorerFactory_ProgrammingExplorerStrategyView;
            }
        }

        public override string Name
        {
            get { return Caption; }
        }

        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                    return _control;

                ViewModel = new TestingExplorerViewModel(DomainEventManager, _selectedTradeSystemName,
                    SystemLog, InstrumentsProcessor);
                // Запоминаем выбранную Ts.
                ViewModel.PropertyChanged += RememberSelectedTradeSystem;
                // Востанавливаем состояния ветвей дерева ТС/фунционала.
                ViewModel.Items.CollectionChanged += RestoreExpandedStates;
                // The handlers are attached before ShowResource, so changes made from here on
                // reach them.
                MefHost.ShowResource(ViewModel);

                _control = new FileExplorerView(ViewModel);

                // Добавляем контектное меню для управления деревом ТС/фунционала.
                object control = _control.Resources[AssistantManager.FreeDatabase(5409)];
                if (control != null)
                {
                    ContextMenu contextMenu = control as ContextMenu;
                    // The menu is given to ViewCollection.SortProcess together with the view model
                    // before it is attached to the view.
                    ViewCollection.SortProcess(contextMenu, ViewModel);
                    _control.ContextMenu = contextMenu;
                }

                // Регистрируем событие измения состояния ветвей дерева.
                _control.MouseLeftButtonUp += new MouseButtonEventHandler(SaveExpandedStates);

                return _control;
            }
        }

        #endregion



        #region Methods
        /// <summary>
        /// Reacts only to the property whose name is looked up by number. Header is stored only
        /// when it is a string; otherwise null is saved.
        /// </summary>
        private void RememberSelectedTradeSystem(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == AssistantManager.FreeDatabase(1177))
            {
                //Запоминаем выбранную Ts.
                if (ViewModel.SelectedFileTreeView != null)
                    SelectedTradeSystemName = ViewModel.SelectedFileTreeView.Header as string;
            }
        }

        /// <summary>
        /// Runs on every left mouse button release anywhere on the view and rebuilds the list from
        /// scratch. It records only top-level items, not nested ones.
        /// </summary>
        private void SaveExpandedStates(Object sender, RoutedEventArgs e)
        {
            IsExpandedList = new List<Boolean>();
            foreach (FileTreeViewItem item in ViewModel.Items)
            {
                IsExpandedList.Add(item.IsExpanded);
            }
        }

        private void RestoreExpandedStates(Object sender, NotifyCollectionChangedEventArgs e)
        {
            // Items arrive in several notifications. Until there are four, the handler returns and
            // stays subscribed.
            if (ViewModel.Items.Count < 4)
                return;

            if (_isExpandedList != null && _isExpandedList.Count > 0)
            {
                // Saved flags are applied by index. With two saved flags and five items, the first
                // two are set and the other three are left as they are.
                for (Int32 i = 0; i < IsExpandedList.Count; ++i)
                {
                    ViewModel.Items[i].IsExpanded = IsExpandedList[i];
                }
            }
            else
                foreach (FileTreeViewItem item in ViewModel.Items)
                {
                    // With no saved state, only the standard trade systems and standard indicators
                    // folders start expanded. They are matched by the localized text of Header.
                    item.IsExpanded = item.Header.ToString() == Resources.TesterExplorerViewModel_Folder_StandardTradeSystems
                                      || item.Header.ToString() == Resources.TesterExplorerViewModel_Folder_StandardIndicators;
                }

            // Unsubscribing makes the restore run once, so later changes to the collection don't
            // override expansions the user has made.
            ViewModel.Items.CollectionChanged -= RestoreExpandedStates;
        }

        protected override void OnDisposing()
        {
            base.OnDisposing();
            // Запоминаем выбранную Ts.
            ViewModel.PropertyChanged -= RememberSelectedTradeSystem;
            // A new delegate with the same target and method equals the one added, so this removes
            // the handler attached in Control.
            _control.MouseLeftButtonUp -= new MouseButtonEventHandler(SaveExpandedStates);
        }

        #endregion

        /// <summary>
        /// Получает или задает положение панели
        /// </summary>
        public ViewDockPosition DockPosition
        {
            get { return _dockPosition; }
            set
            {
                // Setting the same value does nothing. A new value is also passed to the view
                // model.
                if (_dockPosition == value) return;

                _dockPosition = value;
                ViewModel.DockPosition = _dockPosition;
            }
        }

    }
}
