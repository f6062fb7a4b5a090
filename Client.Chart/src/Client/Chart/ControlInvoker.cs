/*
 * Declares a marker attribute that carries no data; it can be placed at most once on a method,
 * property, field, parameter or delegate, and it is inherited.
 */
using System;

namespace Client.Chart
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate,
        AllowMultiple = false, Inherited = true)]
    public sealed class ControlInvoker : Attribute
    {
        public ControlInvoker()
        {
        }
    }
}
