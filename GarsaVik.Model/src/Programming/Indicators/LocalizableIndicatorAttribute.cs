/*
 * Lets an indicator class take its Name and Description from public static properties of a
 * resource type, read by reflection when the attribute instance is created; as an
 * IndicatorAttribute subclass it is found by IndicatorInfo's attribute lookup.
 */
using System;
using System.Reflection;

namespace GarsaVik.Model.Programming.Indicators {
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class LocalizableIndicatorAttribute : IndicatorAttribute {
        public LocalizableIndicatorAttribute(string nameKey, string descriptionKey, Type resourcesType) {
            Name = GetValue(nameKey, resourcesType);
            Description = GetValue(descriptionKey, resourcesType);
        }

        /// <summary>
        /// Throws ArgumentException naming the key when the property is missing, lacks a public
        /// getter or is not static; otherwise returns its value's ToString.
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
