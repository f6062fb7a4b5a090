/*
 * Presents a boolean program parameter as a checkbox value. Each change to IsChecked notifies
 * bindings and writes the value to the model through SetValue. State is read and restored by
 * casting the model to IStateful<ParameterState>. SetState sets the field directly rather than
 * through IsChecked, so restoring does not write the value back to the model.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
	using System;

	using Model.Client.DataAccess;
	using Model.Programming;


	public sealed class BoolParameter : ParameterViewModel, IStateful<ParameterState>
	{

		private bool _isChecked;

		public BoolParameter(Parameter model)
			: base(model, false)
		{
			// Convert.ToBoolean accepts a bool, a number (non-zero is true) or the text "True" or
			// "False"; a null model value gives false.
			_isChecked = Convert.ToBoolean(model.Value);
		}


		#region Публичные свойства

		public bool IsChecked
		{
			get { return _isChecked; }
			set
			{
				if (value.Equals(_isChecked))
				{
					return;
				}

				_isChecked = value;

				OnPropertyChanged("IsChecked");

				SetValue(_isChecked);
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

		public override void InitValue(object value)
		{
			IsChecked = (bool)value;
		}

		public void SetState(ParameterState state)
		{
			((IStateful<ParameterState>)Model).SetState(state);
			// The field follows the restored model value and bound views are notified.
			_isChecked = (bool)Model.Value;
			OnPropertyChanged("IsChecked");
		}

		public override void SynchronizeOptimizationParameters(ParameterViewModel parameter)
		{
			var par = parameter as BoolParameter;
			SetState(par.GetState());
		}

		#endregion


		protected override void InitializeOptimizationParameters(Parameter parameter)
		{
			throw new NotImplementedException();
		}
	}
}
