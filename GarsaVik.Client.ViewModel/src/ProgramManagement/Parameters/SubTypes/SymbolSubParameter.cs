/*
 * Offers a choice of plot symbol for a series. The constructor builds one list item for each
 * CharCode value except None, shows each as the single character whose code is that value's
 * number, and selects the item that matches the model's current code. Changing SelectedItem
 * notifies bound views and writes the chosen code to the model through SetValue. InitValue goes
 * through the same lookup, so a code with no matching item clears the selection.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes
{
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;

	using Model.Programming.Indicators;


	public sealed class SymbolSubParameter : SeriesSubParameter
	{

		private IListParameterItem _selectedItem;

		public SymbolSubParameter(SeriesProperties model, int posSeries)
			: base(model, posSeries)
		{
			Items = new ObservableCollection<IListParameterItem>(Enum.GetValues(typeof(CharCode))
				.Cast<CharCode>().Where(charCode => charCode != CharCode.None)
				.Select(x => new ListParameterItem(new string(Convert.ToChar((int)x), 1), x)));

			SetSelectedItem(model.CharCode);
		}
		

		#region Публичные свойства

		public ObservableCollection<IListParameterItem> Items { get; private set; }

		public IListParameterItem SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				if (Equals(value, _selectedItem))
				{
					return;
				}

				_selectedItem = value;

				OnPropertyChanged("SelectedItem");

				// SingleOrDefault returns null for a code missing from Items, such as None; a null
				// selection writes None to the model.
				SetValue(_selectedItem != null ? _selectedItem.Value : CharCode.None);
			}
		}

		#endregion


		#region Методы имплементации IBaseParameter

		private void SetSelectedItem(CharCode value)
		{
			SelectedItem = Items.SingleOrDefault(x => (CharCode)x.Value == value);
		}

		public override void InitValue(object value)
		{
			SetSelectedItem((CharCode)value);
		}

		#endregion


		#region Методы

		protected override void SetValue(object value)
		{
			Model.CharCode = (CharCode)value;
		}

		#endregion

	}
}
