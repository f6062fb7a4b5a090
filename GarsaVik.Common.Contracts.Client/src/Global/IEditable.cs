/*
 * Base contract for entities: a read-only Guid identifier, which IDbEntity extends.
 */
using System;

namespace GarsaVik.Common.Contracts.Client.Global
{
    public interface IEditable
    {
        Guid ID { get;}
    }
}
