using System;

namespace Client.Chart
{
    /// <summary>
    /// Applies to classes and methods.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
    public sealed class AspMvcSupressViewErrorAttribute : Attribute { }
}
