// Namespaces that files of this part import but that hold no type the part uses.
namespace GarsaVik.Model.Client.Drawing { }
namespace GarsaVik.Model.Client.Utility { }
namespace GarsaVik.Model.Client.Development.ProgramManagement.Properties { }
namespace GarsaVik.Model.Programming.Indicators.ParameterUtils { }
namespace GarsaVik.Model.Reflection { }
namespace GarsaVik.Model.Marshalling { }
namespace GarsaVik.Model.Utility.Diagnostics { }
namespace GarsaVik.Model.Common.ServiceModel { }
namespace GarsaVik.Model.Component.UI.Model.Protocol { }
namespace GarsaVik.Model.Components.Common { }
namespace GarsaVik.Model.Inspections.Matters.Company { }
namespace GarsaVik.Model.Inspections.Matters.Program { }
namespace GarsaVik.Model.Inspections.Matters.TradingAccount { }
