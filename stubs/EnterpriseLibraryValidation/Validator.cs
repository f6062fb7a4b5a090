// Stand-in for Enterprise Library Validation: the base type of a validator, named by ValidationResult.
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public abstract class Validator
    {
    }
}
