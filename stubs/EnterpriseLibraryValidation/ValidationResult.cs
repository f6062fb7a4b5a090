// Stand-in for Enterprise Library Validation: one failure found while validating an object.
namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public class ValidationResult
    {
        public ValidationResult(string message, object target, string key, string tag, Validator validator)
        {
            Message = message;
            Target = target;
            Key = key;
        }

        public string Message { get; }
        public object Target { get; }
        public string Key { get; }
    }
}
