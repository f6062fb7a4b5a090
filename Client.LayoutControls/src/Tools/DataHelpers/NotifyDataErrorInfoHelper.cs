/*
 * Keeps validation errors per property name, and tags each list with a group fixed when it is
 * created. Answers queries per property, per group or overall. RemoveErrors empties a list but
 * keeps its entry and group, while RemoveAllErrors drops everything.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GarsaVik.Client.LayoutControls.Tools.DataHelpers
{
  public class NotifyDataErrorInfoHelper
  {
   [DebuggerDisplay("Group = {Group}, Errors = {List.Count}")]
    private struct Error
    {
      public readonly List<object> List;
      public readonly string Group;
      public Error( string group )
      {
        Group = group;
        List = new List<object>();
      }
    }

    /// <summary>
    /// Error is a struct, but its List is a shared reference, so a list fetched from the dictionary
    /// can be changed in place without storing the struct back.
    /// </summary>
    private readonly ConcurrentDictionary<string, Error> errors = new ConcurrentDictionary<string, Error>();

    public IEnumerable GetErrors( string propertyName )
    {
      Error error;
      // For an unknown name, TryGetValue leaves the default struct, so null is returned.
      errors.TryGetValue( propertyName, out error );
      return error.List;
    }

    public bool HasErrors
    {
      get { return errors.Any( kv => kv.Value.List != null && kv.Value.List.Count > 0 ); }
    }

    /// <summary>
    /// Called without an argument from inside a member, it returns that member's name, for example
    /// for use as propertyName.
    /// </summary>
    public static string GetMethodName( [CallerMemberName] string memberName = "" )
    {
      return memberName;
    }

    public bool PropertyHasErrors( string propertyName )
    {
      if ( errors.ContainsKey( propertyName ) )
      {
        var error = errors[propertyName];
        return error.List.Count > 0;
      }
      return false;
    }

    public bool GroupHasErrors( string @group )
    {
      return errors.Any( kv =>
      {
        var error = kv.Value;
        return error.Group == group && error.List.Count > 0;
      } );
    }

    public void AddError( string propertyName, object error, string @group = null )
    {

      Error existingErrors;
      // The group is applied only when the entry is created; later calls with another group keep
      // the first one.
      if ( !errors.TryGetValue( propertyName, out existingErrors ) )
        existingErrors = new Error( @group );

      // Errors that are equal by Equals are stored once.
      if ( !existingErrors.List.Contains( error ) )
        existingErrors.List.Add( error );

      errors[propertyName] = existingErrors;
    }

    public void RemoveError( string propertyName, object error )
    {
      if ( errors.ContainsKey( propertyName ) )
      {
        var existing = errors[propertyName];
        if ( existing.List.Contains( error ) )
          existing.List.Remove( error );
      }
    }

    public void RemoveErrors( string propertyName )
    {
      if ( errors.ContainsKey( propertyName ) )
      {
        var existing = errors[propertyName];
        existing.List.Clear();
      }
    }

    public void RemoveAllErrors()
    {
      errors.Clear();
    }
  }
}
