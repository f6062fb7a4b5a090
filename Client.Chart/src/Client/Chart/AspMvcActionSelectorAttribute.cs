using System;

namespace Client.Chart
{
    /// <summary>
    /// Applies to properties and parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Parameter)]
    public sealed class AspMvcActionSelectorAttribute : Attribute { }
}
