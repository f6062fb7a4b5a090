/*
 * Stores validation errors per property name for an INotifyDataErrorInfo-style view model. Each
 * entry holds a list of error objects and an optional group label, so callers can ask about one
 * property, one group or everything. AddError creates entries and writes them back, while the
 * removal methods change the shared lists in place.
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
		/// <summary>
		/// A struct, but its List is a reference, so copies read out of the dictionary still share
		/// one list.
		/// </summary>
		[DebuggerDisplay("Group = {Group}, Errors = {List.Count}")]
		private struct Errors
		{
			public readonly string Group;
			public readonly List<object> List;

			public Errors(string group)
			{
				Group = group;
				List = new List<object>();
			}
		}

		private readonly ConcurrentDictionary<string, Errors> _errors = new ConcurrentDictionary<string, Errors>();

		public IEnumerable GetErrors(string propertyName)
		{
			Errors errors;
			_errors.TryGetValue(propertyName, out errors);
			// For an unknown property, errors stays default, so this returns null, not an empty
			// sequence.
			return errors.List;
		}

		public bool HasErrors
		{
			get { return _errors.Any(x => x.Value.List != null && x.Value.List.Count > 0); }
		}

		/// <summary>
		/// The CallerMemberName attribute fills in the caller's name, for example "Name" when
		/// called inside a Name property setter.
		/// </summary>
		public static string GetMethodName([CallerMemberName] string memberName = "")
		{
			return memberName;
		}


		public bool PropertyHasErrors(string propertyName)
		{
			return _errors.ContainsKey(propertyName) && _errors[propertyName].List.Count > 0;
		}

		public bool GroupHasErrors(string group)
		{
			return _errors.Any(x => x.Value.Group == group && x.Value.List.Count > 0);
		}



		public void AddError(string propertyName, object error, string group = null)
		{
			//use group from first error
			Errors errors;
			// Any group passed after the entry exists is ignored.
			if (!_errors.TryGetValue(propertyName, out errors))
			{
				errors = new Errors(group);
			}

			// Duplicates are detected with Equals, so adding the same message twice stores it
			// once.
			if (!errors.List.Contains(error))
			{
				errors.List.Add(error);	
			}

			_errors[propertyName] = errors;
		}

		public void RemoveError(string propertyName, object error)
		{

			if (_errors.ContainsKey(propertyName))
			{
				var errors = _errors[propertyName];
				if (errors.List.Contains(error))
				{
					errors.List.Remove(error);
				}
			}
		}

		public void RemoveErrors(string propertyName)
		{
			if (_errors.ContainsKey(propertyName))
			{
				// The entry stays with an empty list, which keeps its group label for later
				// AddError calls; RemoveAllErrors drops entries entirely.
				_errors[propertyName].List.Clear();
			}
		}

		public void RemoveAllErrors()
		{
			_errors.Clear();
		}
	}
}
