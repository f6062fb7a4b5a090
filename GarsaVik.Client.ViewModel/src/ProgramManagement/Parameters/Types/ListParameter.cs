namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
	using System;
	using System.Collections.ObjectModel;
	using System.Linq;

	using Model.Client.DataAccess;
	using Model.Programming;
	using SubTypes;

	/// <summary>
	/// Selection parameter whose value is the Value of the chosen list item.
	/// </summary>
	public sealed class ListParameter : ParameterViewModel, IStateful<ParameterState>
	{

		private IListParameterItem _selectedItem;

		public ListParameter(Parameter model, IListParameterItem value)
			: base(model, false)
		{
			// The initial item is only stored; the model is not written here.
			_selectedItem = value;
		}

		#region Публичные свойства

		public ObservableCollection<IListParameterItem> Items { get; set; }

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

				// A null selection (a value that matches no item) keeps the model's own value.
				SetValue(_selectedItem != null ? _selectedItem.Value : Model.Value);
			}
		}

		#endregion

		#region Реализация IStateful

		public ParameterState GetState()
		{
			return ((IStateful<ParameterState>)Model).GetState();
		}
		#endregion

		#region Методы

		public void SetState(ParameterState state)
		{
			((IStateful<ParameterState>)Model).SetState(state);
			// A null model value keeps the current selection; with no matching item the selection
			// becomes null and the model keeps the restored value.
			if (Model.Value != null)
				SelectedItem = Items.FirstOrDefault(x => Equals(x.Value, Model.Value));
		}
		public override void SynchronizeOptimizationParameters(ParameterViewModel parameter)
		{
			// A parameter of any other type makes this cast null and the call fail.
			var par = parameter as ListParameter;
			SetState(par.GetState());
		}

		#endregion

		protected override void InitializeOptimizationParameters(Parameter parameter)
		{
			throw new NotImplementedException();
		}
	}
}
