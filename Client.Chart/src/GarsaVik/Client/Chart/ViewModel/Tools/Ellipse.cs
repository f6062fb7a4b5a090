namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	using System.Drawing;
	using System.Windows;
	using System.Windows.Forms;
	using global::Client.Contracts;
	using GarsaVik.Client.Chart;
	using GarsaVik.Client.LayoutControls.Tools;
	using static GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis;

	using ToolBar = GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis.ToolBar;

	/// <summary>
	/// Представляет эллипс, круг.
	/// </summary>
	public class Ellipse : Rectangle
	{
		/// <summary>
		/// Создает <see cref="Ellipse"/>.
		/// </summary>
		public Ellipse()
			: base(Model.Programming.Chart.ToolType.Ellipse)
		{
		}

		/// <summary>
		/// Инициализация из базы данных.
		/// </summary>
		/// <param name="entity">Элемент с данными.</param>
		public Ellipse(Model.Client.Chart.IChartTool entity)
			: base(entity)
		{
		}

		/// <summary>
		/// Нарисовать фигуру.
		/// </summary>
		/// <param name="drawer">Объект рисования.</param>
		protected override void DrawShape(IChartDrawingSurface drawer)
		{
			// The same two opposite corners as the rectangle define the bounding box of the
			// ellipse.
			drawer.DrawRect(new PointSegment(Points[0], EmptyOffset), new PointSegment(Points[Points.Length - 1], EmptyOffset), IsAbsolutePositioning);
		}

		protected override System.Windows.Forms.Cursor JoinCommand()
		{
			// A new cursor object is created and stored on every call.
			Win32Cursor = new Win32Cursor(ToolBar.Ellipse);
			return Win32Cursor.Cursor;
		}
	}
}
