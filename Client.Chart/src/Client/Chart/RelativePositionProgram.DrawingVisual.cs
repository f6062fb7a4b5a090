/*
 * Draws a marker at the first point of a drawing tool, labelled with a time taken from the tool's
 * period. HideDrive reads the point's position, converts it to a time through ChartScaleConverter,
 * lets subclasses apply limits through DisableClient, then draws a shape, switches to the stored
 * fill style and draws the label. Month, Hour and Day periods use shorter offsets than the other
 * periods.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Threading;
using Client.Contracts;
using GarsaVik.Client.Chart.ViewModel.Tools;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.Contracts.Chart.TimeRangeButtons;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Tools;
using static GarsaVik.Client.LayoutControls.Tools.ColorScheme;
using GarsaVik.Client.ViewModel;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;

namespace Client.Chart
{
	/// <summary>
	///     Базовый класс для инструментов: трендовые линии
	/// </summary>
	internal class DirectoryEventArgs : PackageSettings
	{
		// Собственно, выбранный период (запоминается при рисовании первой точки)
		protected readonly Client.Contracts.IDrawingTool namesSet;

		// Заливка
		private readonly FillStyle fillStyle;

		// Отступ от инструмента
		private double periodLength;


		/// <summary>
		/// The tool is kept rather than copied, so HideDrive always reads its current points and
		/// period.
		/// </summary>
		public DirectoryEventArgs(Client.Contracts.IDrawingTool tool, FillStyle style)
		{
			namesSet = tool;
			fillStyle = style;
		}

		/// <summary>
		///     Отрисовка вертикальной линии с подписью времени
		/// </summary>
		public override void HideDrive(Rect area, Rect bounds, Client.Contracts.IChartDrawingSurface view)
		{
			// If the check on the first point's position is true, nothing is drawn for this call.
			if (DiskScope.FreeDatabase(PathManager.FreeDatabase(ref namesSet.Points[0])))
				return;

			// With an empty period nothing is drawn, and periodLength is never computed from it.
			if (namesSet.Period.Count == 0)
				return;

			// Recomputed on every draw, so any reset by RebuildPciture only lasts until the next
			// HideDrive.
			periodLength = ChartScaleConverter.ShowPane(namesSet.Period);

			double position = PathManager.FreeDatabase(ref namesSet.Points[0]);
			// The position is divided by periodLength, passed through AddinSite.FreeDatabase,
			// scaled back by periodLength and then turned into a time for the period type.
			DateTime time = ChartScaleConverter.SearchStream(AddinSite.FreeDatabase(position / periodLength) * periodLength, namesSet.Period.Type);

			// A hook that runs after the time is computed and before anything is drawn; the base
			// version does nothing.
			DisableClient(view);

			if (namesSet.Period.Type == PeriodType.Month || namesSet.Period.Type == PeriodType.Hour ||
				namesSet.Period.Type == PeriodType.Day)
			{
				// Day ignores periodLength and uses a fixed step of 24 * 5 = 120; for example,
				// position 360 gives 360 / 24 / 5 = 3 before scaling back.
				if (namesSet.Period.Type == PeriodType.Day)
					time = ChartScaleConverter.SearchStream(AddinSite.FreeDatabase((position/24)/5)*24*5, PeriodType.Day);
				if (namesSet.Period.Type == PeriodType.Month)
					ConfigDesigner.FreeDatabase(ref time, VectorSerializer.FreeDatabase(ref time),
						ClientTree.FreeDatabase(ref time), 1);

				// Both ends share the same position and differ only in their offsets (-32 and 32)
				// and the value taken from bounds.
				view.DrawEllipseShape(new Client.Contracts.PointSegment(position, 0, -32, 1),
					new Client.Contracts.PointSegment(position, 0, 32, ViewEventArgs.FreeDatabase(ref bounds)), true);
				// The fill style is set after the shape and before the text, so it applies to the
				// label.
				view.SetDrawingTools(fillStyle, true);
				view.DrawTextAt(new Client.Contracts.PointSegment(position, 0, -28, 1),
					MenuItemLoader.FreeDatabase(ref time, OutlineService.FreeDatabase(11213)), true);
			}
			else
			{
				view.DrawEllipseShape(new Client.Contracts.PointSegment(position, 0, -46, 1),
					new Client.Contracts.PointSegment(position, 0, 46, ViewEventArgs.FreeDatabase(ref bounds)), true);
				view.SetDrawingTools(fillStyle, true);
				view.DrawTextAt(new Client.Contracts.PointSegment(position, 0, -44, 1),
					MenuItemLoader.FreeDatabase(ref time, OutlineService.FreeDatabase(11234)), true);
			}
		}

		/// <summary>
		/// Resets the cached period length to zero.
		/// </summary>
		internal void RebuildPciture()
		{
			periodLength = 0;
		}

		/// <summary>
		///     Переопределяемый метод для ограничений на привязку вертикальных прямых
		/// </summary>
		/// <param name="view">Шаблон нужного нам графика</param>
		protected virtual void DisableClient(Client.Contracts.IChartDrawingSurface view)
		{}
	}
}
