using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GarsaVik.Model.Client.Reflection
{
    public static class PropertyFieldExtensions
    {
        /// <summary>
        /// Properties first, then fields, each in declaration order.
        /// </summary>
        public static IEnumerable<PropertyFieldInfo> GetPropertyFieldsMarkedWith<TAttribute>(this Type type, BindingFlags flags)
            where TAttribute : Attribute
        {
            return type.GetProperties(flags).Cast<MemberInfo>().Concat(type.GetFields(flags))
                .Where(m => m.GetCustomAttribute<TAttribute>() != null)
                .Select(m => new PropertyFieldInfo(m));
        }

        public static IEnumerable<PropertyFieldInfo> GetPropertyFieldsMarkedWith<TAttribute, TMember>(this Type type, BindingFlags flags)
            where TAttribute : Attribute
        {
            return type.GetPropertyFieldsMarkedWith<TAttribute>(flags)
                .Where(p => typeof(TMember).IsAssignableFrom(p.PropertyFieldType));
        }

        public static PropertyFieldInfo GetPropertyField(this Type type, string name, BindingFlags flags)
        {
            var member = (MemberInfo)type.GetProperty(name, flags) ?? type.GetField(name, flags);
            return member != null ? new PropertyFieldInfo(member) : null;
        }
    }
}
