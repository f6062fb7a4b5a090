using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Common.Tools
{
    public interface IEventQueueFactory<versionList>
    {
        /// <summary>
        /// Returns a IEventQueue for the same type argument.
        /// </summary>
        IEventQueue<versionList> FreeComponent();
    }

}
