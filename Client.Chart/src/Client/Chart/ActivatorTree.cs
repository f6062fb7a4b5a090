/*
 * Declares a marker attribute that carries no data; it can be placed at most once on a method,
 * property, field, parameter or delegate, and derived members inherit it.
 */
using System;

namespace Client.Chart
{
    [AttributeUsage(
        AttributeTargets.Method | AttributeTargets.Property |
        AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Delegate,
        AllowMultiple = false, Inherited = true)]
    public sealed class ActivatorTree : Attribute
    {
        public ActivatorTree()
        {
        }
    }
}
