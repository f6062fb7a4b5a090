using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace GarsaVik.Model.Programming
{
    /// <summary>
    /// An attribute that identifies an indicator parameter from a static resource class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class LocalizableParameterAttribute : ParameterAttribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizableParameterAttribute"/> class.
        /// </summary>
        /// <param name="nameProperty">The name of the properties of a static resource class that returns the parameter value.</param>
        /// <param name="resourcesType">The type of class that provides a static strongly typed resource.</param>
        /// <param name="order">The declaration order of the parameter.</param>
        public LocalizableParameterAttribute(string nameProperty, Type resourcesType, [CallerLineNumber] int order = 0) : base(order)
        {
            // The name is read from a static property of the resource class, so the current
            // culture's text is taken when the attribute is built.
            Name = GetValue(nameProperty, resourcesType);
        }

        /// <summary>
        /// Throws ArgumentException when the property is missing, has no public getter or is not
        /// static; a null value fails at ToString.
        /// </summary>
        private static string GetValue(string propertyName, Type resourcesType)
        {
            var resourcePropertyInfo = resourcesType.GetProperty(propertyName);
            if (resourcePropertyInfo == null)
            {
                throw new ArgumentException("Property not found", propertyName);
            }

            var getter = resourcePropertyInfo.GetGetMethod();
            if (getter == null)
            {
                throw new ArgumentException("Property has no getter", propertyName);
            }

            if (!getter.IsStatic)
            {
                throw new ArgumentException("Expected static property", propertyName);
            }

            var value = resourcePropertyInfo.GetValue(null, null);
            return value.ToString();
        }
    }
}
