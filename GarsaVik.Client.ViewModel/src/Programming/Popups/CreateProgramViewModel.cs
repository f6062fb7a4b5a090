using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.Client.Development.Compilation.Source;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Programming.Popups
{
    /// <summary>
    /// The name and the type of a new program source.
    /// </summary>
    public sealed class CreateProgramViewModel : ViewModelBase
    {
        private string _title;
        private ProgramType _selectedProgramType;

        public CreateProgramViewModel(IUserSourceRepository repository)
        {
            ProgramTypes = new[] { ProgramType.Indicator, ProgramType.TradeSystem, ProgramType.Library };
            _selectedProgramType = ProgramTypes.First();
            _title = string.Empty;
        }

        public IEnumerable<ProgramType> ProgramTypes { get; }

        public string Title
        {
            get { return _title; }
            set
            {
                _title = value;
                OnPropertyChanged("Title");
            }
        }

        public ProgramType SelectedProgramType
        {
            get { return _selectedProgramType; }
            set
            {
                _selectedProgramType = value;
                OnPropertyChanged("SelectedProgramType");
            }
        }
    }
}
