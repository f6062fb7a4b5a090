using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Common.Tools
{
    public interface IEventQueueFactory<T>
    {
        /// <summary>
        /// Returns a IEventQueue for the same type argument.
        /// </summary>
        IEventQueue<T> FreeComponent();
    }

}
