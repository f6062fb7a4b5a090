using System;

namespace Client.Chart
{
    /// <summary>
    /// Applies to parameters only, and derived members inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter, Inherited = true)]
    public sealed class InstantHandleAttribute : Attribute { }
}
