using GarsaVik.Client.GFX.Interfaces;
using SharpDX;
using SharpDX.Direct2D1;
using Point = System.Windows.Point;

namespace GarsaVik.Client.GFX.Charts
{
    /// <summary>
    /// A chart's renderer as its chart, its series and the device host see it.
    /// </summary>
    internal interface IChart2DRenderer : IRenderer, IInputDX
    {
        bool JustResized { get; set; }
        RectangleF PixelBounds { get; }
        RenderTarget RenderTarget { get; }
        Point TranslateToVisual(Point point);
        void InvalidateTheme();
    }
}
