/*
 * Marks a property or field as an indicator output series named from a public static property of a
 * resource type. The parameterless base constructor runs first, so the red, width-1 solid line
 * defaults apply, and the name is assigned directly without the ParametersLocalizer step that
 * SeriesAttribute(string) uses.
 */
using System;
using System.Reflection;

namespace GarsaVik.Model.Programming.Indicators {
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public sealed class LocalizableSeriesAttribute : SeriesAttribute {
        public LocalizableSeriesAttribute(string nameKey, Type resourcesType) {
            Name = GetValue(nameKey, resourcesType);
        }

        /// <summary>
        /// Throws ArgumentException when the property is missing, has no public getter or is not
        /// static.
        /// </summary>
        private static string GetValue(string propertyName, Type resourcesType) {
            PropertyInfo propertyInfo = resourcesType.GetProperty(propertyName);
            if (propertyInfo == null)
                throw new ArgumentException("Property not found", propertyName);

            MethodInfo methodInfo = propertyInfo.GetGetMethod();
            if (methodInfo == null)
                throw new ArgumentException("Property has no getter", propertyName);

            if (!methodInfo.IsStatic)
                throw new ArgumentException("Expected static property", propertyName);

            object obj = propertyInfo.GetValue(null, null);
            return obj.ToString();
        }
    }
}
