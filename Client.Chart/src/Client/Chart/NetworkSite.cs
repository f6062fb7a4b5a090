using System;

namespace Client.Chart
{
    /// <summary>
    /// Inherits BasePath, which stays null because only the parameterless base constructor runs.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class NetworkSite : PathReferenceAttribute { }
}
