/*
 * Holds the saved state of a reports tab: a grid layout, a report save folder and a reports state
 * object, all kept as data members. MEF sets the imported services. The first read of Control
 * builds the reports view model through the host, stores it in the imported reports context,
 * initialises it and pushes the saved values into the view model and the toolbar. Two
 * PropertyChanged handlers then copy those values back into the fields when the view model or
 * toolbar reports a matching change, so the next serialization saves the current state.
 * OnDisposing detaches both handlers.
 */
namespace GarsaVik.Client.Components.Models.Reports
{
    #region Using

    using System.ComponentModel;
    using System.ComponentModel.Composition;
    using System.Windows;
    using System.Runtime.Serialization;

    using GarsaVik.Client.LayoutControls.Models.AdvancedGrid;
    using GarsaVik.Client.ViewModel.Market;
    using GarsaVik.Client.ViewModel.Reports;
    using GarsaVik.Client.ViewModel.Trade;
    using GarsaVik.Client.ViewModel.Workspace;
    using GarsaVik.Client.Components.Views.Reports;
    using GarsaVik.Client.Infrastructure;

    using Client.Contracts;
    using ViewModel;

    using IMefHost = global::Client.Contracts.IMefHost;
    using MefHostExtensions = global::Client.Contracts.MefHostExtensions;
    using IUserInterface = global::Client.Contracts.IUserInterface;
    using IEventManager = global::Model.IEventManager;
    using IMathReportProcessor = global::Model.Client.IMathReportProcessor;
    using ISystemLog = global::Model.Client.ISystemLog;
    using IClientTradeProcessor = global::Model.Client.IClientTradeProcessor;
    using IPositionService = global::Model.Client.IPositionService;
    using IUserManager = global::Model.Client.IUserManager;
    using IInstrumentsProcessor = global::Model.Client.IInstrumentsProcessor;
    using IClientLoginService = global::Model.Client.IClientLoginService;
    using IClientHistoryPositionProcessor = global::Model.Client.IClientHistoryPositionProcessor;

    #endregion

    /// <summary>
    /// Модель взаимодействия вкладки с отчетами.
    /// </summary>
    [DataContract]
    internal sealed class ModelReports : ViewStateBase<ReportsVm>
    {
        #region Fields
        /// <summary>
        /// Cached view element; it stays null until Control is first read.
        /// </summary>
        private System.Windows.FrameworkElement _control;
        /// <summary>
        /// Saved grid layout. It is pushed into the view model when Control is built and replaced
        /// whenever the view model reports the matching property change.
        /// </summary>
        [DataMember]
        private GridLayout _gridLayout;

        /// <summary>
        /// Saved report folder. It is pushed into the toolbar when Control is built and refreshed
        /// from the toolbar on its matching property change.
        /// </summary>
        [DataMember]
        private string _reportSaveFolder;

        /// <summary>
        /// Saved reports state. It is passed to the view model's constructor, assigned again after
        /// Init, and refreshed from the view model on change. It is null for an instance that was
        /// never deserialized.
        /// </summary>
        [DataMember]
        private ReportsStateDso _reportsStateDso; 

        private IMefHost _mefHost;
        private IEventManager _domainEventManager;
        private ISystemLog _systemLog;
        private IClientTradeProcessor _clientTradeProcessor;
        private IReportsToolBarVm _reportsToolBarVm;
        private IMathReportProcessor _mathReportProcessor;
        private IPositionService _positionService;
        private IUserInterface _userInterface;
        private TradeVm _tradeVm;
        private IUserManager _userManager;
        private IInstrumentsProcessor _instrumentsProcessor;
        private IClientLoginService _loginService;
        private IReportsContext _reportsContext;
        private IClientHistoryPositionProcessor _clientHistoryPositionProcessor;
        private IInstrumentsVm _instrumentsVm;
        #endregion

        /// <summary>
        /// The caption is supplied by the creator, and Name returns it.
        /// </summary>
        public ModelReports(string caption) : base(global::Client.Components.AddinSettings.versionList)
        {
            this.Caption = caption;
        }

        #region Import
        #region Properties

        [Import]
        private IMefHost MefHost
        {
            get
            {
                return _mefHost;
            }

            set
            {
                _mefHost = value;
            }
        }

        [Import]
        private IEventManager DomainEventManager
        {
            get
            {
                return _domainEventManager;
            }

            set
            {
                _domainEventManager = value;
            }
        }

        [Import]
        private ISystemLog SystemLog
        {
            get
            {
                return _systemLog;
            }

            set
            {
                _systemLog = value;
            }
        }

        [Import]
        private IClientTradeProcessor ClientTradeProcessor
        {
            get
            {
                return _clientTradeProcessor;
            }

            set
            {
                _clientTradeProcessor = value;
            }
        }

        [Import]
        private IReportsToolBarVm ReportsToolBarVm
        {
            get
            {
                return _reportsToolBarVm;
            }

            set
            {
                _reportsToolBarVm = value;
            }
        }

        [Import]
        private IMathReportProcessor MathReportProcessor
        {
            get
            {
                return _mathReportProcessor;
            }

            set
            {
                _mathReportProcessor = value;
            }
        }

        [Import]
        private IPositionService PositionService
        {
            get
            {
                return _positionService;
            }

            set
            {
                _positionService = value;
            }
        }

        [Import]
        private IUserInterface UserInterface
        {
            get
            {
                return _userInterface;
            }

            set
            {
                _userInterface = value;
            }
        }

        /// <summary>
        /// TradeVm and UserManager are internal rather than private, so other code in the assembly
        /// can read or replace them. The values present at the first Control read are the ones
        /// passed to the view model.
        /// </summary>
        [Import]
        internal TradeVm TradeVm
        {
            get
            {
                return _tradeVm;
            }

            set
            {
                _tradeVm = value;
            }
        }

        [Import]
        internal IUserManager UserManager
        {
            get
            {
                return _userManager;
            }

            set
            {
                _userManager = value;
            }
        }

        [Import]
        private IInstrumentsProcessor InstrumentsProcessor
        {
            get
            {
                return _instrumentsProcessor;
            }

            set
            {
                _instrumentsProcessor = value;
            }
        }

        [Import]
        private IClientLoginService LoginService
        {
            get
            {
                return _loginService;
            }

            set
            {
                _loginService = value;
            }
        }

		[Import]
		private IReportsContext ReportsContext
		{
			get
			{
				return _reportsContext;
			}

			set
			{
				_reportsContext = value;
			}
		}

		[Import]
		private IClientHistoryPositionProcessor ClientHistoryPositionProcessor
		{
			get
			{
				return _clientHistoryPositionProcessor;
			}

			set
			{
				_clientHistoryPositionProcessor = value;
			}
		}

		[Import]
		private IInstrumentsVm InstrumentsVm
		{
			get
			{
				return _instrumentsVm;
			}

			set
			{
				_instrumentsVm = value;
			}
		}
        #endregion
        #endregion

        public override string Name
        {
            get
            {
                return this.Caption;
            }
        }

        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                {
                    return _control;
                }

                // The view model comes from the MEF host, with CreateViewModel passed as a
                // delegate.
                var viewModel = MefHostExtensions.FreeComponent<ReportsVm>(MefHost, CreateViewModel);

                // The view model is stored in the imported reports context before Init runs, so
                // the context already holds it when Init is called.
                ReportsContext.ReportsVm = viewModel;
                base.ViewModel = viewModel;

                base.ViewModel.Init();

                // The handler is attached before the saved layout is assigned. If the view model
                // raises PropertyChanged for that assignment, the handler copies its GridLayout
                // back into _gridLayout. A null saved layout is passed through as is.
                base.ViewModel.PropertyChanged += this.OnViewModelPropertyChanged;
                {
                    base.ViewModel.GridLayout = _gridLayout;
                }

                // The saved folder is assigned before the toolbar handler is attached, so that
                // assignment never reaches OnToolBarPropertyChanged.
                ReportsToolBarVm.ReportSaveFolder = _reportSaveFolder;

                ReportsToolBarVm.PropertyChanged += this.OnToolBarPropertyChanged;

                // The state is assigned again after the constructor already received it, and this
                // time the view model's handler is already attached.
                base.ViewModel.ReportsStateDso = _reportsStateDso;

                // The view receives the view model and FakeErrorSender.SendFakeError as a
                // delegate.
                return _control = new ReportsView(base.ViewModel, FakeErrorSender.SendFakeError);
            }
        }

        /// <summary>
        /// Copies one value back from the view model, chosen by the changed property's name. If the
        /// name equals the string from FreeDatabase(2765), the grid layout is copied and the method
        /// returns. If it equals the string from FreeDatabase(3117), the reports state is copied.
        /// Any other name changes nothing.
        /// </summary>
        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName;
            // A null property name is ignored, and every field is left as it was.
            if ((propertyName = e.PropertyName) != null)
            {
                if (propertyName != global::Client.Components.AssistantManager.FreeDatabase(2765))
                {
                    if (propertyName != global::Client.Components.AssistantManager.FreeDatabase(3117))
                    {
                        return;
                    }
                }
                else
                {
                    _gridLayout = base.ViewModel.GridLayout;
                    return;
                }

                _reportsStateDso = base.ViewModel.ReportsStateDso;
            }
        }

        private void OnToolBarPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            string propertyName;
            if ((propertyName = e.PropertyName) != null)
            {
                // Only a name equal to the string from FreeDatabase(3148) refreshes the saved
                // folder; every other name returns without change.
                if (propertyName != global::Client.Components.AssistantManager.FreeDatabase(3148))
                {
                    return;
                }

                _reportSaveFolder = ReportsToolBarVm.ReportSaveFolder;
            }
        }

        protected override void OnDisposing()
        {
            // Detaches the two handlers attached in Control, so later property changes no longer
            // write into this model's fields. This happens before the base disposal runs.
            base.ViewModel.PropertyChanged -= this.OnViewModelPropertyChanged;
            ReportsToolBarVm.PropertyChanged -= this.OnToolBarPropertyChanged;

            base.OnDisposing();
        }

        private ReportsVm CreateViewModel()
        {
            // Arguments go to the ReportsVm constructor in its parameter order. The
            // _reportsStateDso passed here is the value the field holds at the moment of the call.
            return new ReportsVm(this.ClientTradeProcessor, this.DomainEventManager, SystemLog, ReportsToolBarVm, this.MathReportProcessor, this.PositionService, this.UserInterface, this.TradeVm, this.UserManager, this.InstrumentsProcessor, this.LoginService, _reportsStateDso,
                this.ReportsContext, this.ClientHistoryPositionProcessor, this.InstrumentsVm);
        }
    }
}
