/*
 * Holds shared layout and behaviour settings for the client, grouped by feature area in nested
 * static classes. Most are mutable static fields rather than constants, so any code can change
 * them at runtime and later readers see the new value. Only the four const members are fixed at
 * compile time.
 */
namespace GarsaVik.Client.LayoutControls.Tools.Theme
{
	using System.Drawing;
	using System.Windows;

	/// <summary>
	/// Global System Parameters
	/// </summary>
	public static class GarsaVikParameters
	{
		/// <summary>
		/// An integer counterpart of WPF Thickness, used where whole-pixel margins are needed.
		/// </summary>
		public struct IntThickness
		{
			public int Left;

			public int Top;

			public int Right;

			public int Bottom;

			public IntThickness(int uniformLength)
			{
				this.Left = this.Top = this.Right = this.Bottom = uniformLength;
			}

			public IntThickness(int left, int top, int right, int bottom)
			{
				this.Left = left;
				this.Top = top;
				this.Right = right;
				this.Bottom = bottom;
			}

			/// <summary>
			/// Each side is scaled and truncated toward zero; for example, (6, 51, 6, 6) * 1.5
			/// gives (9, 76, 9, 9) because 76.5 becomes 76.
			/// </summary>
			public static IntThickness operator *(IntThickness thickness, double x)
			{
				return new IntThickness((int)(thickness.Left * x), (int)(thickness.Top * x), (int)(thickness.Right * x), (int)(thickness.Bottom * x));
			}

			/// <summary>
			/// The conversion is explicit, but every int side fits exactly in the double sides of
			/// Thickness.
			/// </summary>
			public static explicit operator Thickness(IntThickness val)
			{
				return new Thickness(val.Left, val.Top, val.Right, val.Bottom);
			}
		}

		public static class Documents
		{
            public static string BaseFolder = "<unreadable>";

			public static class PreviewSaveImage
			{
				public static IntThickness DocumentOutline = new IntThickness(6, 51, 6, 6);
				public static Thickness WindowOutline = new Thickness(3);
				/// <summary>
				/// These GDI+ objects are created once, when the class is first used, and are
				/// shared by every caller.
				/// </summary>
				public static Font Font = new Font("<unreadable>", 10);
				public static System.Drawing.Brush Brush = new SolidBrush(Color.Black);
			}
		}

		public static class Reports
		{
			public static Thickness ChartTitleMarginFromDiagram = new Thickness(5, 3, 0, 0);
		}
		
		public static class MarketAnalysis
		{
			public static class Charts
			{
				public static int MaximumNumberOfOpenCharts = 32;
				public static int SaveChartMinimumWidth = 100;
				public static int SaveChartMinimumHeight = 100;
			}
		}
		
		public static class StatusBar
		{
			public static double MinimalSizeWidth = 1024;
		}

		public static class ATSManagement
		{
			public static int MaximumNumberOfATS = 16;
			public static int MaximumNumberOfDublicates = 15;

		}

		public static class Common
		{
            public const int MaxCommentLength = 160;
            public const int MaxCopies = 3;
			public static double ScrollPixelLimit = 4;
			public static int ToolTipInitialShowDelay = 700;
			/// <summary>
			/// This value is computed once during type initialization, so later changes to
			/// ToolTipInitialShowDelay do not update it.
			/// </summary>
			public static System.TimeSpan DxToolTipInitialShowDelay = System.TimeSpan.FromMilliseconds(ToolTipInitialShowDelay);
			public static int ToolTipShowDuration = 60000;
			public static double ToolTipMaxWidth = 400;

			public static class Windows
			{
				public static double BaseDialogWidth = 405;
			}

			public static class WorkspaceTabs
			{
                public static double MinimizedWidth = 20;
                public static double MinimizedHeight = 20;
                public static double MinTabsWidth = 287;
                public static double MinCenterWidth = 250;
                public static double MinTabsHeight = 181;
                public static double MaxWidth = 0.5;
                public static double MaxHeight = 0.5;
				public static GridLength TabsWidthPixelLeft = new GridLength(295, GridUnitType.Pixel);
				public static GridLength TabsWidthPixelRight = new GridLength(295, GridUnitType.Pixel);
                public static GridLength TabsHeightPixel = new GridLength(250, GridUnitType.Pixel);
                public static GridLength TabsHeightPixelDefault = new GridLength(160, GridUnitType.Pixel);
			}
		}

		public static class Optimization
		{
			public const string OptimizationTabsTitlePrefix = "";
		}

		public static class Testing
		{
			public const string TestingTabsTitlePrefix = "T: ";
		}
	}
}
