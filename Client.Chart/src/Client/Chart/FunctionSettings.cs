using System;

namespace Client.Chart
{
    /// <summary>
    /// Applies to parameters only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class FunctionSettings : Attribute { }
}
