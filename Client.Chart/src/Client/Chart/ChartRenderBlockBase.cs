using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows;
using System.Windows.Forms;
using Common.UI;
using Client.Contracts;
using Client.ViewModel;
using Common.NormeRix;
using Common.NormeRix.Extensions;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Model.Programming.Indicators;
using Point = System.Windows.Point;

namespace Client.Chart
{
	/// <summary>
	/// 图表队列基类。
	/// </summary>
	internal abstract partial class ChartRenderBlockBase : IDisposable
	{
		/// <summary>
		/// 初始化 ChartRenderBlockBase 类的新实例。
		/// </summary>
		protected ChartRenderBlockBase(ChartRenderControl host)
		{
			// HostControl must be assigned before the handler runs, because OnHostStyleChanged and
			// InitDrawingTools read it. The handler is invoked directly once so the styles and tools
			// exist before the first style-change event.
			HostControl = host;
			DomainDictionary.FreeDatabase(host, OnHostStyleChanged);
			ConnectionSettings.FreeDatabase(host, OnHostStyleChanged);
			OnHostStyleChanged(host, System.EventArgs.Empty);
		}

		public abstract System.Drawing.Rectangle BlockBounds { get; }

		public abstract void UpdateRectangle(Rect area);

		public abstract void PaintBlock(Rect area, System.Drawing.Graphics canvas);

		internal ChartRenderControl HostControl
		{
			get
			{
				return hostControl;
			}
			private set
			{
				hostControl = value;
			}
		}

		/// <summary>
		/// 获取控件。
		/// </summary>
		public Control OwnerControl
		{
			get
			{
				return HostControl;
			}
		}

		/// <summary>
		/// 获取坐标转换器。
		/// 坐标转换器用于逻辑坐标和像素坐标的转换。
		/// </summary> 
		public DatabaseOptions CoordinateConverter
		{
			get
			{
				return coordinateConverter;
			}
		}

		/// <summary>
		/// 初始化样式和绘图工具。
		/// </summary> 
		private void OnHostStyleChanged(object sender, System.EventArgs e)
		{
			var foreColor = DomainLoader.FreeDatabase(HostControl);
			var backColor = OptionsConverter.FreeDatabase(HostControl);
			// The line style and the foreground fill take the same foreground colour. Only the
			// background fill takes the back colour.
			DefaultLineStyle = new LineStyle
			{
				Color = StreamCollection.FreeDatabase(TreeNodeCollection.FreeDatabase(ref foreColor), RegistryTree.FreeDatabase(ref foreColor), ActivatorStack.FreeDatabase(ref foreColor), BitmapHelper.FreeDatabase(ref foreColor))
			};
			FgFillStyle = new FillStyle
			{
				Color = StreamCollection.FreeDatabase(TreeNodeCollection.FreeDatabase(ref foreColor), RegistryTree.FreeDatabase(ref foreColor), ActivatorStack.FreeDatabase(ref foreColor), BitmapHelper.FreeDatabase(ref foreColor))
			};
			BgFillStyle = new FillStyle
			{
				Color = StreamCollection.FreeDatabase(TreeNodeCollection.FreeDatabase(ref backColor), RegistryTree.FreeDatabase(ref backColor), ActivatorStack.FreeDatabase(ref backColor), BitmapHelper.FreeDatabase(ref backColor))
			};
			// Refreshing the tools after the styles change means cached brushes and fonts are
			// compared from slot 0 again on the next pass.
			InitDrawingTools();
		}

		/// <summary> 
		/// 初始化绘图工具。
		/// </summary> 
		/// <param name="canvas">绘图对象。</param> 
		protected void SetCanvas(System.Drawing.Graphics canvas)
		{
			// Setting a new canvas also resets the tools through InitDrawingTools. Each paint pass
			// therefore begins with the default pen, brush and font and with fresh cache indices.
			graphics = canvas;
			InitDrawingTools();
		}

		/// <summary>
		/// 在图表中绘制一条垂直线。
		/// </summary>
		/// <param name="x">垂直线的位置（轴坐标）。</param> 
		/// <param name="top">垂直线的顶部（轴坐标）。</param> 
		/// <param name="bottom">线的底部（轴坐标）。</param> 
		public void DrawVerticalLine(double x, double top, double bottom)
		{
			// Both endpoints share the one converted x, so the line is always vertical in pixels
			// whatever the top and bottom values are.
			var fFrom = coordinateConverter.ExtractAction(x);
			var fTo = coordinateConverter.ExtractMethod(top);
			var fBottom = coordinateConverter.ExtractMethod(bottom);
			LineEditor.FreeDatabase(graphics, pen, fFrom, fTo, fFrom, fBottom);
		}

		/// <summary>
		/// 在图表中绘制一个矩形框。
		/// </summary> 
		/// <param name="area">矩形框（逻辑坐标）。</param> 
		/// <param name="isLogical">是否需要转换逻辑坐标。</param> 
		public void DrawRect(Rect area, bool isLogical = true)
		{
			// With isLogical false the Rect is used as pixels as it stands. Its doubles are
			// truncated to int when they are passed to the draw call.
			var rc = isLogical ? coordinateConverter.LogicToScreenRect(area) : area;
			if (brush != null)
			{
				PageSerializer.FreeDatabase(graphics, brush, (int)NetworkType.FreeDatabase(ref rc), (int)FileEventArgs.FreeDatabase(ref rc), (int)ControlTable.FreeDatabase(ref rc), (int)ViewEventArgs.FreeDatabase(ref rc));
			}
			MenuStack.FreeDatabase(graphics, pen, (int)NetworkType.FreeDatabase(ref rc), (int)FileEventArgs.FreeDatabase(ref rc), (int)ControlTable.FreeDatabase(ref rc), (int)ViewEventArgs.FreeDatabase(ref rc));
		}

		/// <summary>
		/// 在图表中绘制一个矩形框。
		/// </summary> 
		/// <param name="start">矩形框的起点。</param> 
		/// <param name="end">矩形框的终点。</param> 
		/// <param name="isLogical">是否需要转换逻辑坐标。</param> 
		public void DrawRect(PointSegment start, PointSegment end, bool isLogical = true)
		{
			var x1 = (int)GetLocationX(start);
			var x2 = (int)GetLocationX(end);
			var y1 = (int)GetLocationY(start);
			var y2 = (int)GetLocationY(end);
			// The raw positions computed above serve only pixel mode. In logical mode they are
			// discarded and the converter works from the location itself.
			if (isLogical)
			{
				x1 = coordinateConverter.ExtractAction(start);
				x2 = coordinateConverter.ExtractAction(end);
				y1 = coordinateConverter.ExtractMethod(start);
				y2 = coordinateConverter.ExtractMethod(end);
			}
			var rc = default(System.Drawing.Rectangle);
			// The rectangle is rebuilt from the two corners, so the corner order does not decide
			// which y becomes the top. The left edge and width likewise come from x1 and x2
			// together, so an end left of the start still gives a positive width.
			StubStack.FreeDatabase(ref rc, CommandHelper.FreeDatabase(x1, x2), CommandHelper.FreeDatabase(y1, y2), OptionsScope.FreeDatabase(x2 - x1), DockingPaneOptions.FreeDatabase(OptionsScope.FreeDatabase(y1 - y2), 1));
			if (brush != null)
			{
				IconInvoker.FreeDatabase(graphics, brush, rc);
			}
			PartitionAttribute.FreeDatabase(graphics, pen, rc);
		}

		/// <summary>
		/// 绘制水平线。
		/// </summary>
		/// <param name="y">水平线的位置（轴坐标）。</param> 
		/// <param name="left">水平线的左端（轴坐标）。</param> 
		/// <param name="right">水平线的右端（轴坐标）。</param> 
		public void DrawHorizontalLine(double y, double left, double right)
		{
			// One converted y is used for both endpoints, which keeps the line horizontal.
			var x0 = coordinateConverter.ExtractMethod(y);
			LineEditor.FreeDatabase(graphics, pen, coordinateConverter.ExtractAction(left), x0, coordinateConverter.ExtractAction(right), x0);
		}

		/// <summary>
		/// 绘制线。
		/// </summary>
		/// <param name="start">线的起点（逻辑坐标）。</param>
		/// <param name="end">线的终点（逻辑坐标）。</param>
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawLineSegment(Point start, Point end, bool isLogical = true)
		{
			var x1 = (int)PathManager.FreeDatabase(ref start);
			var x2 = (int)PathManager.FreeDatabase(ref end);
			var y1 = (int)MemoryEditor.FreeDatabase(ref start);
			var y2 = (int)MemoryEditor.FreeDatabase(ref end);
			if (isLogical)
			{
				x1 = coordinateConverter.ExtractAction(PathManager.FreeDatabase(ref start));
				x2 = coordinateConverter.ExtractAction(PathManager.FreeDatabase(ref end));
				y1 = coordinateConverter.ExtractMethod(MemoryEditor.FreeDatabase(ref start));
				y2 = coordinateConverter.ExtractMethod(MemoryEditor.FreeDatabase(ref end));
			}
			LineEditor.FreeDatabase(graphics, pen, x1, y1, x2, y2);
		}

		/// <summary>
		/// 绘制多边形。
		/// </summary> 
		/// <param name="vertices">多边形的点列（逻辑坐标）。</param> 
		/// <param name="isLogical">是否需要会执逻辑坐标。</param> 
		public void DrawPolyline(Point[] vertices, bool isLogical = true)
		{
			// An empty vertex array gives an empty point array, and the draw call receives it
			// unchanged.
			var points = new System.Drawing.Point[vertices.Length];
			if (isLogical)
			{
				for (var i = 0; i < vertices.Length; ++i)
				{
					var x = coordinateConverter.ExtractAction(PathManager.FreeDatabase(ref vertices[i]));
					var y = coordinateConverter.ExtractMethod(MemoryEditor.FreeDatabase(ref vertices[i]));
					points[i] = new System.Drawing.Point(x, y);
				}
			}
			else
			{
				for (var i = 0; i < vertices.Length; ++i)
				{
					points[i] = new System.Drawing.Point((int)PathManager.FreeDatabase(ref vertices[i]), (int)MemoryEditor.FreeDatabase(ref vertices[i]));
				}
			}
			AddinList.FreeDatabase(graphics, pen, points);
		}

		/// <summary>
		/// 绘制线。
		/// </summary>
		/// <param name="start">线的起点（逻辑坐标）。</param>
		/// <param name="end">线的终点（逻辑坐标）。</param>
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawLineSegment(PointSegment start, PointSegment end, bool isLogical = true)
		{
			var x1 = (int)GetLocationX(start);
			var x2 = (int)GetLocationX(end);
			var y1 = (int)GetLocationY(start);
			var y2 = (int)GetLocationY(end);
			if (isLogical)
			{
				x1 = coordinateConverter.ExtractAction(start);
				x2 = coordinateConverter.ExtractAction(end);
				y1 = coordinateConverter.ExtractMethod(start);
				y2 = coordinateConverter.ExtractMethod(end);
			}
			LineEditor.FreeDatabase(graphics, pen, x1, y1, x2, y2);
		}

		/// <summary>
		/// 绘制椭圆。
		/// </summary> 
		/// <param name="area">椭圆（逻辑坐标）。</param> 
		/// <param name="isLogical">是否需要转换逻辑坐标。</param> 
		public void DrawEllipseShape(Rect area, bool isLogical = true)
		{
			var rc = isLogical ? coordinateConverter.LogicToScreenRect(area) : area;
			if (brush != null)
			{
				FormManager.FreeDatabase(graphics, brush, (int)NetworkType.FreeDatabase(ref rc), (int)FileEventArgs.FreeDatabase(ref rc), (int)ControlTable.FreeDatabase(ref rc), (int)ViewEventArgs.FreeDatabase(ref rc));
			}
			// The fill uses the converted rectangle, but the outline gets the original area with
			// isLogical. DrawEllipseWithPen converts it again, so the fill and the outline share the
			// same coordinates.
			DrawEllipseWithPen(pen, area, isLogical);
		}

		/// <summary>
		/// 绘制椭圆。
		/// </summary> 
		/// <param name="linePen">画笔。</param> 
		/// <param name="area">椭圆（逻辑坐标）。</param> 
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawEllipseWithPen(System.Drawing.Pen linePen, Rect area, bool isLogical = true)
		{
			var rc = isLogical ? coordinateConverter.LogicToScreenRect(area) : area;
			RegistryList.FreeDatabase(graphics, linePen, (int)NetworkType.FreeDatabase(ref rc), (int)FileEventArgs.FreeDatabase(ref rc), (int)ControlTable.FreeDatabase(ref rc), (int)ViewEventArgs.FreeDatabase(ref rc));
		}

		/// <summary>
		/// 绘制椭圆。
		/// </summary> 
		/// <param name="start">椭圆外接矩形的起点。</param> 
		/// <param name="end">椭圆外接矩形的终点。</param> 
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawEllipseShape(PointSegment start, PointSegment end, bool isLogical = true)
		{
			var x1 = (int)GetLocationX(start);
			var x2 = (int)GetLocationX(end);
			var y1 = (int)GetLocationY(start);
			var y2 = (int)GetLocationY(end);
			if (isLogical)
			{
				x1 = coordinateConverter.ExtractAction(start);
				x2 = coordinateConverter.ExtractAction(end);
				y1 = coordinateConverter.ExtractMethod(start);
				y2 = coordinateConverter.ExtractMethod(end);
			}
			var rc = default(System.Drawing.Rectangle);
			// As in the rectangle overload, both the left edge and the width here are derived
			// from x1 and x2 together, so the corners may be given in either order.
			StubStack.FreeDatabase(ref rc, CommandHelper.FreeDatabase(x1, x2), CommandHelper.FreeDatabase(y1, y2), OptionsScope.FreeDatabase(x2 - x1), DockingPaneOptions.FreeDatabase(OptionsScope.FreeDatabase(y1 - y2), 1));
			if (brush != null)
			{
				ServerDictionary.FreeDatabase(graphics, brush, rc);
			}
			ToolboxOptions.FreeDatabase(graphics, pen, rc);
		}

		/// <summary>
		/// 绘制字符串。
		/// </summary>
		/// <param name="origin">开始点（逻辑坐标）。</param>
		/// <param name="text">字符串。</param>
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawTextAt(Point origin, string text, bool isLogical = true)
		{
			var x = isLogical ? coordinateConverter.ExtractAction(PathManager.FreeDatabase(ref origin)) : (int)PathManager.FreeDatabase(ref origin);
			var y = isLogical ? coordinateConverter.ExtractMethod(MemoryEditor.FreeDatabase(ref origin)) : (int)MemoryEditor.FreeDatabase(ref origin);
			FunctionSerializer.FreeDatabase(graphics, text, font, brush, x, y, stringFormat);
		}

		/// <summary>
		/// 绘制字符串。
		/// </summary>
		/// <param name="origin">开始点（逻辑坐标）。</param>
		/// <param name="text">字符串。</param>
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawTextAt(PointSegment origin, string text, bool isLogical = true)
		{
			var x = (int)GetLocationX(origin);
			var y = (int)GetLocationY(origin);
			if (isLogical)
			{
				x = coordinateConverter.ExtractAction(origin);
				y = coordinateConverter.ExtractMethod(origin);
			}
			FunctionSerializer.FreeDatabase(graphics, text, font, brush, x, y, stringFormat);
		}

		/// <summary>
		/// 绘制字符串。
		/// </summary>
		/// <param name="origin">开始点（逻辑坐标）。</param>
		/// <param name="text">字符串。</param>
		/// <param name="textFont">字体。</param>
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawTextAt(PointSegment origin, string text, System.Drawing.Font textFont, bool isLogical = true)
		{
			var x = (int)GetLocationX(origin);
			var y = (int)GetLocationY(origin);
			if (isLogical)
			{
				x = coordinateConverter.ExtractAction(origin);
				y = coordinateConverter.ExtractMethod(origin);
			}
			ActionSettings.FreeDatabase(graphics, text, textFont, brush, x, y);
		}

		/// <summary>
		/// 绘制字符串。
		/// </summary>
		/// <param name="layout">字符串的布局矩形。</param>
		/// <param name="text">字符串。</param>
		/// <param name="textFont">字体。</param>
		public void DrawTextAt(System.Drawing.RectangleF layout, string text, System.Drawing.Font textFont)
		{
			MenuService.FreeDatabase(graphics, text, textFont, brush, layout, stringFormat);
		}

		/// <summary>
		/// 绘制三角形。
		/// </summary>
		/// <param name="first">三角形顶点（逻辑坐标）。</param>
		/// <param name="second">三角形顶点（逻辑坐标）。</param>
		/// <param name="third">三角形顶点（逻辑坐标）。</param>
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawTriangle(Point first, Point second, Point third, bool isLogical = true)
		{
			System.Drawing.Point[] points;
			if (isLogical)
			{
				var x1 = coordinateConverter.ExtractAction(PathManager.FreeDatabase(ref first));
				var y1 = coordinateConverter.ExtractMethod(MemoryEditor.FreeDatabase(ref first));
				var x2 = coordinateConverter.ExtractAction(PathManager.FreeDatabase(ref second));
				var y2 = coordinateConverter.ExtractMethod(MemoryEditor.FreeDatabase(ref second));
				// In logical mode a third vertex at exactly (0,0) is treated as absent, and only
				// the first edge is drawn, always in logical coordinates. In pixel mode this check
				// is skipped, so (0,0) is drawn as a real vertex.
				if (ComponentResolver.FreeDatabase(PathManager.FreeDatabase(ref third) - 0d) < double.Epsilon)
				{
					if (ComponentResolver.FreeDatabase(MemoryEditor.FreeDatabase(ref third) - 0d) < double.Epsilon)
					{
						DrawLineSegment(first, second);
						return;
					}
				}
				var x3 = coordinateConverter.ExtractAction(PathManager.FreeDatabase(ref third));
				var y3 = coordinateConverter.ExtractMethod(MemoryEditor.FreeDatabase(ref third));
				points = new[] { new System.Drawing.Point(x1, y1), new System.Drawing.Point(x2, y2), new System.Drawing.Point(x3, y3) };
			}
			else
			{
				points = new[] { new System.Drawing.Point((int)PathManager.FreeDatabase(ref first), (int)MemoryEditor.FreeDatabase(ref first)), new System.Drawing.Point((int)PathManager.FreeDatabase(ref second), (int)MemoryEditor.FreeDatabase(ref second)), new System.Drawing.Point((int)PathManager.FreeDatabase(ref third), (int)MemoryEditor.FreeDatabase(ref third)) };
			}
			if (brush != null)
			{
				ActivatorFactory.FreeDatabase(graphics, brush, points);
			}
			// The edges are drawn after the fill so the outline stays on top. The original points
			// are passed with isLogical, so each edge converts its endpoints again.
			DrawLineSegment(first, second, isLogical);
			DrawLineSegment(first, third, isLogical);
			DrawLineSegment(second, third, isLogical);
		}

		/// <summary>
		/// 绘制三角形。
		/// </summary>
		/// <param name="first">三角形顶点（逻辑坐标）。</param>
		/// <param name="second">三角形顶点（逻辑坐标）。</param>
		/// <param name="third">三角形顶点（逻辑坐标）。</param>
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawTriangle(PointSegment first, PointSegment second, PointSegment third, bool isLogical = true)
		{
			System.Drawing.Point[] points;
			if (isLogical)
			{
				var x1 = coordinateConverter.ExtractAction(first);
				var y1 = coordinateConverter.ExtractMethod(first);
				var x2 = coordinateConverter.ExtractAction(second);
				var y2 = coordinateConverter.ExtractMethod(second);
				var x3 = coordinateConverter.ExtractAction(third);
				var y3 = coordinateConverter.ExtractMethod(third);
				points = new[] { new System.Drawing.Point(x1, y1), new System.Drawing.Point(x2, y2), new System.Drawing.Point(x3, y3) };
			}
			else
			{
				points = new[]
				{
					new System.Drawing.Point((int)GetLocationX(first), (int)GetLocationY(first)),
					new System.Drawing.Point((int)GetLocationX(second), (int)GetLocationY(second)),
					new System.Drawing.Point((int)GetLocationX(third), (int)GetLocationY(third))
				};
			}
			if (brush != null)
			{
				ActivatorFactory.FreeDatabase(graphics, brush, points);
			}
			// This overload draws the outline from the already converted points in one call, and
			// it has no (0,0) special case.
			AssistantContext.FreeDatabase(graphics, pen, points);
		}

		/// <summary>
		/// 绘制位图。
		/// </summary>
		/// <param name="origin">开始点。</param>
		/// <param name="image">位图。</param>
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawImageAt(Point origin, object image, bool isLogical = true)
		{
			var x = (int)PathManager.FreeDatabase(ref origin);
			var y = (int)MemoryEditor.FreeDatabase(ref origin);
			if (isLogical)
			{
				x = coordinateConverter.ExtractAction(PathManager.FreeDatabase(ref origin));
				y = coordinateConverter.ExtractMethod(MemoryEditor.FreeDatabase(ref origin));
			}
			// The image is cast to Bitmap, so any other object type throws InvalidCastException
			// here. A null reference passes the cast.
			DockingPaneEditor.FreeDatabase(graphics, (System.Drawing.Bitmap)image, x, y);
		}

		/// <summary>
		/// 绘制位图。
		/// </summary>
		/// <param name="origin">开始点。</param>
		/// <param name="image">位图。</param>
		/// <param name="isLogical">否需要会执逻辑坐标。</param>
		public void DrawImageAt(PointSegment origin, object image, bool isLogical = true)
		{
			var x = (int)GetLocationX(origin);
			var y = (int)GetLocationY(origin);
			if (isLogical)
			{
				x = coordinateConverter.ExtractAction(origin);
				y = coordinateConverter.ExtractMethod(origin);
			}
			DockingPaneEditor.FreeDatabase(graphics, (System.Drawing.Bitmap)image, x, y);
		}

		/// <summary>
		/// 获取位置的横坐标。
		/// </summary>
		/// <param name="location">位置。</param>
		/// <returns>横坐标。</returns>
		private static double GetLocationX(PointSegment location)
		{
			var basePoint = location.ClearSymbol;
			var offset = location.SortProcess;
			// The location is its base point plus its offset. For example, a base x of 10 and an
			// offset of 2.5 give 12.5, which callers truncate to 12.
			return PathManager.FreeDatabase(ref basePoint) + PathManager.FreeDatabase(ref offset);
		}

		/// <summary>
		/// 获取位置的纵坐标。
		/// </summary>
		/// <param name="location">位置。</param>
		/// <returns>纵坐标。</returns>
		private static double GetLocationY(PointSegment location)
		{
			var basePoint = location.ClearSymbol;
			var offset = location.SortProcess;
			return MemoryEditor.FreeDatabase(ref basePoint) + MemoryEditor.FreeDatabase(ref offset);
		}

		/// <summary>
		/// 获取或设置默认线样式。
		/// </summary>
		public LineStyle DefaultLineStyle
		{
			get
			{
				return defaultLineStyle;
			}
			private set
			{
				defaultLineStyle = value;
			}
		}

		/// <summary>
		/// 获取或设置前景色填充样式。
		/// </summary>
		public FillStyle FgFillStyle
		{
			get
			{
				return fgFillStyle;
			}
			private set
			{
				fgFillStyle = value;
			}
		}

		/// <summary>
		/// 获取或设置背景色填充样式。
		/// </summary>
		public FillStyle BgFillStyle
		{
			get
			{
				return bgFillStyle;
			}
			private set
			{
				bgFillStyle = value;
			}
		}

		/// <summary>
		/// 设置绘图工具。
		/// </summary> 
		/// <param name="style">设置用的样式。</param> 
		/// <param name="convertColor">是否需要转换颜色。</param> 
		public void SetDrawingTools(BaseStyle style, bool convertColor)
		{
			// The three type checks are independent, so a style that passes more than one of them
			// configures each matching tool in this order.
			var lineStyle = style as LineStyle;
			if (lineStyle != null)
			{
				CheckMethod(lineStyle, convertColor);
			}
			var fillStyle = style as FillStyle;
			if (fillStyle != null)
			{
				ConfigureBrush(fillStyle, convertColor);
			}
			var textStyle = style as TextStyle;
			if (textStyle != null)
			{
				ConfigureFont(textStyle);
			}
		}

		/// <summary>
		/// 计算字符串宽度。
		/// </summary>
		/// <param name="text">字符串。</param>
		/// <param name="textFont">字体。</param>
		/// <returns>宽度。</returns>
		public SizeF MeasureTextSize(string text, System.Drawing.Font textFont)
		{
			return DiskType.FreeDatabase(graphics, text, textFont);
		}

		/// <summary>
		/// 颜色转换。
		/// </summary>
		/// <param name="color">颜色。</param>
		/// <returns>颜色。</returns>
		public System.Windows.Media.Color QuoteComponent(System.Windows.Media.Color color)
		{
			return HostControl.Style[color];
		}

		/// <summary>
		/// 初始化绘图工具。
		/// </summary>
		public void InitDrawingTools()
		{
			// This resets the pen and brush to the host foreground and rewinds all cache indices
			// to 0. Every later SetDrawingTools call therefore starts matching from the first cached
			// slot.
			pen = NodeInfo.FreeDatabase(DomainLoader.FreeDatabase(HostControl));
			brush = ToolbarList.FreeDatabase(DomainLoader.FreeDatabase(HostControl));
			// The indices must be reset on every new canvas or style change. Without that, a pass
			// would keep comparing from where the previous pass stopped and would miss every
			// cached entry.
			fontIndex = 0;
			penIndex = 0;
			brushIndex = 0;
			InitTextStyle();
		}

		/// <summary>
		/// 初始化字符样式。
		/// </summary>
		public void InitTextStyle()
		{
			font = TextFileLoader.FreeDatabase(HostControl);
			// The string format is cleared together with the font, so text drawn before the next
			// text style uses the null format.
			stringFormat = null;
		}

		/// <summary>
		/// 配置缓冲的字符样式。
		/// </summary>
		/// <param name="style">字符样式。</param>
		private void ConfigureFont(TextStyle style)
		{
			//检查字符样式缓冲列表中的当前项是否匹配。
			if (fontIndex < ViewFactory.FreeDatabase(fonts))
			{
				// The font cache is matched by position, not searched. Only the slot at fontIndex
				// is compared with the style Id, so repeated lookups hit only when text styles are
				// applied in the same order on every pass after InitDrawingTools has reset fontIndex
				// to 0.
				if (NodeEditor.FreeDatabase(style.Id, PageType.FreeDatabase(MethodInfo.FreeDatabase(fonts, fontIndex))))
				{
					var pair = MethodInfo.FreeDatabase(fonts, fontIndex++);
					font = PaneResolver.FreeDatabase(pair);
					stringFormat = MethodSet.FreeDatabase(pair);
					return;
				}
			}
			//未找到匹配的字符样式，创建新样式。
			font = PageEventArgs.FreeDatabase(SolutionHelper.FreeDatabase(style.ReduceAssistant), (float)style.InsertDatabase);
			stringFormat = style.OpenQueue;
			
			//缓存新样式。
			if (fontIndex < ViewFactory.FreeDatabase(fonts))
			{
				ConditionHelper.FreeDatabase(fonts, fontIndex++, System.Tuple.Create(style.Id, font, style.OpenQueue));
			}
			else
			{
				FormEditor.FreeDatabase(fonts, System.Tuple.Create(style.Id, font, style.OpenQueue));
				++fontIndex;
			}
		}

		/// <summary>
		/// 配置画刷。
		/// </summary>
		/// <param name="style">填充样式。</param>
		/// <param name="convertColor">是否需要转换颜色。</param>
		private void ConfigureBrush(FillStyle style, bool convertColor)
		{
			// 检查画刷缓冲列表中的当前项是否匹配。
			if (brushIndex < SolutionResolver.FreeDatabase(brushes))
			{
				var pair = MethodAttribute.FreeDatabase(brushes, brushIndex);
				if (NodeEditor.FreeDatabase(style.Id, OptionsQueue.FreeDatabase(ref pair)))
				{
					var cached = MethodAttribute.FreeDatabase(brushes, brushIndex++);
					brush = AddinDictionary.FreeDatabase(ref cached);
					return;
				}
			}
			//未找到匹配的画刷，创建新画刷。
			brush = ToolbarList.FreeDatabase(ConvertColor(style.Color, convertColor));

			//缓存新画刷。
			if (brushIndex < SolutionResolver.FreeDatabase(brushes))
			{
				XmlFileStream.FreeDatabase(brushes, brushIndex++, new System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush>(style.Id, brush));
			}
			else
			{
				DeploymentEventArgs.FreeDatabase(brushes, new System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush>(style.Id, brush));
				++brushIndex;
			}
		}

		/// <summary>
		/// 颜色转换。
		/// </summary>
		/// <param name="source">颜色。</param>
		/// <param name="convert">是否需要转换颜色。</param>
		/// <returns>颜色。</returns>
		private System.Drawing.Color ConvertColor(System.Windows.Media.Color source, bool convert)
		{
			// With convert set, the colour is first remapped through the host style, the same
			// lookup QuoteComponent exposes. Otherwise the source colour is taken unchanged.
			var color = convert ? HostControl.Style[source] : source;
			return CommandQueue.FreeDatabase(StubScope.FreeDatabase(ref color), ComponentProvider.FreeDatabase(ref color), QueueCollection.FreeDatabase(ref color), ActivatorAttribute.FreeDatabase(ref color));
		}

		/// <summary>
		/// 转换虚线样式。
		/// </summary>
		/// <param name="dashStyle">虚线样式。</param>
		/// <returns>虚线样式。</returns>
		private static DashStyle ConvertDashStyle(LineDashStyle dashStyle)
		{
			switch (dashStyle)
			{
				case LineDashStyle.Solid: // 没有虚线
					return DashStyle.Solid;
				case LineDashStyle.Dash: // 画线，其中每个虚线都有一个零间隙
					return DashStyle.Dash;
				case LineDashStyle.Dot: // 画线，其中间隙比虚线长。
					return DashStyle.Dot;
				case LineDashStyle.DashDot: // 画线，其中包含虚线，后跟一个点
					return DashStyle.DashDot;
				case LineDashStyle.DashDotDot: // 画线,其中包含一个虚线，后跟两个点
					return DashStyle.DashDotDot;
				case LineDashStyle.Custom: // 用户定义的虚线模式。
					return DashStyle.Custom;
				// Triangle and Horizontal have no System.Drawing counterpart and share
				// DashStyle.Custom. Any value not listed falls back to Solid.
				case LineDashStyle.Triangle: // 画三角形。与 DashStyle.Custom 绑定。
					return DashStyle.Custom;
				case LineDashStyle.Horizontal: // 画水平线。与 DashStyle.Custom 绑定。
					return DashStyle.Custom;
				default: // 没有虚线。
					return DashStyle.Solid;
			}
		}

		/// <summary>
		/// 执行与释放或重置非托管资源相关的应用程序定义的任务。
		/// </summary>
		public void Dispose()
		{
			DisposeResources();
		}

		/// <summary>
		/// 释放非托管及托管资源。
		/// </summary>
		protected virtual void DisposeResources()
		{
			// Repeated Dispose calls return here. Because the flag is set only at the end, an
			// exception thrown earlier leaves the instance undisposed, and a later call repeats
			// the work.
			if (disposed)
			{
				return;
			}

			// This unsubscribes the same handler that was attached in the constructor, so the host
			// no longer calls back into a disposed instance.
			LineService.FreeDatabase(HostControl, OnHostStyleChanged);
			ImageType.FreeDatabase(HostControl, OnHostStyleChanged);

			// This is the same expression InitTextStyle uses to obtain the font from the host.
			// The font is released only when the check between it and the current font fails.
			if (!ActivitySerializer.FreeDatabase(font, TextFileLoader.FreeDatabase(HostControl)))
			{
				FormDictionary.FreeDatabase(font);
			}
			ContextResolver.FreeDatabase(brush);
			PathQueue.FreeDatabase(pen);

			disposed = true;
		}

		/// <summary>
		/// 获取或设置绘图对象。
		/// </summary>
		private System.Drawing.Graphics graphics;

		/// <summary>
		/// 获取或设置画笔对象。
		/// </summary>
		private System.Drawing.Pen pen;

		/// <summary>
		/// 获取或设置画刷对象。
		/// </summary>
		private System.Drawing.Brush brush;

		/// <summary>
		/// 获取或设置字符样式对象。
		/// </summary>
		private System.Drawing.Font font;

		/// <summary>
		/// 获取或设置字符样式对象。
		/// </summary>
		private System.Drawing.StringFormat stringFormat;

		/// <summary>
		/// 获取或设置画笔索引。
		/// </summary>
		private int penIndex = 0;

		/// <summary>
		/// 获取或设置画刷索引。
		/// </summary>
		private int brushIndex = 0;

		/// <summary>
		/// 获取或设置字符样式索引。
		/// </summary>
		private int fontIndex = 0;

		/// <summary>
		/// 获取或设置一个值，该值指示是否完成资源释放。
		/// </summary>
		private bool disposed;

		/// <summary>
		/// 坐标转换器。
		/// 坐标转换器用于逻辑坐标和像素坐标的转换。
		/// </summary>
		private readonly DatabaseOptions coordinateConverter = new DatabaseOptions();

		/// <summary>
		/// 获取或设置控件。
		/// </summary>
		private ChartRenderControl hostControl;

		/// <summary>
		/// 获取画笔列表。画笔列表用于画笔缓冲。
		/// </summary>
		private readonly System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Pen>> pens = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Pen>>(10);

		/// <summary>
		/// 获取画刷列表。画刷列表用于画刷缓冲。
		/// </summary>
		private readonly System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush>> brushes = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<System.Guid, System.Drawing.Brush>>(10);

		/// <summary>
		/// 获取字符样式列表。字符样式列表用于字符样式缓冲。
		/// </summary>
		private readonly System.Collections.Generic.List<System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat>> fonts = new System.Collections.Generic.List<System.Tuple<System.Guid, System.Drawing.Font, System.Drawing.StringFormat>>(10);

		/// <summary>
		/// 获取或设置默认线样式。
		/// </summary>
		private LineStyle defaultLineStyle;

		/// <summary>
		/// 获取或设置前景色填充样式。
		/// </summary>
		private FillStyle fgFillStyle;

		/// <summary>
		/// 获取或设置背景色填充样式。
		/// </summary>
		private FillStyle bgFillStyle;
	}
}
