using System.Windows;
using GarsaVik.Client.Chart.ViewModel.DrawTools;
using GarsaVik.Client.Chart.ViewModel.Tools.Design.TextType;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Chart.Extensions;
using GarsaVik.Model.Programming.Chart;
using System;
using System.Windows.Forms;
using System.Windows.Media;
using Client.Chart;
using Client.Contracts;


namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	/// <summary>
	/// Shape
	/// </summary>
	public class Shape : BaseTool
	{
		/// <summary>
		/// Number of shape points
		/// </summary>
		protected const int optionsSet = 5;

		/// <summary>
		/// Array of shape points
		/// </summary>
		protected Point[] timerDisposed;

		/// <summary>
		/// Default red outline with a semi-transparent yellow fill, alpha 77 of 255.
		/// </summary>
		protected bool fontEnabled;

		internal BitmapEventArgs lockCache;

		protected bool lastLog = true;


		/// <summary>
		/// Creates a tool of the specified type with default settings
		/// </summary>
		/// <param name="toolType">Type of tool</param>
		public Shape(ToolType toolType) : base(toolType)
		{
			InitDefaultProperties();
		}

		/// <summary>
		/// Creates a tool based on a sample tool
		/// </summary>
		/// <param name="tool">Pattern tool</param>
		public Shape(IChartTool tool) : base(tool)
		{
			// ChartSectionId is copied explicitly so the shape keeps its chart section.
			parentPropStore = new ShareProperties(tool.Properties) {ChartSectionId = tool.Properties.ChartSectionId};
		}

		/// <summary>
		/// Graphic sign of the interface
		/// </summary>
		public override IChartItemRenderer BodyRenderer => this;

		/// <summary>
		/// Text attribute of the interface
		/// </summary>
		public override IChartItemRenderer HeaderRenderer => PackageSettings.reasonLength;

		/// <summary>
		/// Graphic sign of the indicator
		/// </summary>
		public override IChartItemRenderer IndicatorBodyRenderer => this;

		/// <summary>
		/// Sign text interface
		/// </summary>
		public override IChartItemRenderer IndicatorHeaderRenderer => PackageSettings.reasonLength;

		/// <summary>
		/// Инициализация полей свойств по умолчанию
		/// </summary>
		void InitDefaultProperties()
		{
			parentPropStore = new ShareProperties
			{
				Style = new LineStyle{Color = Color.FromRgb(255, 0, 0)},
				Style2 = new FillStyle{Color = Color.FromArgb(77, 255, 255, 0)}
			};
		}

		/// <summary>
		/// Modify coordinates directly in the Draw method
		/// </summary>
		protected virtual bool ShowPath(Point[] points)
		{
			// Hook for derived shapes; the base accepts any point set.
			return true;
		}

		protected bool AttachToolbar(PathProvider provider, Point[] points, bool convert = true)
		{
			var result = points;
			if (convert)
			{
				// The converter is created on first use from the provider and then reused, so
				// later calls with another provider still use the first one.
				if (lockCache == null)
				{
					lockCache = BaseTool.ResolveChartController(provider);
				}
				// A new array is filled so the caller's points are left unchanged; with convert
				// false the input array is passed on as is.
				result = new Point[points.Length];
				for (var i = 0; i < points.Length; i++)
				{
					result[i] = lockCache.ProcessTextFile(points[i]);
				}
			}
			return ShowPath(result);
		}
	}
}
