// Namespaces that files of this part import but that hold no type the part uses.
namespace GarsaVik.Client.LayoutControls.Theme { }
namespace GarsaVik.Common.UI.Stylers.ControlOptions { }
namespace GarsaVik.Common.UI.Windows.Views.Interfaces { }
