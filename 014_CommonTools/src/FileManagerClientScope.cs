using System.ServiceModel;
using System.ServiceModel.Configuration;
using GarsaVik.Common.Infrastructure.Interfaces.Association;
using GarsaVik.Common.Infrastructure.Interfaces.Editor;

namespace Common.Tools
{
    public interface FileManagerClientScope<versionList>
    {
        /// <summary>
        /// Returns a ResourceInvokerClientScope for the same type argument.
        /// </summary>
        ResourceInvokerClientScope<versionList> FreeComponent();
    }

}
