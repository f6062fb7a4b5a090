using System.Windows.Input;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Market;

namespace GarsaVik.Client.UIX.States.Models
{
    /// <summary>
    /// The popup of the chart tabs' add button: the instruments to open a chart for and the
    /// profiles to build, and whether the selected profile is being edited.
    /// </summary>
    internal sealed class ProfilesViewModel : ViewModelBase
    {
        public ProfilesViewModel(IInstrumentsVm instrumentsVm, ICommand addChartCommand, ICommand createProfileCommand)
        {
            InstrumentsVm = instrumentsVm;
            AddChartCommand = addChartCommand;
            CreateProfileCommand = createProfileCommand;
        }

        public IInstrumentsVm InstrumentsVm { get; private set; }

        public ICommand AddChartCommand { get; private set; }

        public ICommand CreateProfileCommand { get; private set; }

        public bool IsEditMode { get; set; }
    }
}
