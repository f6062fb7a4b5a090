using SharpDX;

namespace GarsaVik.Client.GFX.Charts
{
    internal class TickChartRenderer : BaseChartRenderer<TickChart>
    {
        public TickChartRenderer(TickChart tickChart) : base(tickChart)
        {
        }

        protected override RectangleF GetPixelBounds()
        {
            return new RectangleF(0f, 0f, Width, Height);
        }
    }
}
