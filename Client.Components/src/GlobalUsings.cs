// Types that the files name under other names (their parameter names, the arguments passed for
// them and the comments tell), joined to the declared types as 011 joins them: the domain event
// manager, the trade processor, the instruments processor, the history position processor, the
// system log, the user manager, the repository factory, the program repositories, the user
// interface, and the market watch's signal, settings and log services.
global using IDomainEventManager = Model.IEventManager;
global using IMarkets = Model.IEventManager;
global using ClientTradeProcessor = Model.Client.IClientTradeProcessor;
global using ITradeServerProcessor = Model.Client.IClientTradeProcessor;
global using AccountOptions = Model.Client.IClientTradeProcessor;
global using IHistoryPositionProcessor = Model.Client.IClientHistoryPositionProcessor;
global using IDatabaseHandler = Model.Client.ISystemLog;
global using UserActionLogger = Model.Client.ISystemLog;
global using UserSettings = Model.Client.IUserManager;
global using IRepositoryFactory = Model.ConditionAttributeFunctionType;
global using SubscribeOptions = Model.ConditionAttributeFunctionType;
global using IProgramManagementRepository = Model.Client.IBinariesRepository;
global using MethodScopeFunctionType = Model.Client.IBinariesRepository;
global using SignalDto = Model.Client.Signal;
global using IQuoteEditor = global::Client.Contracts.IUserInterface;
global using NotificationsManager = Model.Client.ISignalsProcessor;
global using ServerModifiableOrderDTO = Model.Client.ClientPosition;
global using WindowCommand = Common.UI.DelegateCommand;

// Types that the files name without importing their namespaces.
global using IImmediateExecutionSettings = global::Client.Contracts.IImmediateExecutionSettings;
global using AccountSelectedEvent = Model.Client.AccountChangedEvent;
global using IClientTradeModel = Model.Client.TradeAccount;
global using ILoginService = Model.Client.IClientLoginService;
global using IPositionProcessor = Model.Client.IClientHistoryPositionProcessor;
global using ChartStyleType = Client.Components.BuilderLayout;
global using MessageBoxFactory = Common.UI.DialogFactory;
global using PopupSignalDto = Model.Client.SoundSignal;
global using EmailSignalDto = Model.Client.EmailSignal;
global using SmsSignalDto = Model.Client.SmsSignal;

// The extension methods of this part (CallerNames), for the files outside its namespace.
global using GarsaVik.Client.Components;
// The market watch's commands and its rows.
global using ClientService = global::Client.Components.MainCommands;
global using MessageBoxWindow = global::Common.UI.MessageBox;
global using UserFavoriteInstrumentType = global::GarsaVik.Client.ViewModel.Market.InstrumentVm;
