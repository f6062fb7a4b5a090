/*
 * Chart that takes its renderer from TickChartRenderer and keeps PricePower as ten to the power of
 * PriceScale, recomputed whenever PriceScale changes.
 */
using System.Windows;

namespace GarsaVik.Client.GFX.Charts
{
    public sealed class TickChart : BaseChart
    {
        internal double PricePower { get; private set; }

        public static readonly DependencyProperty PriceScaleProperty = DependencyProperty.Register("PriceScale", typeof(int), typeof(TickChart), new PropertyMetadata(0,
            (o, args) => { ((TickChart) o).UpdateIncrement(); }));

        public int PriceScale
        {
            get { return (int) GetValue(PriceScaleProperty); }
            set { SetValue(PriceScaleProperty, value); }
        }

        public TickChart()
        {
            Initialize();
        }

        /// <summary>
        /// A PriceScale of 0 keeps the previous PricePower, which starts at 0; otherwise 2 gives
        /// 100 and -2 gives 0.01.
        /// </summary>
        private void UpdateIncrement()
        {
            if (PriceScale == 0)
                return;
            PricePower = System.Math.Pow(10, PriceScale);
        }

        internal override IChart2DRenderer GetRenderer()
        {
            return new TickChartRenderer(this);
        }
    }
}
