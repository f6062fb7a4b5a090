/*
 * Lists indicator info view models in an observable collection, finds one by id, and exposes the
 * IIndicatorsManager model.
 */
using System;
using System.Collections.ObjectModel;
using GarsaVik.Client.LayoutControls.Resources;
using GarsaVik.Model.Client.Development.Indicators;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Indicators
{
    public interface IIndicatorsVmManager
    {
        ObservableCollection<IndicatorInfoVm> Indicators { get; }

        IndicatorInfoVm GetIndicator(Guid id);

        IIndicatorsManager Model { get; }
    }
}
