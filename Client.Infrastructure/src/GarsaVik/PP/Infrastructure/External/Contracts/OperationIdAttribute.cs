/*
 * Attribute that tags a method with a string Id, exposed as a public readonly field.
 */
using System;

namespace GarsaVik.PP.Infrastructure.External.Contracts
{
    /// <summary>
    /// Allows one Id per method, and overriding methods do not inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    public sealed class OperationIdAttribute: Attribute
    {
        public readonly string Id;

        public OperationIdAttribute(string id)
        {
            // The id is stored as given, and null or empty values are not rejected.
            Id = id;
        }
    }
}
