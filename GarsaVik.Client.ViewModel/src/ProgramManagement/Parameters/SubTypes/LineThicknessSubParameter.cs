/*
 * Exposes a series' line width as a bindable integer: the constructor copies the model's Width,
 * and each change to Thickness raises a notification and writes the new width back to the model.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes
{
	using Model.Programming.Indicators;


	public sealed class LineThicknessSubParameter : SeriesSubParameter
	{

		private int _thickness;

		public LineThicknessSubParameter(SeriesProperties model, int posSeries)
			: base(model, posSeries)
		{
			_thickness = model.Width;
		}

		#region Публичные свойства

		public int Thickness
		{
			get { return _thickness; }
			set
			{
				// Setting the same width again neither notifies nor touches the model.
				if (value == _thickness)
				{
					return;
				}

				_thickness = value;

				OnPropertyChanged("Thickness");

				SetValue(_thickness);
			}
		}

		#endregion


		#region Методы имплементации IBaseParameter

		public override void InitValue(object value)
		{
			Thickness = (int)value;
		}

		#endregion


		#region Методы

		protected override void SetValue(object value)
		{
			Model.Width = _thickness;
		}

		#endregion

	}
}
