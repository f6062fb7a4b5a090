using System;
using GarsaVik.Client.Chart.Annotations;

namespace Client.Chart
{
    /// <summary>
    /// Records how a member is used implicitly. Every constructor falls back to Default for any
    /// flag it is not given.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class VectorCollection : Attribute
    {
        [VectorCollection]
        public VectorCollection()
            : this(ImplicitUseKindFlags.Default, ImplicitUseTargetFlags.Default)
        {
        }

        [VectorCollection]
        public VectorCollection(ImplicitUseKindFlags useKindFlags, ImplicitUseTargetFlags targetFlags)
        {
            UseKindFlags = useKindFlags;
            TargetFlags = targetFlags;
        }

        [VectorCollection]
        public VectorCollection(ImplicitUseKindFlags useKindFlags)
            : this(useKindFlags, ImplicitUseTargetFlags.Default)
        {
        }

        [VectorCollection]
        public VectorCollection(ImplicitUseTargetFlags targetFlags)
            : this(ImplicitUseKindFlags.Default, targetFlags)
        {
        }

        [VectorCollection]
        public ImplicitUseKindFlags UseKindFlags { get; private set; }

        [VectorCollection]
        public ImplicitUseTargetFlags TargetFlags { get; private set; }
    }
}
