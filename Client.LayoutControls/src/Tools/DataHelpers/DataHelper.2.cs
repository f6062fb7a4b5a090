/*
 * Static reflection and string helpers. It lists the DependencyProperty fields of a type and its
 * base types. It resolves dotted property paths to a PropertyInfo or to a value, one segment at a
 * time through recursion. It fills {name} tokens in a template from a dictionary, and escapes the
 * five HTML-special characters in one regex pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Text.RegularExpressions;

namespace GarsaVik.Client.LayoutControls.Tools.DataHelpers
{
	public static class DataHelper
	{
		public static IEnumerable<FieldInfo> GetDependencyProperties(Type type, bool includeParents = true)
		{
			// GetFields without FlattenHierarchy returns only the statics declared on this type,
			// so base types are reached by the recursion below.
			IEnumerable<FieldInfo> fields = type.GetFields(BindingFlags.Public | BindingFlags.Static)
				.Where(x => x.FieldType == typeof(DependencyProperty));
			if (!includeParents) return fields;

			if (type.BaseType != null)
				fields = fields.Union(GetDependencyProperties(type.BaseType, true));

			return fields;
		}

		/// <summary>
		/// Resolves a dotted path such as "Address.City": it finds Address on this type, public or
		/// not, then recurses on Address's declared type with "City". It returns null as soon as a
		/// segment is missing.
		/// </summary>
		public static PropertyInfo ExGetProperty(this Type baseType, string propertyName)
		{
			var parts = propertyName.Split('.');
			var props = baseType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (props.All(x => x.Name != parts[0])) return null;
			var currentProperty = baseType.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).First(x => x.Name == parts[0]);

			if (parts.Length <= 1) return currentProperty;
			// Rejoins the remaining segments, so "A.B.C" passes "B.C" down.
			return currentProperty.PropertyType.ExGetProperty(parts.Skip(1).Aggregate((a, i) => a + "." + i));
		}

		public static object ExGetPropValue(this object src, string propertyName)
		{
			
			var parts = propertyName.Split('.');

			if (parts.Length <= 1)
				return src.GetType().ExGetProperty(propertyName).GetValue(src, null);

			// Each step reflects on the runtime type of the current value, so properties that only
			// a derived type declares are still found.
			return ExGetPropValue(
				src.GetType().ExGetProperty(parts[0]).GetValue(src, null),
				parts.Skip(1).Aggregate((a, i) => a + "." + i)
				);
		}

		public static string ReplaceTokens(string template, Dictionary<string, string> tokens)
		{
			// perform the operation using the 'callback' function, to prevent replacing
			// all tokens on each replacement
			return Regex.Replace(template, @"\{(.+?)\}", x => tokens[x.Groups[1].Value]);
		}

		public static string RenderHarmlessHtml(string templatedValue)
		{
			Dictionary<string, string> dict = new Dictionary<string, string>
			{
				{"&", "&amp;"},   //must be first - or will make all other conversions fail
				{"'", "&apos;"},
				{"<", "&lt;"},
				{">", "&gt;"},
				{"\"", "&quot;"}
			};

			// Runs in a single pass, so ampersands produced by a replacement are not escaped
			// again. For example, "<a&b>" becomes "&lt;a&amp;b&gt;".
			string pattern = @"&|\""|<|>|'";
			// The pattern matches exactly the five dictionary keys, so every lookup finds an
			// entry.
			MatchEvaluator matchEvaluator = (Match m) => { return dict[m.Value]; };
			string result = Regex.Replace(templatedValue, pattern, matchEvaluator);
			return result;

		}

        
	}
}
