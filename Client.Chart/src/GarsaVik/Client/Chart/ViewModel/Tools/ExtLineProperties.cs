/*
 * Line-tool properties that add a fill style, built lazily from the line style colour, and extend
 * the base comparison of two ChartToolsUndoRedoManager snapshots. AttachOutline takes the base
 * verdict first and can only turn it to false, when both snapshots carry these properties and
 * differ.
 */
namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	using System.Runtime.Serialization;
	using System.Windows.Media;
	using Color = System.Windows.Media.Color;
	using global::Client.Chart;
	using GarsaVik.Client.Chart;
	using GarsaVik.Client.Contracts.Chart.Styles;
	using GarsaVik.Model.Client.Chart;
	using GarsaVik.Model.Programming.Chart;

	/// <summary>
	/// Свойства элемента типа линия.
	/// </summary>
	[DataContract]
	public class ExtLineProperties : TrendLineProperties
	{
		private FillStyle _fillStyle;

		/// <summary>
		/// Создает <see cref="ExtLineProperties"/>.
		/// </summary>
		public ExtLineProperties()
		{
		}

		/// <summary>
		/// Создает <see cref="ExtLineProperties"/>.
		/// </summary>
		/// <param name="entity">Свойства элемента из базы данных.</param>
		public ExtLineProperties(IChartToolProperties entity)
			: base(entity)
		{
		}

		/// <summary>
		/// Создает <see cref="ExtLineProperties"/>.
		/// </summary>
		/// <param name="other">Источник.</param>
		public ExtLineProperties(TrendLineProperties other)
			: base(other)
		{
		}

		/// <summary>
		/// Стиль заливки.
		/// </summary>
		internal FillStyle FillStyle
		{
			get
			{
				// The fill is rebuilt whenever its colour drifts from Style.Color, so a read
				// always returns a fill in the current line colour, never a stale one.
				if (_fillStyle == null || _fillStyle.Color != Style.Color)
					_fillStyle = new FillStyle { Color = Style.Color };

				return _fillStyle;
			}
		}

		internal override bool AttachOutline(ChartToolsUndoRedoManager.ToolSnapshot first, ChartToolsUndoRedoManager.ToolSnapshot second)
		{
			var result = base.AttachOutline(first, second);

			var xUi = first.snapshotProperties as ExtLineProperties;
			var yUi = second.snapshotProperties as ExtLineProperties;

			// If either snapshot holds some other properties type, only the base result counts.
			if (xUi != null && yUi != null)
			{
				var areEqual = xUi.IsRay == yUi.IsRay &&
					xUi.FillStyle.Color == yUi.FillStyle.Color &&
					xUi.ChartSectionId == yUi.ChartSectionId;

				if (!areEqual)
					return false;
			}

			return result;
		}
	}
}
