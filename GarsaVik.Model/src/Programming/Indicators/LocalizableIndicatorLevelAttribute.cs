/*
 * Declares an indicator level whose name comes from a public static property of a resource type;
 * several may sit on one class. The base constructor stores the value, then the resolved text goes
 * through the inherited Name setter, where a non-empty ParametersLocalizer result can replace it.
 */
using System;
using System.Reflection;

namespace GarsaVik.Model.Programming.Indicators {
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class LocalizableIndicatorLevelAttribute : IndicatorLevelAttribute {
        public LocalizableIndicatorLevelAttribute(double level, string nameKey, Type resourceType)
            : base(level) {
            Name = GetValue(nameKey, resourceType);
        }

        /// <summary>
        /// Missing, getter-less or non-static properties throw ArgumentException naming the key.
        /// </summary>
        private static string GetValue(string propertyName, Type resourcesType) {
            PropertyInfo propertyInfo = resourcesType.GetProperty(propertyName);
            if (propertyInfo == null)
                throw new ArgumentException("Property not found", propertyName);

            MethodInfo getMethodInfo = propertyInfo.GetGetMethod();
            if (getMethodInfo == null)
                throw new ArgumentException("Property has no getter", propertyName);

            if (!getMethodInfo.IsStatic)
                throw new ArgumentException("Expected static property", propertyName);

            object obj = propertyInfo.GetValue(null, null);
            return obj.ToString();
        }
    }
}
