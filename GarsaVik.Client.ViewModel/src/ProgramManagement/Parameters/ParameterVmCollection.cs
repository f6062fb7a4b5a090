/*
 * Collection of parameter view models that can reset every item to defaults, take its contents
 * from another sequence, and apply saved states to its items by position.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters
{
    public sealed class ParameterVmCollection : ObservableCollection<IBaseParameter>
    {
        /// <summary>
        /// Delegates to each item's own ToDefaultSettings.
        /// </summary>
        internal void ToDefaultSettings()
        {
            foreach (var item in Items)
            {
                item.ToDefaultSettings();
            }
        }

        public List<object> GetGrouped()
        {
        	return null;
        }

        /// <summary>
        /// The same parameter instances are added, not copies, so edits through either collection
        /// reach the same objects.
        /// </summary>
        public void CopyParameters(ParameterVmCollection parameterVm)
        {
            Clear();
            foreach (var valueViewModel in parameterVm)
            {
                Add(valueViewModel);
            }
        }

        /// <summary>
        /// Replaces the contents, raising CollectionChanged for the clear and the additions.
        /// </summary>
        public void CopyParameters(IEnumerable<IBaseParameter> parameterVm)
        {
            Clear();
            foreach (var valueViewModel in parameterVm)
            {
                Add(valueViewModel);
            }
        }

        /// <summary>
        /// Pairs states and items by position, so from must not be longer than the collection. Null
        /// states and items that are not a ParameterViewModel are skipped.
        /// </summary>
        public void SyncParameters(ParameterState[] from)
        {
            for (var i = 0; i < from.Length; i++)
            {
                var paramState = from[i];
                var paramVM = Items[i] as ParameterViewModel;
                if (paramState != null && paramVM != null)
                {
                    paramVM.SetState(paramState);
                }
            }
        }
    }
}
