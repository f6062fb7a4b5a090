/*
 * Returns the current WCF OperationContext, which is null when the code runs outside a service
 * operation.
 */
namespace Common.Tools
{
    internal sealed class GroupQueueClientScope
    {
        internal static readonly GroupQueueClientScope versionList;

        internal static System.ServiceModel.OperationContext FreeDatabase()
        {
            return System.ServiceModel.OperationContext.Current;
        }
    }
}
