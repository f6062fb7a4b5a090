using System;
using System.Reflection;

namespace GarsaVik.Model.Client.Reflection
{
    /// <summary>
    /// A property or a field, read and written the same way.
    /// </summary>
    public sealed class PropertyFieldInfo
    {
        private readonly PropertyInfo _property;
        private readonly FieldInfo _field;

        public PropertyFieldInfo(MemberInfo member)
        {
            _property = member as PropertyInfo;
            _field = member as FieldInfo;
        }

        public MemberInfo Member
        {
            get { return _property != null ? (MemberInfo)_property : _field; }
        }

        public string Name
        {
            get { return Member.Name; }
        }

        public Type PropertyFieldType
        {
            get { return _property != null ? _property.PropertyType : _field.FieldType; }
        }

        public object GetValue(object obj)
        {
            return _property != null ? _property.GetValue(obj, null) : _field.GetValue(obj);
        }

        public void SetValue(object obj, object value)
        {
            if (_property != null)
                _property.SetValue(obj, value, null);
            else
                _field.SetValue(obj, value);
        }

        public T GetCustomAttribute<T>() where T : Attribute
        {
            return Member.GetCustomAttribute<T>();
        }

        public static implicit operator MemberInfo(PropertyFieldInfo info)
        {
            return info.Member;
        }
    }
}
