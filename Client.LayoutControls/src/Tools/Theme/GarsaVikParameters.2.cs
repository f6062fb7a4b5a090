/*
 * Central table of layout sizes, limits and tooltip timings used across the client, grouped by
 * feature area in nested static classes, plus a small integer thickness struct. Most values are
 * public static fields, not constants, so any code can change them at runtime and later readers
 * see the new value. The const ones are copied into callers when those callers compile.
 */
using System;
using System.Drawing;
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.Theme
{
    public static class GarsaVikParameters
    {
        public static class Documents
        {
            public static string BaseFolder = "garsaVik Marketplace";
            public static class PreviewSaveImage
            {
                public static IntThickness DocumentOutline = new IntThickness(6, 51, 6, 6);
                public static Thickness WindowOutline = new Thickness(3);
                /// <summary>
                /// Font and SolidBrush here are System.Drawing GDI+ objects held in static fields
                /// and shared by every caller.
                /// </summary>
                public static Font Font = new Font("Verdana", 10);

                public static Brush Brush = new SolidBrush(Color.Black);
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
            /// Field initializers run in textual order, so this reads 700 and becomes 700 ms.
            /// Assigning ToolTipInitialShowDelay later does not update it.
            /// </summary>
            public static TimeSpan DxToolTipInitialShowDelay = TimeSpan.FromMilliseconds(ToolTipInitialShowDelay);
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
                /// <summary>
                /// Unlike the plain doubles above, these pixel GridLength values can be assigned
                /// directly to grid row or column sizes.
                /// </summary>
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

        /// <summary>
        /// Integer counterpart to WPF Thickness, used for outlines measured in whole pixels.
        /// </summary>
        public struct IntThickness
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;

            public IntThickness(int uniformLength)
            {
                Left = Top = Right = Bottom = uniformLength;
            }

            public IntThickness(int left, int top, int right, int bottom)
            {
                Left = left;
                Top = top;
                Right = right;
                Bottom = bottom;
            }

            public static IntThickness operator *(IntThickness i, double d)
            {
                // Each side is multiplied and then truncated toward zero by the int cast. For
                // example, DocumentOutline (6, 51, 6, 6) times 1.5 gives (9, 76, 9, 9), because
                // 76.5 becomes 76.
                return new IntThickness((int)(i.Left * d), (int)(i.Top * d), (int)(i.Right * d), (int)(i.Bottom * d));
            }

            public static explicit operator Thickness(IntThickness i)
            {
                // Copies the four sides into a WPF Thickness as doubles.
                return new Thickness(i.Left, i.Top, i.Right, i.Bottom);
            }
        }
    }
}
