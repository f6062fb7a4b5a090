// Stand-in for Enterprise Library Validation: validates an object by the validator attributes on its
// properties and, where the class has [HasSelfValidation], by its [SelfValidation] methods.
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public static class Validation
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        public static ValidationResults Validate<T>(T target)
        {
            var results = new ValidationResults();
            var type = target.GetType();
            foreach (var property in type.GetProperties(Members))
            {
                var validators = property.GetCustomAttributes<ValueValidatorAttribute>(true).ToList();
                if (validators.Count == 0)
                    continue;
                var value = property.GetValue(target, null);
                if (value == null && property.IsDefined(typeof(IgnoreNullsAttribute), true))
                    continue;
                foreach (var validator in validators.Where(v => !v.IsValid(value)))
                    results.AddResult(new ValidationResult(validator.Describe(property.Name, value), target, property.Name, null, null));
            }
            if (!type.IsDefined(typeof(HasSelfValidationAttribute), true))
                return results;
            foreach (var method in type.GetMethods(Members).Where(m => m.IsDefined(typeof(SelfValidationAttribute), true)))
            {
                try
                {
                    method.Invoke(target, new object[] { results });
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            return results;
        }
    }
}
