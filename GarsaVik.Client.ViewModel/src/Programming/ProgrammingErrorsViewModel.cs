/*
 * View model for a programming errors view that holds only the shared programming context, which
 * MEF fills through the Import attribute after the parameterless constructor has run.
 */
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Icons;
using GarsaVik.Client.LayoutControls.Properties;

using GarsaVik.Client.ViewModel.Programming.Util;

namespace GarsaVik.Client.ViewModel.Programming
{
    public sealed class ProgrammingErrorsViewModel : ViewModelBase
    {
        public ProgrammingErrorsViewModel()
        {
        }

        [Import]
        public IProgrammingContext ProgrammingContext
        {
            get; set;
        }

    }
}
