/*
 * A plain bindable row holding a name, a value of any type, and a tooltip for each.
 */
namespace GarsaVik.Client.ViewModel.Reports
{
	public sealed class AnaliticalTradeIndicatorsItemsVm : ViewModelBase
	{
		public AnaliticalTradeIndicatorsItemsVm()
		{
		}

		public string Name { get; set; }

		public object Value { get; set; }

		public string LabelToolTip { get; set; }

		public string ValueToolTip { get; set; }
	}
}
