namespace Common.Tools
{
    using System.Collections.Generic;

    using GarsaVik.Common.Contracts;

    /// <summary>
    /// Extends the try-get lookup, so any implementation must also provide FreeComponent; the key
    /// parameter is contravariant.
    /// </summary>
    public interface IListableEntityCache<versionList, in previousOutput> : IEntityCache<versionList, previousOutput>
    {
       LockedEntity<IEnumerable<versionList>> FreeDatabase();
    }
}
