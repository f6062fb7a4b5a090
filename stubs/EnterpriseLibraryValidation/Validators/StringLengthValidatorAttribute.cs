// Stand-in for Enterprise Library Validation: the string's length must lie between two bounds, both allowed.
namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    public sealed class StringLengthValidatorAttribute : ValueValidatorAttribute
    {
        private readonly int lower, upper;

        public StringLengthValidatorAttribute(int lowerBound, int upperBound)
        {
            lower = lowerBound;
            upper = upperBound;
        }

        internal override string Rule => $"is not a string of {lower} to {upper} characters";

        internal override bool IsValid(object value) =>
            value is string text && text.Length >= lower && text.Length <= upper;
    }
}
