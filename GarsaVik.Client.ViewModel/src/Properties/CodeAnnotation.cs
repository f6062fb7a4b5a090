using System;

namespace GarsaVik.Client.ViewModel.Properties
{
    /// <summary>
    /// Specifies the usage of an entity marked with the <see cref="ImplicitUseKindFlags"/> annotation.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags {
        /// <summary>
        /// Gets applied to fields, properties or parameters.
        /// Indicates that this element is being used implicitly (e.g. when accessing private members via reflection).
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>
        /// Each kind is a distinct bit so kinds can be combined; Default is 1|2|4 = 7.
        /// </summary>
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>
        /// Gets applied only to types.
        /// Indicates that instances of the types are being implicitly created (e.g. via dependency injection).
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }

    /// <summary>
    /// Specifies what entities should be also marked as being used when an entity becomes marked with the <see cref="ImplicitUseKindFlags"/> annotation.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags {
        /// <summary>
        /// Nothing else should be also marked as used.
        /// </summary>
        Default = Itself,
        /// <summary>
        /// This entity itself should also be marked as being used implicitly (typically with weaker marker).
        /// </summary>
        Itself = 1,
        /// <summary>
        /// All members of this type should also be marked.
        /// </summary>
        Members = 2,
        /// <summary>
        /// WithMembers is 1|2 = 3, which includes Itself.
        /// </summary>
        WithMembers = 1 | Members
    }
}
