using SharpDX;
using SharpDX.Direct2D1;

namespace GarsaVik.Client.GFX.Interfaces
{
    internal interface IDX2DDeviceManager : IDX11DeviceManager
    {
        RenderTarget D2DRenderTarget { get; }
        Factory D2DFactory { get; }
        SharpDX.DirectWrite.Factory DWFactory { get; }

        /// <summary>
        /// The target's DPI over 96, e.g. 2 at 192 DPI.
        /// </summary>
        Size2F DpiRatio { get; }
    }
}
