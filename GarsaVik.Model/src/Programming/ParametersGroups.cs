/*
 * Holds a list of parameter group descriptions built from ParametersGroupAttribute attributes
 * declared on a type, from another instance, or from saved ParametersGroupState records. ToState
 * turns the list back into state records. Every constructor chains to the parameterless one, so
 * Children exists before it is filled.
 */
using GarsaVik.Model.Client.DataAccess;
using System;
using System.Linq;

namespace GarsaVik.Model.Programming
{
	public sealed class ParametersGroups : Marshallable
	{
		public ParametersGroups()
		{
			Children = new System.Collections.Generic.List<ParametersGroup>();
		}
		public ParametersGroups(Type type)
			: this()
		{
			// Passing false skips attributes declared on base types. The groups keep the order
			// returned by GetCustomAttributes.
			var atributes = type.GetCustomAttributes(typeof(ParametersGroupAttribute), false);
			foreach (ParametersGroupAttribute groupAttribute in atributes)
			{
			    Children.Add(new ParametersGroup(groupAttribute.GroupId, groupAttribute.ParentId, 
					groupAttribute.Title, groupAttribute.Order,groupAttribute.NameOfOptionalParameter,groupAttribute.OptimizationGroupName, groupAttribute.AtLeastOneIsChecked));
			}
		}
        /// <summary>
        /// Builds new ParametersGroup objects, so the copy does not share its list or items with
        /// the source.
        /// </summary>
        public ParametersGroups(ParametersGroups parametersGroups):this()
        {
            foreach (ParametersGroup item in parametersGroups.Children)
            {
                Children.Add(new ParametersGroup(item.Id,item.ParentId,item.Title,item.Order,item.NameOfOptionalParameter,item.OptimizationGroupName,item.AtLeastOneIsChecked));
            }
        }
        public ParametersGroups(System.Collections.Generic.IEnumerable<ParametersGroupState> parametersGroups)
            : this()
        {
            foreach (ParametersGroupState item in parametersGroups)
            {
                Children.Add(new ParametersGroup(item.Id, item.ParentId, item.Title, item.Order, item.NameOfOptionalParameter, item.OptimizationGroupName, item.AtLeastOneIsChecked));
            }
        }
		public System.Collections.Generic.List<ParametersGroup> Children { get; private set; }
        /// <summary>
        /// Snapshots each child through GetState, in list order.
        /// </summary>
        public ParametersGroupState[] ToState()
		{
			return Children.Select(x => x.GetState()).ToArray();
		}

	}
}
