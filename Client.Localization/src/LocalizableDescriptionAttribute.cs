/*
 * Attribute that reads a short and an optional full description from static string properties of a
 * generated resource class. The constructor checks each named public property once by reflection:
 * it must exist, have a public getter and be static, or an ArgumentException is thrown. The
 * getters call those properties on every read, so the text follows the resource class's culture at
 * that moment.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace GarsaVik.Client.Localization
{
    /// <summary>
    /// Используется для описания перечислений на языке пользователя
    /// </summary>
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class LocalizableDescriptionAttribute : DescriptionAttribute
    {
        /// <summary>
        /// Конструтор
        /// </summary>
        /// <param name="propertyName">Название ключа в ресурсном файле</param>
        /// <param name="resourcesType">Тип сгенерированного класа ресурсного файла</param>
        /// <param name="fullDescriptionPropertyName">Название ключа в ресурсном файле для полного описания</param>
        public LocalizableDescriptionAttribute(string propertyName, Type resourcesType, string fullDescriptionPropertyName = "")
            : base(propertyName)
        {
            // Both null and the default empty string mean there is no full description.
            _hasFullDescription = !string.IsNullOrEmpty(fullDescriptionPropertyName);

            // The key passed to base is never returned as the description, because Description is
            // overridden below.
            _resProp = resourcesType.GetProperty(propertyName);
            if (_resProp == null)
                throw new ArgumentException("Property not found", propertyName);

            MethodInfo getter = _resProp.GetGetMethod();
            if (getter == null)
                throw new ArgumentException("Property has no getter", propertyName);

            // Static is required because the getters call GetValue with a null instance.
            if (!getter.IsStatic)
                throw new ArgumentException("Expected static property", propertyName);

            if (_hasFullDescription)
            {
                _fullResProp = resourcesType.GetProperty(fullDescriptionPropertyName);
                if (_fullResProp == null)
                    throw new ArgumentException("Property not found", fullDescriptionPropertyName);

                MethodInfo fullResGetter = _fullResProp.GetGetMethod();
                if (fullResGetter == null)
                    throw new ArgumentException("Property has no getter", fullDescriptionPropertyName);

                if (!fullResGetter.IsStatic)
                    throw new ArgumentException("Expected static property", fullDescriptionPropertyName);
            }
        }

        /// <summary>
        /// Получить краткое описание из ресурсного файла
        /// </summary>
        public override string Description
        {
            get
            {
                // If the resource lookup yields null, ToString throws NullReferenceException.
                return _resProp.GetValue(null, null).ToString();
            }
        }

        /// <summary>
        /// Получить полное описание из ресурсного файла
        /// </summary>
        public string FullDescription
        {
            get
            {
                // With no full key, the short text is returned. For example, AppColor.Blue gives
                // the AppColor_Blue string here.
                if (!_hasFullDescription)
                    return Description;

                return _fullResProp.GetValue(null, null).ToString();
            }
        }

        private readonly PropertyInfo _resProp = null;
        /// <summary>
        /// Stays null when no full key was given; it is read only when _hasFullDescription is true.
        /// </summary>
        private readonly PropertyInfo _fullResProp = null;
        private readonly bool _hasFullDescription = false;
    }
}
