/*
 * Declares a data-free marker attribute for classes, structs and interfaces; it may appear at most
 * once per type and is inherited.
 */
using System;

namespace Client.Chart
{
    [AttributeUsage(
        AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface,
        AllowMultiple = false, Inherited = true)]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute
    {
        public CannotApplyEqualityOperatorAttribute()
        {
        }
    }
}
