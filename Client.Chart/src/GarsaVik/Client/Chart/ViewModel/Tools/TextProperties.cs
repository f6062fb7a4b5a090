namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	using System;
	using System.Runtime.Serialization;
	using global::Client.Chart;
	using GarsaVik.Model.Client.Chart;
	using GarsaVik.Model.Programming.Chart;

	/// <summary>
	/// Свойства элемента - текст.
	/// </summary>
	[DataContract]
	public class TextProperties : ExtLineProperties
	{
		/// <summary>
		/// Создает <see cref="TextProperties"/>.
		/// </summary>
		public TextProperties()
		{
		}

		/// <summary>
		/// Создает <see cref="TextProperties"/>.
		/// </summary>
		/// <param name="entity">Свойства элемента из базы данных.</param>
		public TextProperties(IChartToolProperties entity)
			: base(entity)
		{
			FontFamily = entity.Font;
			FontSize = entity.FontSize;

			// A BoldItalic style sets both flags.
			IsItalic = entity.Style == TextStyle.Italic || entity.Style == TextStyle.BoldItalic;
			IsBold = entity.Style == TextStyle.Bold || entity.Style == TextStyle.BoldItalic;
		}

		/// <summary>
		/// Создает <see cref="TextProperties"/>.
		/// </summary>
		/// <param name="other">Источник.</param>
		public TextProperties(TextProperties other)
			: base(other)
		{
			SortSolution(other);
		}

		/// <summary>
		/// Текст.
		/// </summary>
		[DataMember]
		public string Text { get; set; }

		/// <summary>
		/// Название шрифта.
		/// </summary>
		[DataMember]
		public string FontFamily { get; set; }

		/// <summary>
		/// Размер шрифта.
		/// </summary>
		[DataMember]
		public int FontSize { get; set; }

		/// <summary>
		/// Курсив.
		/// </summary>
		[DataMember]
		public bool IsItalic { get; set; }

		/// <summary>
		/// Жирный.
		/// </summary>
		[DataMember]
		public bool IsBold { get; set; }

		/// <summary>
		/// Subscribed to security price change.
		/// </summary>
		public bool IsSubscribedOnPriceChanged { get; set; }

		/// <summary>
		/// Обновить значения.
		/// </summary>
		/// <param name="other">Свойства.</param>
		public override void SortSolution(TrendLineProperties other)
		{
			// Throws InvalidCastException when other is not a TextProperties.
			FontFamily = ((TextProperties)other).FontFamily;
			FontSize = ((TextProperties)other).FontSize;
			IsBold = ((TextProperties)other).IsBold;
			IsItalic = ((TextProperties)other).IsItalic;
			Text = ((TextProperties)other).Text;
			IsSubscribedOnPriceChanged = ((TextProperties)other).IsSubscribedOnPriceChanged;

			base.SortSolution(other);
		}

		internal override bool AttachOutline(ChartToolsUndoRedoManager.ToolSnapshot first, ChartToolsUndoRedoManager.ToolSnapshot second)
		{
			var result = base.AttachOutline(first, second);

			var xUi = first.snapshotProperties as TextProperties;
			var yUi = second.snapshotProperties as TextProperties;

			if (xUi != null && yUi != null)
			{
				// Repeats the checks of the base class and adds the font, the text and the price
				// subscription. A difference in any of them makes the result false.
				var areEqual = xUi.IsRay == yUi.IsRay &&
					xUi.FillStyle.Color == yUi.FillStyle.Color &&
					xUi.ChartSectionId == yUi.ChartSectionId &&
					xUi.FontFamily == yUi.FontFamily &&
					xUi.FontSize == yUi.FontSize &&
					xUi.IsBold == yUi.IsBold &&
					xUi.IsItalic == yUi.IsItalic &&
					xUi.IsRay == yUi.IsRay &&
					xUi.IsSubscribedOnPriceChanged == yUi.IsSubscribedOnPriceChanged &&
					xUi.Text == yUi.Text;

				if (!areEqual)
					return false;
			}

			return result;
		}

		/// <summary>
		/// Подготовка к сериализации.
		/// </summary>
		/// <param name="o">Устаревшая версия свойств.</param>
		public override void ExtractAction(object o)
		{
			base.ExtractAction(o);
			var properties = o as TextProperties;

			if (properties != null)
			{
				// The text is reset rather than copied; only the font settings are carried over
				// from the older properties.
				Text = string.Empty;
				FontFamily = properties.FontFamily;
				FontSize = properties.FontSize;
				IsItalic = properties.IsItalic;
				IsBold = properties.IsBold;
			}
		}

		/// <summary>
		/// Событие изменения свойства текста.
		/// </summary>
		public event EventHandler<PartitionStream> TextChanged;
		public event EventHandler<PartitionStream> optionsInstance { add { TextChanged += value; } remove { TextChanged -= value; } }

		/// <summary>
		/// One argument object is reused for every raise, so handlers must not keep it after
		/// returning.
		/// </summary>
		private readonly PartitionStream _eArgs = new PartitionStream(null, null);

		/// <summary>
		/// Вызвать событие <see cref="TextChanged"/>.
		/// </summary>
		/// <param name="sender">Источник.</param>
		/// <param name="property">Имя свойства.</param>
		/// <param name="value">Значение свойства.</param>
		public void DisposeProject(object sender, string property, object value)
		{
			if (TextChanged != null)
			{
				_eArgs.PropertyName = property;
				_eArgs.PropertyValue = value;

				TextChanged(sender, _eArgs);
			}
		}

		/// <summary>
		/// Обновить свойства из объекта типа <see cref="TextProperties"/>.
		/// </summary>
		/// <param name="properties">Свойства.</param>
		public override void ExtractMethod(IChartToolProperties properties)
		{
			properties.Font = FontFamily;
			properties.FontSize = FontSize;
			// The later checks override the earlier ones, so bold plus italic ends up as
			// BoldItalic.
			properties.Style = TextStyle.Light;

			if (IsBold)
				properties.Style = TextStyle.Bold;

			if (IsItalic)
				properties.Style = TextStyle.Italic;

			if (IsBold && IsItalic)
				properties.Style = TextStyle.BoldItalic;

			base.ExtractMethod(properties);
		}

		/// <summary>
		/// Обновить свойства из объекта типа <see cref="IChartToolProperties"/>.
		/// </summary>
		/// <param name="properties">Свойства.</param>
		public override void DisconnectPciture(IChartToolProperties properties)
		{
			base.DisconnectPciture(properties);

			FontFamily = properties.Font;
			FontSize = properties.FontSize;
			// Read as bit flags, so BoldItalic sets both, assuming it contains the Bold and Italic
			// bits.
			IsBold = (properties.Style & TextStyle.Bold) == TextStyle.Bold;
			IsItalic = (properties.Style & TextStyle.Italic) == TextStyle.Italic;
		}
	}
}
