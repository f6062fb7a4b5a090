// The code annotations ([NotNull], [CanBeNull], [ItemNotNull]) are JetBrains.Annotations'.
global using JetBrains.Annotations;

// Types that the files name under other names (their parameter names and uses tell): the domain
// event manager, the user manager and the user interface the view states import.
global using DomainEventManager = Model.IEventManager;
global using Messenger = Model.IEventManager;
global using UserManager = Model.Client.IUserManager;
global using IUserInterfaceProvider = Client.Contracts.IUserInterface;
// The view models of the chart profiles and of the new tab, under the names their views and
// states use.
global using ClientPanelEditor = Client.UIX.InstrumentSelectorViewModel;
global using ViewItemViewModel = Client.UIX.InstrumentSelectorViewModel;
global using NewTabItemModelsHelper = Client.UIX.NewTabViewModel;
global using ProfileCreationInfo = Client.UIX.CreateProfileViewModel;
global using InstrumentStorage = Model.Client.IInstrumentsProcessor;
global using InstrumentsLoadedMessage = Model.Client.InstrumentsAddedEvent;
global using ApplicationParameters = Model.Client.ISystemLog;
// The command without an argument, under the name the view states use.
global using DelegateCommand = Common.UI.DelegateCommand;
// The window factory of the chart preview and the instrument a drag carries, under the names
// the main window and the chart tab use.
global using Toolbox = Client.Components.ChartPreviewWindowService;
global using InstrumentDto = Model.Client.ClientInstrument;
// The chart's time frame, under the name the time-frame toolbar restores it by.
global using TimeFrame = Client.Contracts.ChartTimeFrame;
// The view model of the tool properties' (style) toolbar, under the name its state imports.
global using IStyleViewModel = Client.Chart.StyleViewModel;
