/*
 * Declares a data-free attribute for parameters only; it may appear at most once and is inherited.
 */
using System;
namespace Client.Chart
{
    [AttributeUsage(AttributeTargets.Parameter, AllowMultiple = false, Inherited = true)]
    public sealed class InvokerParameterNameAttribute : Attribute
    {
        // ReSharper disable once MemberCanBePrivate.Global

        public InvokerParameterNameAttribute()
        {
        }

    }
}
