/*
 * Implements an interactive polyline chart tool and a properties class that adds a fill color to
 * trend-line properties. PolyLine keeps its vertices in one list and keeps the inherited
 * PointsCount equal to the list's length. Its mouse handlers append, drop, move or translate
 * vertices, depending on whether drawing is still in progress (Created is false) and on what is
 * selected. DisableActivity reloads the list from the stored chart tool. ShareProperties carries a
 * second fill color that is copied, compared in undo snapshots, and saved to or loaded from the
 * storage ExtColor alongside the base properties.
 */
using System.Collections.Generic;
using System.Windows;
using GarsaVik.Client.Chart.ViewModel.DrawTools;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Specific;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Chart.Extensions;
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Client.Chart;
using Client.Contracts;
using Model.Client;


namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	/// <summary>
	/// Polygonal chain
	/// </summary>
	public class PolyLine : BaseTool
	{
		/// <summary>
		/// Vertex list in chart coordinates. Every handler that adds or removes an entry changes
		/// PointsCount by the same amount, and Points returns a fresh array copy of this list.
		/// </summary>
		readonly List<Point> toolPoints = new List<Point>();

		/// <summary>
		/// Creates an instance of the tool with default settings
		/// </summary>
		public PolyLine() : base (GarsaVik.Model.Programming.Chart.ToolType.PolyLine)
		{
			parentPropStore = new TrendLineProperties();
			IsGlue = true;
		}

		public PolyLine(IChartTool tool) : base(tool)
		{
			parentPropStore = new TrendLineProperties(tool.Properties) {ChartSectionId = tool.Properties.ChartSectionId};
			IsGlue = true;
		}

		/// <summary>
		/// Tool points
		/// </summary>
		public override Point[] Points => toolPoints.ToArray();

		protected override bool ConnectStore(PathProvider provider, ChartMouseEvent args)
		{
			var point = args.ShowResource;
			var snapped = ConnectDirectory(provider, point);
			// A snapped result is used only when both coordinates exceed double.Epsilon in
			// magnitude. For example, a snap of (0, 5) is discarded and the raw mouse point is
			// kept.
			if (Math.Abs(snapped.X) > double.Epsilon && Math.Abs(snapped.Y) > double.Epsilon)
			{
				point = snapped;
			}
			// The first click stores the same point twice, so PointsCount becomes 2. Index 0 is
			// the anchor, and index 1 is the trailing point that EditSymbol keeps overwriting
			// while drawing.
			if (PointsCount == 0)
			{
				toolPoints.Add(point);
				PointsCount++;
				toolPoints.Add(point);
				PointsCount++;
				return true;
			}
			else if (PointsCount >= 2)
			{
				if (toolPoints.Count > 0)
				{
					if (!Created)
					{
						// While drawing, the right button drops the trailing rubber-band point; PointsCount
						// is decremented with it so both stay equal.
						if (args.ConnectBookmark == EventMouseButton.Right)
						{
							toolPoints.RemoveAt(toolPoints.Count - 1);
							PointsCount--;
							QuotePage();
							return true;
						}
					}
				}
			}
			if (PointsCount >= 2)
			{
				if (!Created)
				{
					// Each left click while drawing adds a new trailing point that then follows
					// the mouse.
					if (args.ConnectBookmark == EventMouseButton.Left)
					{
						toolPoints.Add(point);
						PointsCount++;
						return true;
					}
				}
			}
			// Anything not handled above, including clicks on a finished tool, goes to the base
			// handler.
			return base.ConnectStore(provider, args);
		}

		protected override bool ExitQueue(PathProvider provider, ChartMouseEvent args)
		{
			var point = args.ShowResource;
			var snapped = ConnectDirectory(provider, point);
			if (Math.Abs(snapped.X) > double.Epsilon && Math.Abs(snapped.Y) > double.Epsilon)
			{
				point = snapped;
			}
			if (!Created)
			{
				// While drawing with exactly two points, a release appends one more point and
				// stops here. At any other count it falls through.
				if (toolPoints.Count == 2)
				{
					toolPoints.Add(point);
					PointsCount++;
					return true;
				}
			}
			if (Created)
			{
				// On a finished tool, a selected vertex takes the release position, while a
				// selected segment leaves the points unchanged. In both cases the same refresh
				// call as in DisableActivity runs, followed by ResolveOptions.
				if (SelectedPoint >= 0 || SelectedSegment >= 0)
				{
					if (SelectedPoint >= 0)
					{
						toolPoints[SelectedPoint] = point;
					}
					ProcessPlugin(ViewLayout.FreeDatabase(OutlineService.FreeDatabase(10624)));
					ResolveOptions();
					return true;
				}
			}
			return false;
		}

		protected override bool EditSymbol(PathProvider provider, ChartMouseEvent args)
		{
			// Unlike the other handlers, this one uses the snapped point as returned, without the
			// nonzero check.
			var point = ConnectDirectory(provider, args.ShowResource);
			if (PointsCount >= 2)
			{
				if (!Created)
				{
					// While drawing, every move overwrites the trailing point so it follows the
					// mouse. Each such move also reports ToolStatus.Created and notifies through
					// TestToolbox.
					toolPoints[toolPoints.Count - 1] = point;
					ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Created));
					TestToolbox(EventArgs.Empty);
					return true;
				}
			}
			if (PointsCount >= 2)
			{
				if (Created)
				{
					if (Selected && SelectedPoint >= 0)
					{
						if (args.ConnectBookmark == EventMouseButton.Left)
						{
							toolPoints[SelectedPoint] = point;
							TestToolbox(EventArgs.Empty);
							return true;
						}
					}
				}
			}
			// && binds tighter than ||, so this reads as (any points and a segment selected) or
			// (any points and an area selected).
			if (toolPoints.Count > 0 && SelectedSegment >= 0 || toolPoints.Count >= 1 && SelectedArea >= 0)
			{
				if (Created && Selected)
				{
					if (args.ConnectBookmark == EventMouseButton.Left)
					{
						// Dragging translates all vertices by the distance moved since the last
						// event. For example, LastMousePos (10, 10) and point (13, 8) give an
						// offset of (3, -2), which is added to each vertex. Saving point as
						// LastMousePos keeps later moves incremental.
						var offset = point - LastMousePos;
						for (var i = 0; i < toolPoints.Count; i++)
						{
							// Point is a value type, so the offset copy has to be written back
							// into the list.
							var movedPoint = toolPoints[i];
							movedPoint.Offset(offset.X, offset.Y);
							toolPoints[i] = movedPoint;
						}
						LastMousePos = point;
						TestToolbox(EventArgs.Empty);
						return true;
					}
				}
			}
			return base.EditSymbol(provider, args);
		}

		protected override void SearchServer(Rect graphicsRect, Rect dataRect, IChartDrawingSurface painter)
		{
			Point midPoint;
			// One midpoint is computed per adjacent pair, so n points give n - 1 midpoints. For
			// (0, 0) and (4, 2) the midpoint is (2, 1).
			for (var i = 0; i < Points.Length - 1; i++)
			{
				midPoint = new Point((Points[i].X + Points[i + 1].X) / 2, (Points[i].Y + Points[i + 1].Y) / 2);
				RebuildDomain(new PointSegment(midPoint, new Point(0, 0)), graphicsRect, dataRect, painter);
			}
			base.SearchServer(graphicsRect, dataRect, painter);
		}

		protected override Cursor JoinCommand()
		{
			Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.PolygonLine);
			return Win32Cursor.Cursor;
		}

		/// <summary>
		/// Обновление точек из инструмента
		/// </summary>
		public override void DisableActivity()
		{
			base.DisableActivity();
			if (ChartTool != null)
			{
				toolPoints.Clear();
				// Vertices are rebuilt from the stored tool's points and PointsCount is reset to
				// match, which discards any in-progress edits.
				toolPoints.AddRange(BaseTool.RebuildPage(ChartTool.Points));
				PointsCount = toolPoints.Count;
				ProcessPlugin(ViewLayout.FreeDatabase(OutlineService.FreeDatabase(10624)));
			}
		}

		/// <summary>
		/// Draw the tool
		/// </summary>
		/// <param name="graphicsRect">Boundaries of the graphics zone</param>
		/// <param name="dataRect">Borders of data zone</param>
		/// <param name="painter">Process drawing command</param>
		protected override void QuoteSymbol(Rect graphicsRect, Rect dataRect, IChartDrawingSurface painter)
		{
			// Nothing is drawn until at least two vertices exist.
			if (toolPoints.Count <= 1)
			{
				return;
			}
			painter.SetDrawingTools(parentPropStore.Style, true);
			// Two points go through HideProject with the second point passed first. Three or more
			// are drawn by DrawPolyline as one chain.
			if (toolPoints.Count == 2)
			{
				HideProject(graphicsRect, painter, Points[1], Points[0]);
			}
			else
			{
				painter.DrawPolyline(toolPoints.ToArray(), IsAbsolutePositioning);
			}
		}
	}

	/// <summary>
	/// Properties of a neighborhood of points
	/// </summary>
	[DataContract]
	public class ShareProperties : TrendLineProperties
	{
		/// <summary>
		/// Backing field for Style2. The parameterless constructor leaves it null until it is set.
		/// </summary>
		FillStyle style2;

		public ShareProperties()
		{

		}

		public ShareProperties(IChartToolProperties properties) : base(properties)
		{
			// The fill color is built from the storage ExtColor rather than copied from another
			// style object.
			Style2 = new FillStyle {Color = MediaColorConversions.FreeComponent(properties.ExtColor)};
		}

		public ShareProperties(ShareProperties properties) : base (properties)
		{
			// Copying goes through SortSolution, so the fill color and the base properties are
			// taken the same way as in an explicit copy.
			SortSolution(properties);
		}

		/// <summary>
		/// Style of a neighborhood of points
		/// </summary>
		[DataMember]
		public FillStyle Style2
		{
			get => style2;
			set => style2 = value;
		}


		public override void SortSolution(TrendLineProperties properties)
		{
			// The argument must be a ShareProperties with a non-null Style2, because the cast or
			// the Color access throws otherwise. A new FillStyle holding only the color is
			// created, so no style object is shared with the source.
			Style2 = new FillStyle {Color = ((ShareProperties)properties).Style2.Color};
			base.SortSolution(properties);
		}

		/// <summary>
		/// Compare tool properties for equality
		/// </summary>
		/// <param name="first">1-ая переменная</param>
		/// <param name="second">2-ая переменная</param>
		/// <returns>The result of the test for equality</returns>
		internal override bool AttachOutline(ChartToolsUndoRedoManager.ToolSnapshot first, ChartToolsUndoRedoManager.ToolSnapshot second)
		{
			var result = base.AttachOutline(first, second);
			var firstProperties = first.snapshotProperties as ShareProperties;
			var secondProperties = second.snapshotProperties as ShareProperties;
			// The extra checks apply only when both snapshots hold ShareProperties. In that case,
			// any difference in IsRay, fill color or section id makes them unequal even if the
			// base comparison said equal. Otherwise the base result stands.
			if (firstProperties != null && secondProperties != null)
			{
				if (firstProperties.IsRay == secondProperties.IsRay)
				{
					if (firstProperties.Style2.Color.Equals(secondProperties.Style2.Color))
					{
						Guid? firstSectionId = firstProperties.ChartSectionId;
						Guid? secondSectionId = secondProperties.ChartSectionId;
						if (firstSectionId == secondSectionId)
						{
							return result;
						}
					}
				}
				return false;
			}
			return result;
		}

		/// <summary>
		/// Сброс несохраняемых данных свойств в состояние новой инициализации
		/// </summary>
		/// <param name="reference">Reference properties</param>
		public override void ExtractAction(object reference)
		{
			base.ExtractAction(reference);
			var referenceProperties = reference as ShareProperties;
			if (referenceProperties != null)
			{
				// Style2 is updated in place from the reference, so it must already be non-null.
				Style2.PublishProject(referenceProperties.Style2);
			}
		}

		/// <summary>
		/// Save properties
		/// </summary>
		/// <param name="storage">Storage Object</param>
		public override void ExtractMethod(IChartToolProperties storage)
		{
			// The fill color goes into ExtColor before the base properties are saved.
			storage.ExtColor = MediaColorConversions.FreeComponent(Style2.Color);
			base.ExtractMethod(storage);
		}

		/// <summary>
		/// Load properties
		/// </summary>
		/// <param name="storage">Storage Object</param>
		public override void DisconnectPciture(IChartToolProperties storage)
		{
			base.DisconnectPciture(storage);
			// The fill color is read back after the base load, the reverse of the order used in
			// ExtractMethod.
			Style2.Color = MediaColorConversions.FreeComponent(storage.ExtColor);
		}
	}
}
