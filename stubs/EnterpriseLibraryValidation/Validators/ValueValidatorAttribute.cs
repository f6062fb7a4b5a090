// Stand-in for Enterprise Library Validation: the base of the attributes that validate one property value.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true)]
    public abstract class ValueValidatorAttribute : Attribute
    {
        internal abstract bool IsValid(object value);

        internal abstract string Rule { get; }

        internal string Describe(string key, object value) => $"The value '{value}' of {key} {Rule}.";

        internal static bool Within(IComparable value, object lower, RangeBoundaryType lowerType, object upper, RangeBoundaryType upperType)
        {
            int fromLower = value.CompareTo(lower), fromUpper = value.CompareTo(upper);
            return (lowerType == RangeBoundaryType.Inclusive ? fromLower >= 0 : fromLower > 0)
                && (upperType == RangeBoundaryType.Inclusive ? fromUpper <= 0 : fromUpper < 0);
        }
    }

    /// <summary>Stand-in: whether a bound itself is allowed.</summary>
    public enum RangeBoundaryType
    {
        Inclusive,
        Exclusive
    }

    /// <summary>Stand-in: the unit of a bound relative to the current time (the DTOs use years only).</summary>
    public enum DateTimeUnit
    {
        Year
    }

    /// <summary>Stand-in: a null value of the property skips its validators.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class IgnoreNullsAttribute : Attribute
    {
    }

    /// <summary>Stand-in: the class's [SelfValidation] methods take part in validation.</summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class HasSelfValidationAttribute : Attribute
    {
    }

    /// <summary>Stand-in: a method that takes ValidationResults and adds its own failures.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class SelfValidationAttribute : Attribute
    {
    }
}
