// Stand-in for Enterprise Library Validation: the date must lie between two bounds counted from now.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    public sealed class RelativeDateTimeValidatorAttribute : ValueValidatorAttribute
    {
        private readonly int lower, upper;
        private readonly RangeBoundaryType lowerType, upperType;

        public RelativeDateTimeValidatorAttribute(int lowerBound, DateTimeUnit lowerUnit, RangeBoundaryType lowerBoundType,
            int upperBound, DateTimeUnit upperUnit, RangeBoundaryType upperBoundType)
        {
            lower = lowerBound;
            lowerType = lowerBoundType;
            upper = upperBound;
            upperType = upperBoundType;
        }

        internal override string Rule => $"is not within {lower} and {upper} years from now";

        internal override bool IsValid(object value)
        {
            var now = DateTime.Now;
            return value is DateTime date && Within(date, now.AddYears(lower), lowerType, now.AddYears(upper), upperType);
        }
    }
}
