/*
 * Reflection and string helpers: collecting DependencyProperty fields across a type hierarchy,
 * resolving and reading dotted property paths such as "Address.City", substituting $token$
 * placeholders, and removing HTML tags that contain script blocks or selected attributes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.DataHelpers
{
  public static class DataHelper
  {
    /// <summary>
    /// Gets all public static dependency property fields of the specified type.
    /// </summary>
    /// <param name="type">The type.</param>
    /// <param name="includeParents">Search also on the base classes</param>
    public static IEnumerable<FieldInfo> GetDependencyProperties( Type type, bool includeParents = true )
    {
      // Without FlattenHierarchy, GetFields returns only the statics declared on this type, so
      // base classes are walked recursively and merged with Union, which also drops duplicates.
      var fieldInfos = type.GetFields( BindingFlags.Static | BindingFlags.Public );
      var attachedProperties = fieldInfos.Where( prop => prop.FieldType == typeof( DependencyProperty ) );

      if ( includeParents && type.BaseType != null )
        attachedProperties = attachedProperties.Union( GetDependencyProperties( type.BaseType ) );

      return attachedProperties;
    }

    public static PropertyInfo ExGetProperty( this Type baseType, string propertyName )
    {
      string[] properties = propertyName.Split( '.' );

      var props = baseType.GetProperties( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );

      // Names are matched exactly and case-sensitively across public and non-public instance
      // properties, and an unknown first segment yields null. For "A.B", B is then looked up on
      // the type of A.
      if ( props.All( p => p.Name != properties[0] ) )
        return null;

      var propInfo = baseType.GetProperties( BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic )
                           .First( p => p.Name == properties[0] );
      return properties.Length == 1 ? propInfo : ExGetProperty( propInfo.PropertyType, properties.Skip(1).Aggregate( ( a, b )=> a + '.' + b ) );
    }

    public static object ExGetPropValue( this object src, string propertyName )
    {
      var arrayProperties = propertyName.Split( '.' );
      if ( arrayProperties.Length <= 1 )
        return src.GetType().ExGetProperty( propertyName ).GetValue( src, null );
      // Reads the first segment on src, then recurses into the rest of the path on the resulting
      // value.
      return src.ExGetPropValue( arrayProperties[0] )
                .ExGetPropValue( arrayProperties.Skip(1).Aggregate( (a,b) => a + '.' + b ) );
    }

    public static string ReplaceTokens( string template, Dictionary<string, string> tokens )
    {
      // Keys must include the dollar signs, e.g. "$Name$"; a placeholder missing from the
      // dictionary makes the indexer throw KeyNotFoundException.
      return Regex.Replace( template, @"(\$[a-zA-Z0-9]+\$)", m => tokens[m.Groups[1].Value] );
    }

    public static string RenderHarmlessHtml( string templatedValue )
    {
      const string scriptTagsRegex = "(<script>.*?<\\/script>)";
      const string scriptAttributesRegex = "(onclick=\".*\")";
      const string stylesRegex = "(position=\".*;\")";
      const string cName = "(class=\".*\")";
      const string className = "(className=\".*\")";
      var tags = new Dictionary<string, string>
      {
        { scriptTagsRegex, "" },
        { scriptAttributesRegex, "" },
        { stylesRegex, "" },
        { cName, "" },
        { className, "" },
      };

      // Joins the five patterns with | in place of the placeholder, forming one pattern that
      // matches a whole tag containing any of them.
      var regexForHtml =
        Regex.Replace( "<[^<]:tagsToReplace[^Target]*>", ":tagsToReplace",
          string.Join( "|", tags.Keys ) );

      // Each match contains at least one of the patterns, so First finds an entry; every
      // replacement is empty, so the whole matched tag is deleted.
      return Regex.Replace( templatedValue, @regexForHtml, m => tags.First( t => Regex.IsMatch( m.Value, t.Key ) ).Value );
    }
  }
}
