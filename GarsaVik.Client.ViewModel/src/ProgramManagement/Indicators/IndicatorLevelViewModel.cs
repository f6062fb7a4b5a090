/*
 * Wraps an IndicatorLevel so its Name and Value can be bound and edited.
 */
using GarsaVik.Model.Programming.Indicators;
namespace GarsaVik.Client.ViewModel.ProgramManagement.Indicators
{
    public sealed class IndicatorLevelViewModel : ViewModelBase<IndicatorLevel>
	{
		public IndicatorLevelViewModel(IndicatorLevel model) : base(model)
		{
		}

		public string Name
		{
			get { return Model.Name; }
			// Writes straight to the model and raises the notification even when the value is
			// unchanged.
			set
			{
				Model.Name = value;
                OnPropertyChanged("Name");
			}
		}

		public double Value
		{
			get { return Model.Value; }
			set
			{
				Model.Value = value;
                OnPropertyChanged("Value");
			}
		}
	}
}
