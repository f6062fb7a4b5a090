namespace Common.Tools
{
    internal sealed class DomainEventArgsClientScope
    {
        internal static System.ServiceModel.ICommunicationObject FreeComponent<T>(T versionList)
        {
            return (System.ServiceModel.ICommunicationObject)versionList;
        }
    }
}
