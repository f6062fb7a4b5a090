/*
 * Groups the editable display settings of one indicator series. The constructor picks the
 * sub-parameters from the series style: dots get color, symbol and thickness; histogram, bar and
 * spot series get color and thickness; lines and any other style get color, dash style and
 * thickness. InitValue feeds values from another SeriesProperties into these sub-parameters by
 * position, so its switch must keep the same cases and order as the constructor's.
 */
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types
{
	using System.Collections.ObjectModel;

	using SubTypes;

	using Model.Programming.Indicators;
	using System;

	public sealed  class SeriesViewModel :  ViewModelBase<SeriesProperties>, IBaseParameter, IDisposable
	{
		public SeriesViewModel(SeriesProperties model)
			: base(model)
		{
			SubParameters = new ObservableCollection<SeriesSubParameter>();

			Title = model.Name;
			Name = model.Name;

			switch (Model.Style)
			{
				case SeriesStyle.Dot:
					SubParameters.Add(new ColorSubParameter(model, 0));
					SubParameters.Add(new SymbolSubParameter(model, 0));
					SubParameters.Add(new LineThicknessSubParameter(model, 0));
					break;
				case SeriesStyle.Histogram:
				case SeriesStyle.Bars:
				case SeriesStyle.Spots:
					SubParameters.Add(new ColorSubParameter(model, 0));
					SubParameters.Add(new LineThicknessSubParameter(model, 0));
					break;
				case SeriesStyle.Line:
				default:
					SubParameters.Add(new ColorSubParameter(model, 0));
					SubParameters.Add(new LineDashStyleSubParameter(model, 0));
					SubParameters.Add(new LineThicknessSubParameter(model, 0));
					break;
			}
		}

		#region IBaseParameter

		public string Name { get; private set; }
		public string Title { get; private set; }

		#endregion

		public ObservableCollection<SeriesSubParameter> SubParameters { get; private set; }

		public void InitValue(object value)
		{
			var model = value as SeriesProperties;

			// The style comes from this view model's own Model rather than from the argument,
			// because that style fixed the sub-parameter layout at construction.
			switch (Model.Style)
			{
				case SeriesStyle.Dot:
					SubParameters[0].InitValue(model.Color);
					SubParameters[1].InitValue(model.CharCode);
					SubParameters[2].InitValue(model.Width);
					break;
				case SeriesStyle.Histogram:
				case SeriesStyle.Bars:
				case SeriesStyle.Spots:
					SubParameters[0].InitValue(model.Color);
					SubParameters[1].InitValue(model.Width);
					break;
				case SeriesStyle.Line:
				default:
					SubParameters[0].InitValue(model.Color);
					SubParameters[1].InitValue(model.DashStyle);
					SubParameters[2].InitValue(model.Width);
					break;
			}

		}

		public void ToDefaultSettings()
		{
			// Resetting reuses InitValue with the model's default properties.
			// LineThicknessSubParameter, for example, then sets Thickness, which writes
			// Model.Width.
			InitValue(Model.DefaultSeriesProperties);
		}

		public void IncrementOptimizationParameter()
		{
		}
	}
}
