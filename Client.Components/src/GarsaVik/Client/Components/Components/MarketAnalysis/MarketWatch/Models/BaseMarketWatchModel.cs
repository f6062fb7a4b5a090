using System;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Windows;
using Client.Chart;
using Client.Components;
using Client.Contracts;
using Model;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.ViewModels;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.Models
{
    /// <summary>
    /// Base MarketWatch model.
    /// </summary>
    /// <typeparam name="TViewModel">View model type that uses this model.</typeparam>
    [DataContract]
    internal abstract class BaseMarketWatchModel<TViewModel> : ViewStateBase<TViewModel>, INotifyPropertyChanged, IDockPositionAware
        where TViewModel : BaseMarketWatchViewModel
    {

        #region Private Fields.

        [DataMember]
        private bool _isLight = true;

        [DataMember]
        private double _scrollVerticalOffset;

        #endregion

        #region Protected Fields.

        protected FrameworkElement View;

        #endregion

        #region Constructor(s).

        protected BaseMarketWatchModel()
            : base(AddinSettings.versionList)
        {
        }

        #endregion


        #region Import(s).

        [Import]
        protected IEventManager DomainEventManager { get; set; }

        [Import]
        protected IInstrumentsVm InstrumentsVm { get; set; }

        [Import]
        protected ConditionAttributeFunctionType RepositoryFactory { get; set; }

        #endregion



        #region Abstract methods.

        protected abstract string Header { get; }

        protected abstract void CreateViewAndViewModel();

        #endregion

        #region Required Overrides.

        public override string Caption
        {
            get
            {
                if (ViewModel == null)
                {
                    return Header;
                }
                DateTime lastUpdateTick = ((BaseMarketWatchViewModel)ViewModel).LastUpdateTick;
                return ControlSet.FreeDatabase(Header, AssistantManager.FreeDatabase(40), OptionsSite.FreeDatabase(ref lastUpdateTick, AssistantManager.FreeDatabase(45), PackageService.FreeDatabase()));
            }
        }

        public override System.Windows.FrameworkElement Control
        {
            get
            {
                if (View != null)
                {
                    return View;
                }
                CreateViewAndViewModel();
                ((BaseMarketWatchViewModel)ViewModel).IsLight = _isLight;
                ((BaseMarketWatchViewModel)ViewModel).ScrollVerticalOffset = _scrollVerticalOffset;
                ((ViewModelBase)ViewModel).PropertyChanged += OnViewModelPropertyChanged;
                PackageHelper.FreeDatabase(InstrumentsVm, OnViewModelPropertyChanged);

                return View;
            }
        }

        protected virtual void OnIsLightChanged(bool isLight)
        {
        }

        protected virtual void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName = TemplateLoader.FreeDatabase(e);
            if (propertyName == null)
                return;

            if (AspectCollection.FreeDatabase(propertyName, AssistantManager.FreeDatabase(62)))
            {
                _isLight = ((BaseMarketWatchViewModel)ViewModel).IsLight;
                OnIsLightChanged(_isLight);
            }
            else if (AspectCollection.FreeDatabase(propertyName, AssistantManager.FreeDatabase(77)))
            {
                _scrollVerticalOffset = ((BaseMarketWatchViewModel)ViewModel).ScrollVerticalOffset;
            }
            else if (AspectCollection.FreeDatabase(propertyName, AssistantManager.FreeDatabase(118)))
            {
                RaisePropertyChanged(AssistantManager.FreeDatabase(147));
            }
        }

        protected override void OnDisposing()
        {
            SymbolInfo.FreeDatabase(InstrumentsVm, OnViewModelPropertyChanged);
            ((ViewModelBase)ViewModel).PropertyChanged -= OnViewModelPropertyChanged;
            base.OnDisposing();
        }

        protected void SetIsLight(bool isLight)
        {
            _isLight = isLight;
        }

        #endregion

        #region Implementation of INotifyPropertyChanged.

        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises the <see cref="PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">The name of the property that was changed.</param>
        [NotifyPropertyChangedInvocatorAttribute]
        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region Dock position.

        private ViewDockPosition _dockPosition;

        /// <summary>
        /// Gets or sets the dock position of the view.
        /// </summary>
        public ViewDockPosition DockPosition
        {
            get
            {
                return _dockPosition;
            }
            set
            {
                if (_dockPosition == value)
                {
                    return;
                }
                _dockPosition = value;
                ((BaseMarketWatchViewModel)ViewModel).DockPosition = _dockPosition;
            }
        }
        #endregion
    }
}
