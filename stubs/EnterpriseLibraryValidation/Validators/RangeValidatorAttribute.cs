// Stand-in for Enterprise Library Validation: the value must lie between two bounds.
using System;
using System.Globalization;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    public sealed class RangeValidatorAttribute : ValueValidatorAttribute
    {
        private readonly IComparable lower, upper;
        private readonly RangeBoundaryType lowerType, upperType;

        public RangeValidatorAttribute(int lowerBound, RangeBoundaryType lowerBoundType, int upperBound, RangeBoundaryType upperBoundType)
            : this((IComparable)lowerBound, lowerBoundType, upperBound, upperBoundType) { }

        public RangeValidatorAttribute(long lowerBound, RangeBoundaryType lowerBoundType, long upperBound, RangeBoundaryType upperBoundType)
            : this((IComparable)lowerBound, lowerBoundType, upperBound, upperBoundType) { }

        public RangeValidatorAttribute(double lowerBound, RangeBoundaryType lowerBoundType, double upperBound, RangeBoundaryType upperBoundType)
            : this((IComparable)lowerBound, lowerBoundType, upperBound, upperBoundType) { }

        /// <summary>The bounds are written as text and read as values of <paramref name="boundsType"/>.</summary>
        public RangeValidatorAttribute(Type boundsType, string lowerBound, RangeBoundaryType lowerBoundType, string upperBound, RangeBoundaryType upperBoundType)
            : this(Parse(boundsType, lowerBound), lowerBoundType, Parse(boundsType, upperBound), upperBoundType) { }

        private RangeValidatorAttribute(IComparable lowerBound, RangeBoundaryType lowerBoundType, IComparable upperBound, RangeBoundaryType upperBoundType)
        {
            lower = lowerBound;
            lowerType = lowerBoundType;
            upper = upperBound;
            upperType = upperBoundType;
        }

        private static IComparable Parse(Type type, string text) =>
            (IComparable)(type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture));

        internal override string Rule => $"is not within {lower} ({lowerType}) and {upper} ({upperType})";

        internal override bool IsValid(object value)
        {
            if (!(value is IComparable comparable))
                return false;
            if (value.GetType() != lower.GetType())
                comparable = (IComparable)Convert.ChangeType(value, lower.GetType(), CultureInfo.InvariantCulture);
            return Within(comparable, lower, lowerType, upper, upperType);
        }
    }
}
