/*
 * Anything that exposes a read-only Guid Id.
 */
using System;

namespace Model
{
    public interface IIdentifiable
    {
        Guid Id { get; }
    }
}
