/*
 * Holds the data behind the section picker. It keeps the entry list given at construction, which
 * only this class can replace. It also holds the current selection, which the dialog sets first
 * and reads back after acceptance.
 */
#region using

using System;
using System.Collections.Generic;

#endregion

namespace Client.Chart
{
    #region Internal Classes

    internal sealed class SelectIndicatorSectionViewModel
    {
        #region Constructors (1) 

        internal SelectIndicatorSectionViewModel(List<Tuple<int, string, object>> items)
        {
            Items = items;
        }

        #endregion Constructors 

        #region Properties (2) 

        public List<Tuple<int, string, object>> Items { get; private set; }

        public Tuple<int, string, object> SelectedItem { get; set; }

        #endregion Properties 
    }

    #endregion Public Classes 
}
