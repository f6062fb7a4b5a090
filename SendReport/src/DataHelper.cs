using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;

namespace SendReport
{
	public static class DataHelper
	{
		/// <summary>
		/// Returns the public static DependencyProperty fields of the type and, by default, of
		/// every base type. Union drops duplicates.
		/// </summary>
		public static IEnumerable<FieldInfo> GetDependencyProperties(Type type, bool includeParents = true)
		{
			IEnumerable<FieldInfo> res = type.GetFields(BindingFlags.Static | BindingFlags.Public)
				.Where(x => x.FieldType == typeof(DependencyProperty));

			if (!includeParents) return res;

			if (type.BaseType != null) res = res.Union(GetDependencyProperties(type.BaseType));

			return res;
		}

		/// <summary>
		/// Возвращает свойство объекта
		/// </summary>
		/// <param name="baseType">
		/// Тип объекта
		/// </param>
		/// <param name="propertyName">
		/// Наименование свойства. 
		/// Для выборки свойств вложенных объектов используйте разделитель ('.').
		/// </param>
		/// <returns>
		/// <see cref="PropertyInfo"/> или null, если указанного свойства не объявлено.
		/// </returns>
		public static PropertyInfo ExGetProperty(this Type baseType, string propertyName)
		{
			// Each dotted segment is looked up on the declared type of the previous property,
			// public or not. Any missing segment gives null.
			var parts = propertyName.Split('.');
			if (baseType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.All(x => x.Name != parts[0])) return null;

			var info = baseType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
				.First(x => x.Name == parts[0]);
			return parts.Length <= 1 ? info : info.PropertyType.ExGetProperty(parts.Skip(1).Aggregate((a, i) => a + '.' + i));
		}

		/// <summary>
		/// Возвращает значение свойства объекта.
		/// </summary>
		/// <param name="src">
		/// Объект-источник
		/// </param>
		/// <param name="propertyName">
		/// Наименование свойства. 
		/// Для выборки свойств вложенных объектов используйте разделитель ('.').
		/// </param>
		/// <returns>
		/// Значение свойства
		/// </returns>
		public static object ExGetPropValue(this object src, string propertyName)
		{
			string[] parts = propertyName.Split('.');
			// Unlike ExGetProperty, this follows the runtime type of each value. A missing
			// property or a null value along the path throws.
			return parts.Length <= 1 ?
				src.GetType().ExGetProperty(propertyName).GetValue(src, null) :
				ExGetPropValue(src.GetType().ExGetProperty(parts[0]).GetValue(src, null), parts.Skip(1)
					.Aggregate((a, i) => a + '.' + i));
		}

		/// <summary>
		/// Replaces each {name} with tokens[name], matching the shortest span: "{a}-{b}" with a→1
		/// and b→2 gives "1-2". An unknown name throws KeyNotFoundException.
		/// </summary>
		public static string ReplaceTokens(string template, Dictionary<string, string> tokens)
		{
			return Regex.Replace(template, @"\{(.+?)\}",
				x => tokens[x.Groups[1].Value]);
		}
	}
}
