using System;
using GarsaVik.Client.Chart.Annotations;
using Client.Chart;

namespace Client.Chart
{
    /// <summary>
    /// Applies to parameters only.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    public sealed class AspMvcAreaAttribute : PathReferenceAttribute
    {
        [UsedImplicitlyAttribute]
        public AspMvcAreaAttribute() { }

        public AspMvcAreaAttribute(string anonymousProperty)
        {
            AnonymousProperty = anonymousProperty;
        }

        /// <summary>
        /// Hides nothing in the base class and holds only the value passed in.
        /// </summary>
        [UsedImplicitlyAttribute]
        public string AnonymousProperty { get; private set; }
    }
}
