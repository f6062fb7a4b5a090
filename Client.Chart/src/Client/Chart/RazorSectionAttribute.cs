using System;

namespace Client.Chart
{
    /// <summary>
    /// Applies to methods and parameters, and derived members inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter, Inherited = true)]
    public sealed class RazorSectionAttribute : Attribute { }
}
