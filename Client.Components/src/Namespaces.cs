// Namespaces that files of this part import but that hold no type the part uses.
namespace Client.Localization { }
namespace Model.Client20.DataAccess { }
namespace Model.Client20.Representations { }
namespace GarsaVik.Client.Common.Localization { }
namespace GarsaVik.Client.ClientBase.ViewModel { }
namespace GarsaVik.Client.ViewModel.ViewFactory { }
namespace GarsaVik.Client.ViewModel.Quotes.Grouping { }
namespace GarsaVik.Client.ViewModel.Notifications { }
namespace GarsaVik.Model.Base { }
namespace GarsaVik.Model.Client.Base.Utils { }
namespace GarsaVik.Model.Client.TradeConstructor { }
namespace GarsaVik.Model.Client.Localization { }
namespace GarsaVik.Model.Client.Events { }
namespace GarsaVik.Client.Components.ViewModels.TradeView { }
namespace GarsaVik.Client.Components.Components.TestingStrategies.Logs.Views { }
namespace GarsaVik.Server.DTO { }
namespace GarsaVik.Client.View.Testing { }
