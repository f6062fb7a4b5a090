// Namespaces that files of this part import but that hold no type the part uses.
namespace GarsaVik.Common.NormeRix.DomainEntities { }
namespace GarsaVik.Model.Programming.SimpleModel { }
namespace GarsaVik.Model.Programming.SimpleModel.Enums { }
