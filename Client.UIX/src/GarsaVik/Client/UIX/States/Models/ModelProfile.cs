/*
 * Keeps the saved state of one layout profile: up to six panels arranged by a Profile value, their
 * grid layout and a caption, and turns them into a ProfileView on request. The constructor always
 * creates the left-top panel and then the panels the chosen Profile needs, filling each from the
 * matching slot of the viewStates argument. The Control getter builds the LayoutGridEditor once
 * from those panels. From then on, changes to its GridLayout are copied back into a field that
 * gets serialized. Activate and Deactivate pass tab activation on to the panels and pick the
 * focused panel's chart as the active chart.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using Client.Contracts;
using Client.UIX;
using Client.UIX.ViewModels.Editors;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls.Models.AdvancedGrid;
using GarsaVik.Client.UIX.States.Views;
using GarsaVik.Client.ViewModel.AdditionsToChart;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using Model;

namespace GarsaVik.Client.UIX.States.Models
{
    /// <summary>
    /// A profile view state whose own view model is a LayoutGridEditor; its panels are
    /// ModelProfileItem children held both in the slot fields below and in the base child list.
    /// </summary>
    [DataContract]
    internal sealed class ModelProfile : ViewStateBase<LayoutGridEditor>, IActivatableViewState
    {
        /// <summary>
        /// Not a DataMember, so deserialization leaves it unset; it is only passed on to the panels
        /// the constructor creates.
        /// </summary>
        private readonly DomainEventManager _domainEventManager;

        /// <summary>
        /// The layout kind; the constructor's switch uses it to decide which panel slots are
        /// filled, and the editor receives it in Control.
        /// </summary>
        [DataMember]
        internal readonly Profile Profile;

        /// <summary>
        /// Starts unset and is kept in step with the editor by OnViewModelPropertyChanged, so a
        /// serialized profile keeps the user's grid sizing and hands it back to the editor in
        /// Control.
        /// </summary>
        [DataMember]
        private GridLayout _gridLayout;

        /// <summary>
        /// Panel slots named by grid position; only the left-top slot is always set, and Control
        /// maps each null slot to null content.
        /// </summary>
        [DataMember]
        private IViewState _leftTopViewState;

        [DataMember]
        private IViewState _leftBottomViewState;

        [DataMember]
        private IViewState _centerBottomViewState;

        [DataMember]
        private IViewState _centerTopViewState;

        [DataMember]
        private IViewState _rightBottomViewState;

        [DataMember]
        private IViewState _rightTopViewState;

        [DataMember]
        private string _caption;

        /// <summary>
        /// Built once by Control; not serialized, so a deserialized profile rebuilds its view the
        /// first time Control is read.
        /// </summary>
        private FrameworkElement _control;

        /// <summary>
        /// viewStates holds saved panel contents by position: index 0 goes to the left-top panel,
        /// and indexes 1 and up go to the other panels in the order each case below creates them.
        /// Missing or null entries leave that panel empty and in edit mode.
        /// </summary>
        public ModelProfile([NotNull] Profile profile, string caption, [NotNull] IInstrumentsVm instrumentsVm,
                            [NotNull] IUserInterfaceProvider userInterfaceProvider,
                            [NotNull] IChartViewManager chartViewManager,
                            [NotNull] DomainEventManager domainEventManager,
                            [NotNull, ItemNotNull] params IViewState[] viewStates)
            : base(null)
        {
            Profile = profile;
            _caption = caption;
            ChartViewManager = chartViewManager;
            _domainEventManager = domainEventManager;
            // The left-top panel is the only one created as selected (last argument true). It is
            // therefore the panel whose chart Control and Activate make active before the user
            // picks another.
            _leftTopViewState = new ModelProfileItem(Resources.RtJournalItemLeftTopCaption, instrumentsVm,
                                                     userInterfaceProvider, ChartViewManager,
                                                     _domainEventManager, true);
            // Each panel is filled before it is added to this profile, so the base child list
            // holds panels in creation order: left-top first, then the case's panels in their
            // viewStates index order.
            AddChildViewState(viewStates, _leftTopViewState, 0);
            Add(_leftTopViewState);

            // A Profile value with no case here leaves a profile with only the left-top panel.
            switch (Profile)
            {
                case Profile.LeftTop:
                    _centerTopViewState = new ModelProfileItem(Resources.RtJournalItemCenterTopCaption, instrumentsVm,
                                                               userInterfaceProvider, ChartViewManager,
                                                               _domainEventManager);
                    AddChildViewState(viewStates, _centerTopViewState, 1);
                    Add(_centerTopViewState);
                    break;

                case Profile.LeftDouble:
                    _leftBottomViewState = new ModelProfileItem(Resources.RtJournalItemCenterTopCaption, instrumentsVm,
                                                                userInterfaceProvider, ChartViewManager,
                                                                _domainEventManager);
                    AddChildViewState(viewStates, _leftBottomViewState, 1);
                    Add(_leftBottomViewState);
                    break;

                // These two profiles share one shape: a center-top panel from index 1 and a
                // left-bottom panel from index 2.
                case Profile.LeftTopHorizontalDouble:
                case Profile.Left4:
                    _centerTopViewState = new ModelProfileItem(Resources.RtJournalItemCenterTopCaption, instrumentsVm,
                                                               userInterfaceProvider, ChartViewManager,
                                                               _domainEventManager);
                    AddChildViewState(viewStates, _centerTopViewState, 1);
                    _leftBottomViewState = new ModelProfileItem(Resources.RtJournalItemCenterBottomCaption,
                                                                instrumentsVm, userInterfaceProvider, ChartViewManager,
                                                                _domainEventManager);
                    AddChildViewState(viewStates, _leftBottomViewState, 2);
                    Add(_centerTopViewState);
                    Add(_leftBottomViewState);
                    break;

                case Profile.LeftDoubleHorizontalDouble:
                    _leftBottomViewState = new ModelProfileItem(Resources.RtJournalItemCenterTopCaption, instrumentsVm,
                                                                userInterfaceProvider, ChartViewManager,
                                                                _domainEventManager);
                    AddChildViewState(viewStates, _leftBottomViewState, 1);
                    _centerBottomViewState = new ModelProfileItem(Resources.RtJournalItemCenterBottomCaption,
                                                                  instrumentsVm, userInterfaceProvider,
                                                                  ChartViewManager, _domainEventManager);
                    AddChildViewState(viewStates, _centerBottomViewState, 2);
                    Add(_leftBottomViewState);
                    Add(_centerBottomViewState);
                    break;

                case Profile.Left2Horizontal:
                    _centerTopViewState = new ModelProfileItem(Resources.RtJournalItemCenterTopCaption, instrumentsVm,
                                                               userInterfaceProvider, ChartViewManager,
                                                               _domainEventManager);
                    AddChildViewState(viewStates, _centerTopViewState, 1);
                    _centerBottomViewState = new ModelProfileItem(Resources.RtJournalItemCenterBottomCaption,
                                                                  instrumentsVm, userInterfaceProvider,
                                                                  ChartViewManager, _domainEventManager);
                    AddChildViewState(viewStates, _centerBottomViewState, 2);
                    Add(_centerTopViewState);
                    Add(_centerBottomViewState);
                    break;

                // Three extra panels from indexes 1 to 3, added in the same order as they are
                // filled.
                case Profile.LeftTopHorizontalTripleTop:
                    _centerTopViewState = new ModelProfileItem(Resources.RtJournalItemCenterTopCaption, instrumentsVm,
                                                               userInterfaceProvider, ChartViewManager,
                                                               _domainEventManager);
                    AddChildViewState(viewStates, _centerTopViewState, 1);
                    _leftBottomViewState = new ModelProfileItem(Resources.RtJournalItemCenterBottomCaption,
                                                                instrumentsVm, userInterfaceProvider, ChartViewManager,
                                                                _domainEventManager);
                    AddChildViewState(viewStates, _leftBottomViewState, 2);
                    _centerBottomViewState = new ModelProfileItem(Resources.RtJournalItemRightBottomCaption,
                                                                  instrumentsVm, userInterfaceProvider,
                                                                  ChartViewManager, _domainEventManager);
                    AddChildViewState(viewStates, _centerBottomViewState, 3);
                    Add(_centerTopViewState);
                    Add(_leftBottomViewState);
                    Add(_centerBottomViewState);
                    break;

                // The largest layout: five extra panels from indexes 1 to 5, giving six panels in
                // all with left-top, and all six slot fields set.
                case Profile.LeftRight:
                    _centerTopViewState = new ModelProfileItem(Resources.RtJournalItemCenterTopCaption, instrumentsVm,
                                                               userInterfaceProvider, ChartViewManager,
                                                               _domainEventManager);
                    AddChildViewState(viewStates, _centerTopViewState, 1);
                    _rightTopViewState = new ModelProfileItem(Resources.RtJournalItemCenterBottomCaption, instrumentsVm,
                                                              userInterfaceProvider, ChartViewManager,
                                                              _domainEventManager);
                    AddChildViewState(viewStates, _rightTopViewState, 2);
                    _leftBottomViewState = new ModelProfileItem(Resources.RtJournalItemRightBottomCaption,
                                                                instrumentsVm, userInterfaceProvider, ChartViewManager,
                                                                _domainEventManager);
                    AddChildViewState(viewStates, _leftBottomViewState, 3);
                    _centerBottomViewState = new ModelProfileItem(Resources.RtJournalItemRightTopCaption,
                                                                  instrumentsVm, userInterfaceProvider,
                                                                  ChartViewManager, _domainEventManager);
                    AddChildViewState(viewStates, _centerBottomViewState, 4);
                    _rightBottomViewState = new ModelProfileItem(Resources.RtJournalItemRightBottom2Caption,
                                                                 instrumentsVm, userInterfaceProvider, ChartViewManager,
                                                                 _domainEventManager);
                    AddChildViewState(viewStates, _rightBottomViewState, 5);
                    Add(_centerTopViewState);
                    Add(_rightTopViewState);
                    Add(_leftBottomViewState);
                    Add(_centerBottomViewState);
                    Add(_rightBottomViewState);
                    break;
            }
        }

        /// <summary>
        /// Also set directly by the constructor. Activate checks it for null before clearing the
        /// active chart.
        /// </summary>
        [Import]
        private IChartViewManager ChartViewManager { get; set; }

        public bool IsEditMode { get; set; }

        /// <summary>
        /// Moves the saved child at viewStateIndex into a freshly created panel and switches that
        /// panel out of edit mode. For example, with three saved states and index 3, the count
        /// check fails and the panel stays empty and editable. The cast assumes parentViewState is
        /// a ModelProfileItem, which holds for every call in the constructor.
        /// </summary>
        private static void AddChildViewState(IList<IViewState> viewStates, IViewState parentViewState,
                                              int viewStateIndex)
        {
            if (viewStates.Count > viewStateIndex
                && viewStates[viewStateIndex] != null)
            {
                parentViewState.Add(viewStates[viewStateIndex]);
                ((ModelProfileItem)parentViewState).EditMode = false;
            }
        }

        public override string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// Built lazily and cached in _control, so the editor, its PropertyChanged subscription and
        /// the panels' own controls are created only on the first read.
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                {
                    return _control;
                }

                // Reading each panel's Control here builds that panel's view as well. For the
                // selected left-top panel holding a chart, this also makes that chart the active
                // one.
                ViewModel = new LayoutGridEditor
                {
                    Profile = Profile,
                    GridLayout = _gridLayout,
                    LeftTopContent = _leftTopViewState.Control,
                    LeftBottomContent = _leftBottomViewState != null
                                                ? _leftBottomViewState.Control
                                                : null,
                    CenterBottomContent = _centerBottomViewState != null
                                                  ? _centerBottomViewState.Control
                                                  : null,
                    CenterTopContent = _centerTopViewState != null
                                                 ? _centerTopViewState.Control
                                                 : null,
                    RightTopContent = _rightTopViewState != null
                                                  ? _rightTopViewState.Control
                                                  : null,
                    RightBottomContent = _rightBottomViewState != null
                                                     ? _rightBottomViewState.Control
                                                     : null
                };

                // Lets OnViewModelPropertyChanged copy grid layout edits back into _gridLayout.
                // OnDisposing removes the handler.
                ViewModel.PropertyChanged += OnViewModelPropertyChanged;
                _control = new ProfileView(ViewModel);
                return _control;
            }
        }

        /// <summary>
        /// Makes the focused panel's chart active, or clears the active chart when no panel is
        /// focused. For example, if the panel numbered 2 is focused, GetFocusedItemIndex gives 1
        /// and ChildViewList[1] is activated.
        /// </summary>
        public void Activate()
        {
            int focusedViewStateIndex = GetFocusedItemIndex();
            // An index of -1 always passes this check. Only a focused index past the end of the
            // list skips activation altogether.
            if (ChildViewList.Count > focusedViewStateIndex)
            {
                // Reading Control here makes sure the profile and all its panels have their views
                // built before any panel is activated.
                if (Control != null)
                {
                    if (focusedViewStateIndex >= 0)
                    {
                        var viewState = ChildViewList[focusedViewStateIndex] as IActivatableViewState;
                        if (viewState != null)
                        {
                            viewState.Activate();
                        }
                    }
                    else
                    {
                        if (ChartViewManager != null)
                        {
                            ChartViewManager.ActiveChartView = null;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Marks every activatable child as no longer on the active tab. For ModelProfileItem
        /// children this stops them from taking or dropping selection as the active chart changes.
        /// </summary>
        public void Deactivate()
        {
            foreach (IViewState viewState in ChildViews)
            {
                var activatable = viewState as IActivatableViewState;
                if(activatable != null)
                {
                    activatable.Deactivate();
                }
            }
        }

        /// <summary>
        /// Reading this property always throws NotSupportedException; the profile's focus is worked
        /// out through GetFocusedItemIndex instead.
        /// </summary>
        public bool IsFocused
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Returns the focused panel's Number minus one, or -1 when no panel is focused. For
        /// example, a focused panel numbered 3 gives index 2. This index matches the panel's
        /// position in ChildViewList only while panels are added in numbering order.
        /// </summary>
        private int GetFocusedItemIndex()
        {
            foreach (IViewState viewState in ChildViewList)
            {
                var itemViewState = viewState as ModelProfileItem;

                if (itemViewState != null)
                {
                    if (itemViewState.IsFocused)
                    {
                        return itemViewState.Number - 1;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// The name is compared with a resource string, so renaming the editor's property needs
        /// that resource kept in step.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if(e.PropertyName == Resources.LayoutGridEditorGridLayoutProperty)
            {
                _gridLayout = ViewModel.GridLayout;
            }
        }

        /// <summary>
        /// Detaches from the editor before the base class runs its own disposal.
        /// </summary>
        protected override void OnDisposing()
        {
            ViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            base.OnDisposing();
        }
    }
}
