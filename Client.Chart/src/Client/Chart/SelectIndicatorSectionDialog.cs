/*
 * Shows a modal picker over a caller-supplied list of (int, string, object) entries and reports
 * the chosen one. The caller may set SelectedItem as the initial choice, then calls ClearSymbol.
 * That method wraps a SelectIndicatorSectionViewModel in its view, a BaseWindowWrapper and a
 * BaseWindow, then shows the window as a dialog.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows;
using GarsaVik.Client.Chart.UI.Dialogs.Theme;
using GarsaVik.Client.Chart.UI;
using GarsaVik.Client.LayoutControls.Libraries;
using GarsaVik.Common.NormeRix.NormeRix;
using GarsaVik.Common.UI.Windows;
using GarsaVik.Client.Chart.ResourcesLocalization;

#endregion

namespace Client.Chart
{
    public sealed class SelectIndicatorSectionDialog
    {
        #region Constructors (1) 

        public SelectIndicatorSectionDialog(List<Tuple<int, string, object>> items)
        {
            this.items = items;
        }

        #endregion Constructors 

        #region Properties (1) 

        public Tuple<Int32, String, Object> SelectedItem { get; set; }

        #endregion Properties 

        #region Methods (1) 

        /// <summary>
        /// Returns the ShowDialog result unchanged: true when accepted, false or null otherwise.
        /// The list is handed to the view model by reference, not copied.
        /// </summary>
        public bool? ClearSymbol()
        {
            var vm = new SelectIndicatorSectionViewModel(items) { SelectedItem = SelectedItem };
            var dialogView = new SelectIndicatorSectionView(vm);
            var windowWrapper = new BaseWindowWrapper
            {
                UserControl = dialogView,
                Title = Resources.SelectIndicatorSectionDialog_Caption
            };

            // The window is 450 units wide and its height follows the content. The active window
            // becomes its owner, so the dialog opens centred over it and stays in front of it.
            var window = new BaseWindow
            {
                Content = windowWrapper,
                Width = 450d,
                SizeToContent = SizeToContent.Height,
                Owner = WindowHelper.GetActiveWindow(),
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };

            // Blocks until the window closes.
            var result = window.ShowDialog();

            // The selection is copied back only when the dialog is accepted.
            if (result == true)
                SelectedItem = vm.SelectedItem;

            return result;
        }

        #endregion Methods 

        #region Fields (1) 

        private readonly List<Tuple<Int32, String, Object>> items;

        #endregion Fields 
    }

}
