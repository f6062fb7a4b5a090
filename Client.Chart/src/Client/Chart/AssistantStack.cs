using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.Chart.View;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.ProgramManagement.TradeSystems;
using Point = System.Windows.Point;
using Size = System.Windows.Size;

namespace Client.Chart
{
	/// <summary>
	/// Отрисовка списка уже работающих стратегий
	/// </summary>
	internal sealed class AssistantStack : FileSite
	{
		private readonly IChartViewModel chartViewModel;
		private readonly List<XmlFileEditor> buttons = new List<XmlFileEditor>();

		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="chartViewModel">Данные графика</param>
		public AssistantStack(IChartViewModel chartViewModel)
		{
			this.chartViewModel = chartViewModel;
		}

		/// <summary>
		/// Отрисовать
		/// </summary>
		/// <param name="chartRect">Размер графика</param>
		/// <param name="physicalRect">Физический размер графика</param>
		/// <param name="context">Контекст отрисовки</param>
		public override void HideDrive(Rect chartRect, Rect physicalRect, IChartDrawingSurface context)
		{
			if (!chartViewModel.ViewProperties.ShowTradeSystemsManagement)
				return;

			// Only strategies on the chart's own instrument are listed; with none, nothing is
			// drawn and the old buttons are dropped, so they take no mouse events.
			var tssInWork = chartViewModel.ProgramManagementContext.TradeSystemsInWork.Where(IsSameInstrument).ToArray();
			if (tssInWork.Length == 0)
			{
				buttons.Clear();
				return;
			}
			// The button pool must hold exactly one button per strategy before drawing, because
			// ConnectBookmark fills buttons by row index.
			AllocateVector(tssInWork);

			// Drawing the frame and text also sets each button's strategy, bitmap and position, so
			// the buttons are drawn afterwards and on top.
			ImageStream.ConnectBookmark(chartViewModel, physicalRect, context, tssInWork, buttons);

			foreach (var site in buttons)
				site.HideDrive(chartRect, physicalRect, context);
		}

		/// <summary>
		/// Реагирование на MouseDown
		/// </summary>
		/// <param name="areaPosition">Относительно областей</param>
		/// <param name="physicalPosition">Физические координаты</param>
		public override bool PrintDevice(PathProvider areaPosition, ChartMouseEvent physicalPosition)
		{
			// The first button that reports a hit stops the search; the rows do not overlap, so at
			// most one button can match.
			foreach (var button in buttons)
			{
				if (button.PrintDevice(areaPosition, physicalPosition))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Реагирование на MouseMove
		/// </summary>
		/// <param name="areaPosition">Относительно областей</param>
		/// <param name="physicalPosition">Физические координаты</param>
		public override bool ConnectAddin(PathProvider areaPosition, ChartMouseEvent physicalPosition)
		{
			foreach (var button in buttons)
			{
				if (button.ConnectAddin(areaPosition, physicalPosition))
					return true;
			}
			return false;
		}

		/// <summary>
		/// Реагирование на MouseUp
		/// </summary>
		/// <param name="areaPosition">Относительно областей</param>
		/// <param name="physicalPosition">Физические координаты</param>
		public override bool ConnectTemplate(PathProvider areaPosition, ChartMouseEvent physicalPosition)
		{
			foreach (var button in buttons)
			{
				if (button.ConnectTemplate(areaPosition, physicalPosition))
					return true;
			}
			return false;
		}

		#region Support

		/// <summary>
		/// Распределить вектор
		/// </summary>
		/// <param name="tradeSystems">Массив стратегий подходящих по инструменту</param>
		private void AllocateVector(TradeSystemExVm[] tradeSystems)
		{
			int existing = PluginFactory.FreeDatabase(buttons);
			int required = tradeSystems.Length;

			// Buttons are reused across redraws; only the difference is created or removed, so
			// with 3 buttons and 5 strategies two new ones are added.
			if (existing < required)
			{
				for (int index = required - existing - 1; index >= 0; index--)
					TextFileInvoker.FreeDatabase(buttons, new XmlFileEditor());
			}
			else if (existing > required)
				PathToken.FreeDatabase(buttons, 0, existing - required);
		}

		/// <summary>
		/// Проверяет, что ТС работает по инструменту графика
		/// </summary>
		/// <param name="tradeSystem">ТС</param>
		private bool IsSameInstrument(TradeSystemExVm tradeSystem)
		{
			return NodeEditor.FreeDatabase(tradeSystem.InstrumentId, chartViewModel.InstrumentId);
		}

		#endregion

		#region Misc

		/// <summary>
		/// Отрисовка
		/// </summary>
		private static class ImageStream
		{
			private const int FrameTop = 2;
			private const int FrameRightMargin = 2;
			private const int TextLeft = 28;
			private const int ColumnPadding = 20;

			private static readonly Font font;
			private static readonly TextStyle textStyle;

			static ImageStream()
			{
				font = PageEventArgs.FreeDatabase(OutlineService.FreeDatabase(3777), (float)(8 * CommonHelper.DpiXScale));

				textStyle = new TextStyle();
				DeviceQueue.FreeDatabase(textStyle.OpenQueue, StringTrimming.EllipsisCharacter);
				StubSerializer.FreeDatabase(textStyle.OpenQueue, StringFormatFlags.NoWrap | StringFormatFlags.LineLimit);
			}

			/// <summary>
			/// Собственно, отрисовка
			/// </summary>
			internal static void ConnectBookmark(IChartViewModel chartViewModel, Rect physicalRect, IChartDrawingSurface context, TradeSystemExVm[] tradeSystems, List<XmlFileEditor> buttons)
			{
				int offset = 6;

				float maxTextWidth = 0f;
				foreach (TradeSystemExVm ts in tradeSystems)
				{
					float current = maxTextWidth;
					SizeF textSize = context.MeasureTextSize(ts.Header, font);
					maxTextWidth = NodeSettings.FreeDatabase(current, (float)ServerEditor.FreeDatabase(IconDesigner.FreeDatabase(ref textSize)));
				}

				// The text column is never narrower than 130, so short names still give a frame of
				// usable width.
				maxTextWidth = ActivitySettings.FreeDatabase(130f, maxTextWidth);

				// Example: a text width of 130 gives a frame of 130 + 28 + 20 + 20 = 198 wide.
				float frameWidth = maxTextWidth + TextLeft + ColumnPadding + ColumnPadding;
				// The frame is aligned to the right edge of the physical area, leaving a margin of
				// 2 plus 3 more.
				double frameLeft = StubFactory.FreeDatabase(ref physicalRect) - frameWidth - FrameRightMargin - 3d;

				context.SetDrawingTools(chartViewModel.Style.TradeSystemsListFrameFillStyle, true);
				context.SetDrawingTools(chartViewModel.Style.TradeSystemsListFrameLineStyle, true);
				// Each row is 23 high; for 2 strategies the height is 2 + 6 + 46 - 6 = 48.
				context.DrawEllipseShape(new Rect(frameLeft, FrameTop, frameWidth, FrameTop + offset + 23 * tradeSystems.Length - 6), true);

				context.SetDrawingTools(textStyle, true);

				for (int which = 0; which < tradeSystems.Length; which++)
				{
					TradeSystemExVm ts = tradeSystems[which];

					float x = (float)frameLeft + TextLeft;
					int y = FrameTop + offset;

					// Active strategies are drawn in the highlight style, and their button shows
					// the stop bitmap instead of the start bitmap.
					context.SetDrawingTools(ts.IsActive ? chartViewModel.Style.TradeSystemsListTextHlStyle : chartViewModel.Style.TradeSystemsListTextStyle, true);
					context.DrawTextAt(new RectangleF(x, y, maxTextWidth, 0), ts.Header, font);

					SizeF headerSize = context.MeasureTextSize(ts.Header, font);
					// The timeframe starts right after the name, but no further right than the
					// widest name, so a trimmed long name does not push it out of line.
					x = x + ActivitySettings.FreeDatabase(maxTextWidth, IconDesigner.FreeDatabase(ref headerSize));
					context.DrawTextAt(new RectangleF(x, y, 0, 0), FileSerializer.FreeDatabase(OutlineService.FreeDatabase(10619), ts.TimeFrame), font);

					// The button sits 7 to the right of the frame's left edge and 3 above the text
					// line, in the 28-wide gap left before the text.
					DialogOptions.FreeDatabase(buttons, which).Initialize(ts, ts.IsActive ? chartViewModel.Style.TradeSystemsListStopBitmap : chartViewModel.Style.TradeSystemsListStartBitmap, new Point(frameLeft + 7d, y - 3));

					// The row step of 23 must match the height formula used for the frame above.
					offset += 23;
				}
			}
		}

		/// <summary>
		/// Дополнительный класс, решающий проблему с "кликабельностью"
		/// </summary>
		private sealed class XmlFileEditor : FileSite
		{
			//Положение кнопки
			private Point location;
			//Картинка кнопки
			private Bitmap bitmap;
			//ТС
			private TradeSystemExVm tradeSystem;
			//Координаты куда жать
			private Rect hitRect;

			public XmlFileEditor()
			{
			}

			/// <summary>
			/// Инициализация
			/// </summary>
			/// <param name="tradeSystem"></param>
			/// <param name="bitmap"></param>
			/// <param name="location"></param>
			public void Initialize(TradeSystemExVm tradeSystem, Bitmap bitmap, Point location)
			{
				this.tradeSystem = tradeSystem;
				this.bitmap = bitmap;
				this.location = location;
				// The hit area is the bitmap's own size at its draw location, so a click counts
				// only on the picture itself.
				hitRect = new Rect(PathManager.FreeDatabase(ref this.location), MemoryEditor.FreeDatabase(ref this.location), BuilderHelper.FreeDatabase(this.bitmap), DeviceCollection.FreeDatabase(this.bitmap));
			}

			/// <summary>
			/// Отрисовка
			/// </summary>
			/// <param name="chartRect">Размер графика</param>
			/// <param name="physicalRect">Физический размер графика</param>
			/// <param name="context">Контекст отрисовки</param>
			public override void HideDrive(Rect chartRect, Rect physicalRect, IChartDrawingSurface context)
			{
				context.DrawImageAt(location, bitmap, true);
			}

			/// <summary>
			/// Реагирование на MouseDown
			/// </summary>
			/// <param name="areaPosition"></param>
			/// <param name="physicalPosition"></param>
			public override bool PrintDevice(PathProvider areaPosition, ChartMouseEvent physicalPosition)
			{
				// The strategy is toggled on mouse down; mouse move and up only report a hit, so
				// that the event is taken without toggling a second time.
				if (HitTest(physicalPosition))
				{
					tradeSystem.PauseOrResumeTs();
					return true;
				}
				return false;
			}

			/// <summary>
			/// Реагирование на MouseMove
			/// </summary>
			/// <param name="areaPosition"></param>
			/// <param name="physicalPosition"></param>
			public override bool ConnectAddin(PathProvider areaPosition, ChartMouseEvent physicalPosition)
			{
				return HitTest(physicalPosition);
			}

			/// <summary>
			/// Реагирование на MouseUp
			/// </summary>
			/// <param name="areaPosition"></param>
			/// <param name="physicalPosition"></param>
			public override bool ConnectTemplate(PathProvider areaPosition, ChartMouseEvent physicalPosition)
			{
				return HitTest(physicalPosition);
			}

			private bool HitTest(ChartMouseEvent physicalPosition)
			{
				return TreeNodeService.FreeDatabase(ref hitRect, physicalPosition.SplitAddin);
			}
		}

		#endregion
	}
}
