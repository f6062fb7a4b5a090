/*
 * Edits a series colour. FreeComponent converts between the model's indicator Color and a WPF
 * Color both ways, and each real change is written back to the model.
 */
using System;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes
{
	public sealed class ColorSubParameter : SeriesSubParameter
	{
        private Color _color;

        public ColorSubParameter(SeriesProperties model, int posSeries)			
			: base(model, posSeries)
		{
            // Only sets the field. Building the object writes nothing to the model.
            _color = global::Model.Client.EditorFunctionType.FreeComponent(model.Color);
		}

        public Color Color
		{
			get
			{
				return _color;
			}
			// A value equal to the current one returns early, with no notification and no write to
			// the model.
			set
			{
				if (value.Equals(_color))
				{
					return;
				}
				_color = value;
				OnPropertyChanged("Color");
                SetValue(_color);
			}
		}

		/// <summary>
		/// Goes through the Color setter, so an initial value that differs is also written into
		/// Model.Color.
		/// </summary>
		public override void InitValue(object value)
		{
			Color = global::Model.Client.EditorFunctionType.FreeComponent((GarsaVik.Model.Programming.Indicators.Color)(value));

		}

        protected override void SetValue(object value)
		{
            Model.Color = global::Model.Client.EditorFunctionType.FreeComponent((Color)value);
		}
    }
}
