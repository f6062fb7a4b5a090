using System;
using GarsaVik.Client.Chart.Annotations;

namespace Client.Chart
{
    /// <summary>
    /// Applies to methods and parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    public sealed class PluginTree : Attribute
    {
        public PluginTree() { }

        public PluginTree(string anonymousProperty)
        {
            // Stored as given, so it stays null when the parameterless constructor is used.
            AnonymousProperty = anonymousProperty;
        }

        [UsedImplicitlyAttribute]
        public string AnonymousProperty { get; private set; }
    }
}
