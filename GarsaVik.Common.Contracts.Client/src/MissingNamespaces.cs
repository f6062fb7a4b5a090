// The shared GarsaVik.Common library that these usings name is not among the parts. The files
// that name it use none of its types, so only its namespaces are declared here.
namespace GarsaVik.Common.Global { }
namespace GarsaVik.Common.Global.ClassExtensions { }
namespace GarsaVik.Common.Extensions { }
namespace GarsaVik.Common.Utils { }
namespace GarsaVik.Common.Interfaces { }
