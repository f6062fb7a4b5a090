// The code annotations ([NotNull], [CanBeNull]) are JetBrains.Annotations'.
global using JetBrains.Annotations;

// Types that the files name under other names (their parameter names and comments tell): the
// domain event manager, the trade processor, the position service, the instruments processor, the
// history position processor, the system log, the server time, the user manager, the user
// interface, the position, the accounts and their trade conditions.
global using IDomainEventManager = Model.IEventManager;
global using IEventManager = Model.IEventManager;
global using DomainEventManager = Model.IEventManager;
global using IClientTradeProcessor = Model.Client.IClientTradeProcessor;
global using ITradeProcessor = Model.Client.IClientTradeProcessor;
global using ClientTradeProcessorBase = Model.Client.IClientTradeProcessor;
global using ClientTradeProcessor = Model.Client.IClientTradeProcessor;
global using IInstrumentsProcessor = Model.Client.IInstrumentsProcessor;
global using IClientHistoryPositionProcessor = Model.Client.IClientHistoryPositionProcessor;
global using ISystemLog = Model.Client.ISystemLog;
global using IServerTime = Model.Client.IServerTime;
global using IUserProcessingContext = Model.Client.IUserManager;
global using ClientPosition = Model.Client.ClientPosition;
global using ClientOrder = Model.Client.ClientPosition;
global using AccountBase = Model.Client.TradeAccount;
global using ICollateralized = Model.IIdentifiable;
global using ReportPosition = Model.Client.ClientPosition;
global using Position = Model.Client.ClientPosition;
global using ClientInstrument = Model.Client.ClientInstrument;
global using IndicatorBinary = Model.Client.IndicatorBinary;
global using ITradeAccountCommon = Model.Client.TradeAccount;
global using IUserSettingRepositoryView = Model.Client.IUserSettingsRepository;
global using IUserSettingRepository = Model.Client.UserSettingsEntity;
global using Instrument = Model.Instrument;
global using Symbol = Model.Instrument;
global using InstrumentsAddedEvent = Model.Client.InstrumentsAddedEvent;
global using AccountLoggedInEvent = Model.Client.AccountLoggedInEvent;
global using AccountLoggedInDomainEvent = Model.Client.AccountLoggedInEvent;
global using AccountLoggedOutEvent = Model.Client.AccountLoggedOutEvent;
global using ConnectionStatusChanged = Model.Client.ConnectionStatusChanged;
global using SymbolInfoType = Model.Client.TradeAccountType;
global using ISignal = Model.Client.Signal;
global using ISignalEmail = Model.Client.EmailSignal;
global using ISignalSms = Model.Client.SmsSignal;
global using ISignalSound = Model.Client.SoundSignal;
global using ProgramSourceFile = Model.Client.ProgramSourceFile;
global using SourceFile = Model.Client.ProgramSourceFile;
global using UIServices = global::Client.Contracts.IUserInterface;
global using ISettings = global::Client.Contracts.IWindowOrderManagementSettings;
global using IRepositoryFactory = Model.ConditionAttributeFunctionType;
global using IDataRepositoryFactory = Model.ConditionAttributeFunctionType;
global using IPositionBase = Model.BitmapConverterFunctionType;
global using IPosition = Model.Client.ClientPosition;
global using HistoryPosition = Model.Client.IHistoryRecord;
global using DomainEvent = Model.DomainEvent;
global using PositionUpdatedEvent = Model.Client.PositionUpdatedEvent;
global using ITesterRepository = Model.Client.ITesterRepository;
global using ITesterRepositoryFactory = Model.Client.ITesterRepository;
global using IProgramManagementRepository = Model.Client.ITesterRepository;
global using IInstrumentData = Model.Client.ProgramBinary;
global using IOptionsContext = Model.Client.AccountChangedEvent;

// The extension methods that the files call without importing their namespaces.
global using static Model.EventManagerNames;
global using static Model.TradeMath;
global using static Model.Client.UserManagerNames;
global using static Model.Client.SystemLogNames;
global using DelegateCommand = Common.UI.DelegateCommand;
global using RelayCommand = Common.UI.DelegateCommand;
global using MessageBoxFactory = Common.UI.DialogFactory;
global using NetTradeProcessor = Model.Client.NetTradeProcessor;
