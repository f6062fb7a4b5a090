namespace Common.Tools
{
    internal sealed class DomainQueueClientScope
    {
        internal static GarsaVik.Common.Contracts.Client.Errors.ExceptionWithDetail<TError> FreeDatabase<TError>(TError versionList, System.Exception previousOutput)
        {
            return ExceptionFactory.CreateException(versionList, previousOutput);
        }

        internal static GarsaVik.Common.Contracts.Client.Errors.ExceptionWithDetail<TError> FreeDatabase<TError>(TError versionList, object[] previousOutput)
        {
            return ExceptionFactory.CreateException(versionList, previousOutput);
        }

        internal static System.Exception ShowResource<TEntity, TKey>(TKey versionList)
        {
            return ExceptionFactory.ExceptionByGuid<TEntity, TKey>(versionList);
        }
    }
}
