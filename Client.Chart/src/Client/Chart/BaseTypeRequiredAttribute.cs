/*
 * Declares a class-only attribute that records one required base type per use; the attribute
 * carries the same requirement for itself, naming Attribute.
 */
using System;

namespace Client.Chart
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    [BaseTypeRequiredAttribute(typeof(Attribute))]
    public sealed class BaseTypeRequiredAttribute : Attribute
    {
        public BaseTypeRequiredAttribute(Type baseType)
        {
            // Each instance holds exactly one type, so several required base types come from
            // repeating the attribute, which AllowMultiple permits.
            BaseTypes = new Type[] { baseType };
        }

        public Type[] BaseTypes { get; private set; }
    }
}
