using System;

namespace Client.Chart
{
    /// <summary>
    /// Applies to methods only, and derived members inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = true)]
    public sealed class PureAttribute : Attribute { }
}
