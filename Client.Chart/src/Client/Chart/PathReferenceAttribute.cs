using System;
using GarsaVik.Client.Chart.Annotations;

namespace Client.Chart
{
    /// <summary>
    /// Applies to parameters. It is not sealed, so AspMvcAreaAttribute, NetworkSite and MemoryService
    /// derive from it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public class PathReferenceAttribute : Attribute
    {
        public PathReferenceAttribute() { }

        [UsedImplicitlyAttribute]
        public PathReferenceAttribute([PathReferenceAttribute] string basePath)
        {
            BasePath = basePath;
        }

        [UsedImplicitlyAttribute]
        public string BasePath { get; private set; }
    }
}
