namespace Common.Tools
{
    internal sealed class DomainQueueClientScope
    {
        internal static GarsaVik.Common.Contracts.Client.Errors.ExceptionWithDetail<TError> FreeDatabase<TError>(TError versionList, System.Exception previousOutput)
        {
            return DomainQueue.CreateException(versionList, previousOutput);
        }

        internal static GarsaVik.Common.Contracts.Client.Errors.ExceptionWithDetail<TError> FreeDatabase<TError>(TError versionList, object[] previousOutput)
        {
            return DomainQueue.CreateException(versionList, previousOutput);
        }

        internal static System.Exception ShowResource<TEntity, TKey>(TKey versionList)
        {
            return DomainQueue.ExceptionByGuid<TEntity, TKey>(versionList);
        }
    }
}
