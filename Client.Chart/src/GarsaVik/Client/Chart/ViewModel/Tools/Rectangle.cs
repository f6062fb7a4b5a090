/*
 * Lets the user draw, resize and move an axis-aligned box held as four corners: corners 0 and 3
 * are opposite, corner 1 shares X with 0 and Y with 3, and corner 2 shares X with 3 and Y with 0.
 * ConnectStore seeds or snapshots the corners, EditSymbol drags corner 3 while creating, moves the
 * whole box or moves one corner, and ExitQueue finishes creation. The timerDisposed buffer holds
 * tentative corners, which UpdatePoints copies into Points only when AttachToolbar returns true;
 * lastLog keeps that outcome for ExitQueue.
 */
namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Forms;
	using System.Windows.Input;
	using global::Client.Contracts;
	using GarsaVik.Client.Chart;
	using GarsaVik.Client.Contracts.Chart;
	using GarsaVik.Client.LayoutControls.Tools;
	using static GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis;
	using GarsaVik.Model.Client.Chart;
	using GarsaVik.Model.Programming.Chart;

	using Cursor = System.Windows.Forms.Cursor;
	using ToolBar = GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis.ToolBar;

	/// <summary>
	/// Представляет прямоугольник, квадрат.
	/// </summary>
	public class Rectangle : Shape
	{
		/// <summary>
		/// Distance from the press point to corner 0, recorded by ConnectStore so that a whole-box
		/// drag in EditSymbol keeps the cursor on the same spot of the box.
		/// </summary>
		private double _offsetX;
		private double _offsetY;
		/// <summary>
		/// Last cursor position, replayed by ViewEditor when Shift is pressed without the mouse
		/// moving.
		/// </summary>
		private Point _lastPosition;

		/// <summary>
		/// Нулевое смещение точек.
		/// </summary>
		protected readonly Point EmptyOffset = new Point(0d, 0d);

		/// <summary>
		/// Создает <see cref="Rectangle"/>.
		/// </summary>
		public Rectangle()
			: this(ToolType.Rectangle)
		{
		}

		/// <summary>
		/// Создает <see cref="Rectangle"/>.
		/// </summary>
		/// <param name="type">Тип инструмента.</param>
		public Rectangle(ToolType type)
			: base(type)
		{
			timerDisposed = new Point[4];
		}

		/// <summary>
		/// Инициализация из базы данных.
		/// </summary>
		/// <param name="entity">Элемент с данными.</param>
		public Rectangle(IChartTool entity)
			: base(entity)
		{
			timerDisposed = new Point[PointsCount];
		}

		protected override int TestOutline(PathProvider chart, Point point)
		{
			// Accepts the point when it lies between corners 0 and 3 on both axes, inclusive,
			// whichever way the box was dragged; 0 means a hit on the body, -1 a miss.
			var insideX = (point.X >= Points[0].X && point.X <= Points[3].X) || (point.X <= Points[0].X && point.X >= Points[3].X);

			if (insideX)
			{
				var insideY = (point.Y >= Points[0].Y && point.Y <= Points[3].Y) || (point.Y <= Points[0].Y && point.Y >= Points[3].Y);

				if (insideY)
					return 0;
			}

			return -1;
		}

		protected override bool ViewEditor(PathProvider chart, ChartKeyEvent args)
		{
			// Pressing Shift mid-drag re-applies the corner move on the buffer at the last cursor
			// position, so the square constraint takes effect without waiting for the next mouse
			// move.
			if (SelectedPoint != -1 && Keyboard.IsKeyDown(Key.LeftShift))
			{
				if (Control.MouseButtons == MouseButtons.Left)
					MovePoint(chart, timerDisposed, _lastPosition);
			}

			return base.ViewEditor(chart, args);
		}

		protected override bool ConnectStore(PathProvider chart, ChartMouseEvent args)
		{
			_lastPosition = args.ShowResource;

			// First click: all four corners start at the click point and PointsCount becomes 4.
			if (PointsCount == 0)
			{
				Points[PointsCount++] = args.ShowResource;
				Points[PointsCount++] = args.ShowResource;
				Points[PointsCount++] = new Point(Points[0].X, args.ShowResource.Y);
				Points[PointsCount++] = new Point(args.ShowResource.X, Points[1].Y);
				return true;
			}

			if (PointsCount >= 2 && !Created && args.ConnectBookmark == EventMouseButton.Left)
			{
				// A left click while still creating, with corner 3 still on corner 0 because
				// nothing was dragged, goes to QuotePage instead of the base handler.
				if (Points[0] == Points[PointsCount - 1])
				{
					QuotePage();
					return true;
				}
			}

			if (Created && Selected)
			{
				_offsetX = args.ShowResource.X - Points[0].X;
				_offsetY = Points[0].Y - args.ShowResource.Y;
			}

			// Snapshot of the corners, so later tentative edits start from the current box.
			Points.CopyTo(timerDisposed, 0);
			return base.ConnectStore(chart, args);
		}

		private bool UpdatePoints(PathProvider chart, Point[] source, Point[] target)
		{
			// Only a true result commits source into target and raises TestToolbox; otherwise
			// target is left untouched.
			var result = AttachToolbar(chart, source, true);

			if (result)
			{
				source.CopyTo(target, 0);
				TestToolbox(EventArgs.Empty);
			}

			return result;
		}

		protected override bool EditSymbol(PathProvider chart, ChartMouseEvent args)
		{
			_lastPosition = args.ShowResource;

			if (PointsCount >= 2 && !Created)
			{
				SelectedPoint = 3;

				// Corner 3 follows the cursor directly until AttachToolbar first returns true;
				// from then on fontEnabled stays set, and every later drag edits the buffer and is
				// committed only through UpdatePoints.
				if (!AttachToolbar(chart, Points, true) && !fontEnabled)
				{
					Points[PointsCount - 1] = args.ShowResource;
					Points[1] = new Point(Points[0].X, Points[PointsCount - 1].Y);
					Points[2] = new Point(Points[PointsCount - 1].X, Points[0].Y);
					Points.CopyTo(timerDisposed, 0);
				}
				else
				{
					fontEnabled = true;

					if (Keyboard.IsKeyDown(Key.LeftShift))
					{
						MakeSquare(chart, timerDisposed, args.ShowResource, 0, 1, 2, 3);
					}
					else
					{
						timerDisposed[PointsCount - 1] = args.ShowResource;
						timerDisposed[1] = new Point(timerDisposed[0].X, timerDisposed[timerDisposed.Length - 1].Y);
						timerDisposed[2] = new Point(timerDisposed[timerDisposed.Length - 1].X, timerDisposed[0].Y);
					}

					lastLog = UpdatePoints(chart, timerDisposed, Points);
				}

				ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Creating));
				TestToolbox(EventArgs.Empty);
				return lastLog;
			}

			if ((PointsCount >= 2 && SelectedSegment >= 0) || (PointsCount >= 1 && SelectedArea >= 0))
			{
				if (Created && Selected && args.ConnectBookmark == EventMouseButton.Left)
				{
					MouseDirectOver = true;
					MouseDirectOverAllStates = true;

					// Width and height are kept from the current corners. E.g. P0 (100,50) pressed
					// at (110,40) gives offsets 10 and 10; dragging to (120,60) puts P0 at
					// (110,70).
					var width = Points[2].X - Points[0].X;
					var height = Points[0].Y - Points[1].Y;

					Points[0] = new Point(args.ShowResource.X - _offsetX, args.ShowResource.Y + _offsetY);
					Points[1] = new Point(Points[0].X, Points[0].Y - height);
					Points[2] = new Point(Points[0].X + width, Points[0].Y);
					Points[PointsCount - 1] = new Point(Points[0].X + width, Points[0].Y - height);

					TestToolbox(EventArgs.Empty);
					return true;
				}
			}

			if (PointsCount >= 2 && Created && Selected && SelectedPoint >= 0)
			{
				if (args.ConnectBookmark == EventMouseButton.Left)
				{
					// Corner drag: MovePoint edits Points in place, then UpdatePoints checks them
					// and records the outcome in lastLog.
					MovePoint(chart, Points, args.ShowResource);
					return lastLog = UpdatePoints(chart, Points, Points);
				}
			}

			return base.EditSymbol(chart, args);
		}

		private void MakeSquare(PathProvider chart, IList<Point> points, Point position, int anchor, int first, int second, int corner)
		{
			// Works in the coordinates ReduceDisk returns, and the side is the smaller of |dx| and
			// |dy|, signed toward the cursor. E.g. anchor (0,0) and cursor (30,-10) give size 10
			// and corner (10,-10) before EditAspect; if either delta is 0, the corner lands on the
			// anchor.
			var anchorPoint = ReduceDisk(chart, points[anchor], true);
			var target = ReduceDisk(chart, position, true);

			var dx = target.X - anchorPoint.X;
			var dy = target.Y - anchorPoint.Y;

			var absX = Math.Abs(dx);
			var absY = Math.Abs(dy);
			var size = absX < absY ? absX : absY;

			points[corner] = EditAspect(chart, new Point(anchorPoint.X + size * Math.Sign(dx), anchorPoint.Y + size * Math.Sign(dy)), true);
			points[first] = new Point(points[anchor].X, points[corner].Y);
			points[second] = new Point(points[corner].X, points[anchor].Y);
		}

		private void MovePoint(PathProvider chart, Point[] points, Point position)
		{
			if (Keyboard.IsKeyDown(Key.LeftShift))
			{
				// With Shift, the diagonally opposite corner is the anchor: 3 pairs with 0, and 2
				// pairs with 1.
				switch (SelectedPoint)
				{
					case 3:
						MakeSquare(chart, points, position, 0, 1, 2, 3);
						break;
					case 2:
						MakeSquare(chart, points, position, 1, 3, 0, 2);
						break;
					case 1:
						MakeSquare(chart, points, position, 2, 0, 3, 1);
						break;
					case 0:
						MakeSquare(chart, points, position, 3, 2, 1, 0);
						break;
				}

				return;
			}

			points[SelectedPoint] = position;

			// Without Shift, the two neighbours of the moved corner take its X or its Y, so the
			// box stays axis-aligned while the opposite corner stays put.
			switch (SelectedPoint)
			{
				case 0:
					points[1] = new Point(position.X, points[1].Y);
					points[2] = new Point(points[2].X, position.Y);
					break;
				case 1:
					points[0] = new Point(position.X, points[0].Y);
					points[points.Length - 1] = new Point(points[points.Length - 1].X, position.Y);
					break;
				case 2:
					points[0] = new Point(points[0].X, position.Y);
					points[points.Length - 1] = new Point(position.X, points[points.Length - 1].Y);
					break;
				case 3:
					points[1] = new Point(points[1].X, position.Y);
					points[2] = new Point(position.X, points[2].Y);
					break;
			}
		}

		protected override bool ShowPath(Point[] points)
		{
			// The box counts only when both the width (corners 0 and 2) and the height (corners 0
			// and 1) exceed 5 units; e.g. a box 4 wide returns false.
			if (Math.Abs(points[0].X - points[2].X) > 5d)
				return Math.Abs(points[0].Y - points[1].Y) > 5d;

			return false;
		}

		protected override bool ExitQueue(PathProvider chart, ChartMouseEvent args)
		{
			_lastPosition = args.ShowResource;

			if (PointsCount >= 2 && !Created)
			{
				if (!AttachToolbar(chart, Points, true))
				{
					ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Created));
					return true;
				}
			}

			if (Selected)
			{
				if (SelectedPoint >= 0)
					MovePoint(chart, Points, args.ShowResource);

				// When the last UpdatePoints was rejected, this returns true without calling the
				// base handler.
				if (lastLog)
					return base.ExitQueue(chart, args);

				return true;
			}

			return base.ExitQueue(chart, args);
		}

		/// <summary>
		/// Нарисовать фигуру.
		/// </summary>
		/// <param name="drawer">Объект рисования.</param>
		protected virtual void DrawShape(IChartDrawingSurface drawer)
		{
			drawer.DrawEllipseShape(new PointSegment(Points[0], EmptyOffset), new PointSegment(Points[Points.Length - 1], EmptyOffset), IsAbsolutePositioning);
		}

		protected override Cursor JoinCommand()
		{
			Win32Cursor = new Win32Cursor(ToolBar.Rectangle);
			return Win32Cursor.Cursor;
		}

		protected override void QuoteSymbol(Rect bounds, Rect clip, IChartDrawingSurface drawer)
		{
			// Nothing is drawn until the first click has seeded all four corners.
			if (PointsCount != 4)
				return;

			drawer.SetDrawingTools(parentPropStore.Style, true);
			// Both styles are applied before DrawShape; the cast throws InvalidCastException if
			// the property store is not ShareProperties.
			drawer.SetDrawingTools(((ShareProperties)parentPropStore).Style2, true);
			DrawShape(drawer);
		}
	}
}
