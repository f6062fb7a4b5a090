/*
 * Declares a method-only attribute with an optional parameter name. The parameterless constructor
 * leaves ParameterName null.
 */
using System;

namespace Client.Chart
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = true)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
        public NotifyPropertyChangedInvocatorAttribute()
        {
        }

        public NotifyPropertyChangedInvocatorAttribute(string parameterName)
        {
            ParameterName = parameterName;
        }

        [UsedImplicitlyAttribute]
        public string ParameterName { get; private set; }
    }
}
