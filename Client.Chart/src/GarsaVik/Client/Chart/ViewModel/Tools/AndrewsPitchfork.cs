/*
 * Builds and draws a pitchfork chart tool from up to three clicked points. Mouse handlers fill
 * Points while the tool is unfinished, and the slot after the last fixed point keeps following the
 * cursor. On each draw, QuoteSymbol passes the first three points to CalculatePoints, which writes
 * the three far ends into Points[3..5] and stores centerPoint. ShowVector then pairs each point
 * with its far end for hit testing, so Points must hold six entries.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Client.Chart;
using Client.Contracts;
using GarsaVik.Client.Chart.ViewModel.Tools;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.LayoutControls.Tools;
using static GarsaVik.Client.LayoutControls.Tools.ColorScheme;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Programming.Chart;
using Cursor = System.Windows.Forms.Cursor;
using MarketAnalysis = GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	/// <summary>
	///     Этот класс формирует внешний вид и свойства Андреевской вилки (а также линии качающегося выравнивания, как
	///     частный случай)
	/// </summary>
	internal sealed class AndrewsPitchfork : BaseTool
	{
		/// <summary>
		/// Midpoint of Points[1] and Points[2]; set by CalculatePoints and used as the anchor when
		/// the tool is selected.
		/// </summary>
		private Point centerPoint;

		/// <summary>
		///     Конструктор для создания новой вилки. Устанавливает свойства по умолчанию.
		/// </summary>
		public AndrewsPitchfork() :
			base(ToolType.AndrewsPitchfork)
		{
			parentPropStore = new TrendLineProperties();
			IsGlue = true;
		}

		/// <summary>
		///     Конструктор для создания вилки на основе ранее сохранённой
		/// </summary>
		/// <param name="tool">Ранее сохранённая вилка</param>
		public AndrewsPitchfork(IChartTool tool) :
			base(tool)
		{
			// Copies the saved properties and carries over the chart section id explicitly.
			parentPropStore = new TrendLineProperties(tool.Properties) {ChartSectionId = tool.Properties.ChartSectionId };
			IsGlue = true;
		}

		/// <summary>
		///     Поиск координат всех точек вилки
		/// </summary>
		private void CalculatePoints(Point first, Point second, Point third, IChartDrawingSurface view,
			Rect area)
		{
			var endPoint = new Point();
			if (PointsCount == 1)
			{
				// With one fixed point there is a single ray: endPoint = second + 8 * (second -
				// Points[0]). For example, (0,0) and (10,5) give (90,45).
				TreeNodeResolver.FreeDatabase(ref endPoint,
					PathManager.FreeDatabase(ref second) +
					(PathManager.FreeDatabase(ref second) - PathManager.FreeDatabase(ref Points[0])) * 8,
					MemoryEditor.FreeDatabase(ref second) +
					(MemoryEditor.FreeDatabase(ref second) - MemoryEditor.FreeDatabase(ref Points[0])) * 8);
				HideProject(area, view, first, endPoint);
			}

			if (PointsCount >= 2)
			{
				Point thirdPoint;
				thirdPoint = new Point();
				// The third point is used as given only if both of its coordinates, passed through
				// ComponentResolver, exceed double.Epsilon; otherwise one is synthesized.
				if (ComponentResolver.FreeDatabase(PathManager.FreeDatabase(ref third) - 0) > double.Epsilon &&
				    ComponentResolver.FreeDatabase(MemoryEditor.FreeDatabase(ref third) - 0) > double.Epsilon)
				{
					TreeNodeResolver.FreeDatabase(ref thirdPoint, (float) PathManager.FreeDatabase(ref third),
						(float) MemoryEditor.FreeDatabase(ref third));
				}
				else
				{
					// The synthesized point is first + 2 * (first - second) in the PathManager
					// coordinate and 2 * second - first in the MemoryEditor coordinate. For
					// example, first (10,10) and second (20,30) give (-10,50).
					RegistryScope.FreeDatabase(ref thirdPoint,
						PathManager.FreeDatabase(ref first) + (PathManager.FreeDatabase(ref first) -
						                                          PathManager.FreeDatabase(ref second)));
					ActivatorSettings.FreeDatabase(ref thirdPoint, MemoryEditor.FreeDatabase(ref second));
					var cordShiftX = (float) (PathManager.FreeDatabase(ref first) - PathManager.FreeDatabase(ref second));
					var cordShiftY = (float) (MemoryEditor.FreeDatabase(ref second) - MemoryEditor.FreeDatabase(ref first));
					RegistryScope.FreeDatabase(ref thirdPoint, PathManager.FreeDatabase(ref thirdPoint) + cordShiftX);
					ActivatorSettings.FreeDatabase(ref thirdPoint, MemoryEditor.FreeDatabase(ref thirdPoint) + cordShiftY);
				}

				// The shift runs from first to the midpoint of second and thirdPoint. Each of the
				// three starts moves by eight times this shift, so the lines stay parallel. For
				// example, (0,0), (10,0) and (0,10) give a shift of (5,5), so Points[3] = (40,40).
				double shX = (PathManager.FreeDatabase(ref second) + PathManager.FreeDatabase(ref thirdPoint)) / 2 -
				             PathManager.FreeDatabase(ref first);
				double shY = (MemoryEditor.FreeDatabase(ref second) + MemoryEditor.FreeDatabase(ref thirdPoint)) / 2 -
				             MemoryEditor.FreeDatabase(ref first);
				Points[3] =
					new Point((float) (PathManager.FreeDatabase(ref first) + shX * 8),
						(float) (MemoryEditor.FreeDatabase(ref first) + shY * 8));
				Points[4] =
					new Point((float) (PathManager.FreeDatabase(ref second) + shX * 8),
						(float) (MemoryEditor.FreeDatabase(ref second) + shY * 8));
				Points[5] =
					new Point((float) (PathManager.FreeDatabase(ref thirdPoint) + shX * 8),
						(float) (MemoryEditor.FreeDatabase(ref thirdPoint) + shY * 8));

				HideProject(area, view, first, Points[3]);
				HideProject(area, view, second, Points[4]);
				HideProject(area, view, thirdPoint, Points[5]);

				// Computed after the ends, from the stored Points[1] and Points[2] rather than
				// from the synthesized third point.
				centerPoint = new Point((PathManager.FreeDatabase(ref Points[1]) +
				                          PathManager.FreeDatabase(ref Points[2])) / 2,
					(MemoryEditor.FreeDatabase(ref Points[1]) + MemoryEditor.FreeDatabase(ref Points[2])) / 2);
			}
		}

		/// <summary>
		///     Какая из внешних линий ближе всего от указанной точки
		/// </summary>
		protected override int ShowVector(PathProvider provider, Point point)
		{
			// With six points this checks the pairs (0,3), (1,4) and (2,5), that is, each start
			// with its far end.
			for (var i = 0; i < Points.Length / 2; i++)
			{
				var first = Points[i];
				var last = Points[i + 3];

				var minX = FunctionLoader.FreeDatabase(PathManager.FreeDatabase(ref first), PathManager.FreeDatabase(ref last));
				var maxX = EditorSettings.FreeDatabase(PathManager.FreeDatabase(ref first), PathManager.FreeDatabase(ref last));

				if (PathManager.FreeDatabase(ref point) >= minX && PathManager.FreeDatabase(ref point) <= maxX)
				{
					// The index of the first line whose squared distance is below 3 is returned;
					// -1 means that no line is near.
					var dist = AttachOptions(provider, point, first, last, IsAbsolutePositioning);
					if (dist*dist < 3)
					{
						return i;
					}
				}
			}

			return -1;
		}

		/// <summary>
		///     Добавление точек во время построения вилки
		/// </summary>
		protected override bool ConnectStore(PathProvider provider, ChartMouseEvent args)
		{
			// While building, a right click ends input by setting the status to Selected and adds
			// no point.
			if (!Created)
			{
				// В незавершённый вилке сохраняем последние точки привязанными к мыши
				if (args.ConnectBookmark == EventMouseButton.Right)
				{
					ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Selected));
					return true;
				}

				// The click fills the current slot and is copied into the next one, so the next
				// point starts at the cursor. For example, PointsCount 0 gives Points[0] =
				// Points[1] = click and PointsCount 1.
				Points[PointsCount++] = args.ShowResource;
				Points[PointsCount] = args.ShowResource;

				return true;
			}
			else
				return base.ConnectStore(provider, args);
		}

		/// <summary>
		///     Перемещение мыши после построения вилки
		/// </summary>
		protected override bool EditSymbol(PathProvider provider, ChartMouseEvent args)
		{
			// Only the unfinished slot after the last fixed point moves; fixed points stay put.
			if (PointsCount >= 1 && !Created) // Просто перемещаем курсор мыши, не нажимая на кнопку мыши,
			{
				Points[PointsCount] = args.ShowResource;

				ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Drawing));
				TestToolbox(EventArgs.Empty);

				return true;
			}

			return base.EditSymbol(provider, args);
		}

		protected override bool ExitQueue(PathProvider provider, ChartMouseEvent args)
		{
			// Releasing the button with one or two fixed points only updates the pending slot.
			if (PointsCount >= 1 && PointsCount <= 2 && !Created)
			{
				Points[PointsCount] = args.ShowResource;

				return true;
			}

			// Reached while unfinished when PointsCount is 0 or at least 3; QuotePage is then
			// called.
			if (Points.Length == 6)
			{
				if (!Created)
				{
					QuotePage();
					return true;
				}
			}

			return base.ExitQueue(provider, args);
		}

		/// <summary>
		///     Инициализация курсора
		/// </summary>
		protected override Cursor JoinCommand()
		{
			// The cursor is kept in Win32Cursor and its Cursor is returned.
			Win32Cursor = new Win32Cursor(MarketAnalysis.ToolBar.Pitchfork);
			return Win32Cursor.Cursor;
		}

		/// <summary>
		///     Прорисовка вилки
		/// </summary>
		protected override void QuoteSymbol(Rect area, Rect bounds, IChartDrawingSurface view)
		{
			if (Points.Length < 1)
			{
				return;
			}

			view.SetDrawingTools((BaseStyle) parentPropStore.Style, true);

			// The first three points are what the user placed; Points[3..5] are rewritten here on
			// every draw.
			CalculatePoints(Points[0], Points[1], Points[2], view, area);

			if (Selected)
			{
				Point curPoint = RebuildDomain(new PointSegment(centerPoint, new Point()), area, bounds, view);
			}
		}
	}
}
