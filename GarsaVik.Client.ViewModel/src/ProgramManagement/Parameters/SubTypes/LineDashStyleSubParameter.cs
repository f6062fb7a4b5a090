/*
 * Edits a series line dash style, keeping a local copy and writing each real change to the model's
 * DashStyle.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes;
using GarsaVik.Model.Programming.Indicators;

using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;
namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes
{
	public sealed class LineDashStyleSubParameter : SeriesSubParameter
	{
		 private GarsaVik.Model.Programming.Indicators.LineDashStyle _lineDashStyle;

		 public LineDashStyleSubParameter(SeriesProperties model, int posSeries)
			: base(model, posSeries)
		{
            _lineDashStyle = model.DashStyle;
		}

		 public GarsaVik.Model.Programming.Indicators.LineDashStyle LineDashStyle
		{
			get
			{
				return _lineDashStyle;
			}
			// An unchanged value returns early. Otherwise the field is updated before SetValue,
			// which reads that field.
			set
			{
                if (value == _lineDashStyle)
                {
                    return;
                }

                _lineDashStyle = value;
				OnPropertyChanged("LineDashStyle");
                SetValue(_lineDashStyle);
			}
		}

		public override void InitValue(object value)
		{
			LineDashStyle = (GarsaVik.Model.Programming.Indicators.LineDashStyle)(value);

		}

        /// <summary>
        /// Copies the stored _lineDashStyle into Model.DashStyle and does not read its argument, so
        /// the field must already hold the new value, as the setter ensures.
        /// </summary>
        protected override void SetValue(object value)
		{
			Model.DashStyle = _lineDashStyle;

		}
	}
}
