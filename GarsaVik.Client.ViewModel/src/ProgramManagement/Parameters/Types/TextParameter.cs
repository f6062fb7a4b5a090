/*
 * Presents a program parameter as editable text. The field starts as the string form of the model
 * value, or null when the model value is null. Each change to Value notifies bindings and stores
 * the text in the model through SetValue. GetState and SetState pass straight to the model cast to
 * IStateful<ParameterState>, and SetState refreshes the field without writing back to the model.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
	using System;

	using Model.Client.DataAccess;
	using Model.Programming;


	public sealed class TextParameter : ParameterViewModel, IStateful<ParameterState>
	{

		private string _value;

		public TextParameter(Parameter model)
			: base(model, false)
		{
			_value = model.Value == null ? null : model.Value.ToString();
		}


		#region Публичные свойства

		public string Value
		{
			get { return _value; }
			set
			{
				// String equality compares content, so retyping the same text changes nothing.
				if (value == _value)
				{
					return;
				}

				_value = value;

				OnPropertyChanged("Value");

				SetValue(_value);
			}
		}

		#endregion


		#region Методы

		public override void InitValue(object value)
		{
			Value = (string)value;
		}

		protected override void InitializeOptimizationParameters(Parameter parameter)
		{
			throw new NotImplementedException();
		}

		public override void SynchronizeOptimizationParameters(ParameterViewModel parameter)
		{
			var par = parameter as TextParameter;
			SetState(par.GetState());
		}

		public void SetState(ParameterState state)
		{
			((IStateful<ParameterState>)Model).SetState(state);
			// The field keeps the text form of the model value and bound views are notified.
			_value = Model.Value == null ? null : Model.Value.ToString();
			OnPropertyChanged("Value");
		}
		#endregion

		public ParameterState GetState()
		{
			return ((IStateful<ParameterState>)Model).GetState();
		}
	}
}
