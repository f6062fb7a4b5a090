/*
 * Event data holding the chart tool an event concerns, set once at construction.
 */
using System;
using GarsaVik.Model.Client.Chart;

namespace GarsaVik.Model.Client.Chart.Events
{
    public class ChartToolEventArgs : EventArgs
    {
        public ChartToolEventArgs(IChartTool tool)
        {
            Tool = tool;
        }

        public IChartTool Tool { get; private set; }
    }
}
