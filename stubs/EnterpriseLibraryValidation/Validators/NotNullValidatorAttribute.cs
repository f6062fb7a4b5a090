// Stand-in for Enterprise Library Validation: the value must not be null.
namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    public sealed class NotNullValidatorAttribute : ValueValidatorAttribute
    {
        internal override string Rule => "must not be null";

        internal override bool IsValid(object value) => value != null;
    }
}
