/*
 * Chart that draws through BalanceChartRenderer, owns a tooltip helper, and shows Y axis labels
 * with two decimal places.
 */
using System.Windows;
using GarsaVik.Client.GFX.Data;
using GarsaVik.Client.GFX.Tools;
using GarsaVik.Client.LayoutControls.Tools;
using SharpDX.DirectWrite;

namespace GarsaVik.Client.GFX.Charts
{
    public sealed class BalanceChart : BaseChart
    {
        private readonly ExToolTipService _exToolTipService = new ExToolTipService();

        public BalanceChart()
        {
            // Must run first so that GetRenderer supplies the renderer before the chart is used;
            // the axes already exist from the base constructor.
            Initialize();
            
            AxisY.LabelFormat = "### ##0.00";
        }

        public ExToolTipService ToolTipService
        {
            get { return _exToolTipService; }
        }

        internal override IChart2DRenderer GetRenderer()
        {
            return new BalanceChartRenderer(this);
        }

    }
}
