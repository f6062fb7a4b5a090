using System;

namespace GarsaVik.Client.Chart.Annotations
{
    /// <summary>
    /// The values are bit flags meant to be combined with |, so each new single member needs its
    /// own unused power of two.
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Default can refer to Itself before it is declared, because enum members may use each
        /// other in any order. Default therefore equals 1.
        /// </summary>
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// Itself | Members gives 1 | 2 = 3, which covers the type and its members.
        /// </summary>
        WithMembers = Itself | Members
    }

    /// <summary>
    /// The values are bit flags; Default combines three of them into one value.
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default is 1 | 2 | 4 = 7, so InstantiatedNoFixedConstructorSignature (8) is not included
        /// unless it is added explicitly.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        /// <summary>Only entity marked with attribute considered used</summary>
        Access = 1,
        /// <summary>Indicates implicit assignment to a member</summary>
        Assign = 2,
        /// <summary>
        /// Indicates implicit instantiation of a type with fixed constructor signature. 
        /// That means any unused constructor parameters won't be reported as such.
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>Indicates implicit instantiation of a type</summary>
        InstantiatedNoFixedConstructorSignature = 8,
    }
}
