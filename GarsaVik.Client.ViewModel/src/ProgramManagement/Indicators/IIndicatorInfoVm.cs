/*
 * Extends the program info view model for indicators with series, levels and scale parameter
 * collections, a visibility flag for each settings tab, the selected tab index, a favorite flag
 * and a reset to defaults.
 */
using GarsaVik.Client.Localization;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;
using GarsaVik.Client.ViewModel.ResourcesLocalization;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Indicators
{
    public interface IIndicatorInfoVm : IProgramInfoVm
    {
		ParameterVmCollection Series { get; }
		ParameterVmCollection Levels { get; }
		ParameterVmCollection Scale { get; }

		bool IsParametersTabVisible { get; }
		bool IsSeriesTabVisible { get; }
		bool IsLevelsTabVisible { get; }
		bool IsScaleTabVisible { get; }

		int SelectedTabIndex { get; set; }

		bool IsFavorite { get; }

        void ToDefaultSettings();
    }
}
