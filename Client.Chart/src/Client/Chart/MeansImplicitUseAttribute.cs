using System;
using GarsaVik.Client.Chart.Annotations;

namespace Client.Chart
{
    /// <summary>
    /// Applies to classes only, once per class, and derived classes inherit it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
    public sealed class MeansImplicitUseAttribute : Attribute
    {
        /// <summary>
        /// Uses the Default value of both flag sets.
        /// </summary>
        [UsedImplicitlyAttribute]
        public MeansImplicitUseAttribute()
            : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
        {
        }

        /// <summary>
        /// All other constructors chain here, so the two properties are assigned only in this one
        /// place.
        /// </summary>
        [UsedImplicitlyAttribute]
        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
        {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }

        [UsedImplicitlyAttribute]
        public MeansImplicitUseAttribute(ImplicitUseKindFlags useKindFlags)
            : this(useKindFlags, ImplicitUseTargetFlags.Default)
        {
        }

        [UsedImplicitlyAttribute]
        public MeansImplicitUseAttribute(ImplicitUseTargetFlags targetFlags)
            : this(ImplicitUseKindFlags.Default, targetFlags)
        {
        }

        /// <summary>
        /// Fixed at construction, because the setter is private.
        /// </summary>
        [UsedImplicitlyAttribute]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }
        [UsedImplicitlyAttribute]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }
}
