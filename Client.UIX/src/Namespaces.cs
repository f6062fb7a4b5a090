// Namespaces that files of this part import but that hold no type the part uses.
namespace Client.View { }
namespace Client.Localization { }
namespace GarsaVik.Client.DataLayer.Interfaces { }
