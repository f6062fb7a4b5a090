/*
 * Declares an attribute usable on any target that stores a use-kind flag and a target flag. The
 * parameterless and single-argument constructors chain to the two-argument one, filling each
 * omitted flag with its Default member. Both values are fixed at construction because the setters
 * are private.
 */
using System;
using GarsaVik.Client.Chart.Annotations;

namespace Client.Chart
{
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
        [UsedImplicitlyAttribute]
        public UsedImplicitlyAttribute()
            : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
        {
        }

        [UsedImplicitlyAttribute]
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
        {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }

        /// <summary>
        /// Supplies only the use kind; the target flag falls back to
        /// ImplicitUseTargetFlags.Default.
        /// </summary>
        [UsedImplicitlyAttribute]
        public UsedImplicitlyAttribute(ImplicitUseKindFlags useKindFlags)
            : this(useKindFlags, ImplicitUseTargetFlags.Default)
        {
        }

        /// <summary>
        /// Supplies only the target flag; the use kind falls back to ImplicitUseKindFlags.Default.
        /// </summary>
        [UsedImplicitlyAttribute]
        public UsedImplicitlyAttribute(ImplicitUseTargetFlags targetFlags)
            : this(ImplicitUseKindFlags.Default, targetFlags)
        {
        }

        [UsedImplicitlyAttribute]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        [UsedImplicitlyAttribute]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }
}
