using System;

namespace Client.Chart
{
    /// <summary>
    /// Texts of the errors that the chart control logs.
    /// </summary>
    internal static class ExceptionsTexts
    {
        internal static readonly ChartTexts Chart = new ChartTexts();

        internal sealed class ChartTexts
        {
            internal readonly DrawingTexts Drawing = new DrawingTexts();
        }

        internal sealed class DrawingTexts
        {
            internal string Drawing
            {
                get { return "Chart drawing failed"; }
            }

            internal string NullViewModel
            {
                get { return "The chart has no view model to draw"; }
            }

            internal string ExceptionWrapper(Exception e)
            {
                return e.ToString();
            }
        }
    }

    /// <summary>
    /// Names of the chart tools that the view model creates by type name.
    /// </summary>
    internal static class ChartToolType
    {
        /// <summary>
        /// The cross tool.
        /// </summary>
        internal static readonly string GridCrossLine = typeof(ContextList).FullName;
    }
}
