using System.ServiceModel;
using System.ServiceModel.Configuration;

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
