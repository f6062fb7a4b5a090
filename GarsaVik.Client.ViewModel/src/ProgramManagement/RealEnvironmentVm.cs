/*
 * Holds a settable chart view reference and no other state.
 */
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.ViewModel.ProgramManagement
{
    public class RealEnvironmentVm : ViewModelBase
    {
        public RealEnvironmentVm()
        { 
        }

        public IChartView ChartView { get; set; }
    }
}
