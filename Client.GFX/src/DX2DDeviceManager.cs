using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GarsaVik.Client.GFX.Interfaces;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Direct3D11;
using SharpDX.DXGI;
using SharpDX.Mathematics.Interop;
using AlphaMode = SharpDX.Direct2D1.AlphaMode;
using Device = SharpDX.Direct3D11.Device;
using Factory = SharpDX.Direct2D1.Factory;
using PixelFormat = SharpDX.Direct2D1.PixelFormat;

namespace GarsaVik.Client.GFX
{
    /// <summary>
    /// A Direct3D 11 texture that Direct2D draws into through its DXGI surface. Each frame is
    /// copied to a staging texture and from there into a WPF bitmap.
    /// </summary>
    internal sealed class DX2DDeviceManager : IDX2DDeviceManager, IDisposable
    {
        private Device _device;
        private Texture2D _renderTarget;
        private Texture2D _staging;
        private RenderTarget _d2dRenderTarget;
        private Factory _d2dFactory;
        private SharpDX.DirectWrite.Factory _dwFactory;
        private readonly Size2F _dpi;

        /// <summary>
        /// Width and height are in pixels; dpi is the DPI Direct2D draws at.
        /// </summary>
        internal DX2DDeviceManager(int width, int height, Size2F dpi)
        {
            _dpi = dpi;
            _device = new Device(SharpDX.Direct3D.DriverType.Hardware, DeviceCreationFlags.BgraSupport);
            var description = new Texture2DDescription
            {
                Width = width,
                Height = height,
                MipLevels = 1,
                ArraySize = 1,
                Format = Format.B8G8R8A8_UNorm,
                SampleDescription = new SampleDescription(1, 0),
                Usage = ResourceUsage.Default,
                BindFlags = BindFlags.RenderTarget | BindFlags.ShaderResource
            };
            _renderTarget = new Texture2D(_device, description);
            description.Usage = ResourceUsage.Staging;
            description.BindFlags = BindFlags.None;
            description.CpuAccessFlags = CpuAccessFlags.Read;
            _staging = new Texture2D(_device, description);

            _d2dFactory = new Factory();
            _dwFactory = new SharpDX.DirectWrite.Factory();
            using (var surface = _renderTarget.QueryInterface<Surface>())
            {
                _d2dRenderTarget = new RenderTarget(_d2dFactory, surface, new RenderTargetProperties(RenderTargetType.Default,
                    new PixelFormat(Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied), dpi.Width, dpi.Height,
                    RenderTargetUsage.None, FeatureLevel.Level_DEFAULT));
            }
        }

        public Texture2D RenderTarget { get { return _renderTarget; } }
        public RenderTarget D2DRenderTarget { get { return _d2dRenderTarget; } }
        public Factory D2DFactory { get { return _d2dFactory; } }
        public SharpDX.DirectWrite.Factory DWFactory { get { return _dwFactory; } }
        public Size2F DpiRatio { get { return new Size2F(_dpi.Width / 96f, _dpi.Height / 96f); } }

        /// <summary>
        /// A bitmap of the texture's size; its DPI gives it the size the renderer drew in.
        /// </summary>
        internal WriteableBitmap CreateBitmap()
        {
            return new WriteableBitmap(_renderTarget.Description.Width, _renderTarget.Description.Height,
                _dpi.Width, _dpi.Height, PixelFormats.Pbgra32, null);
        }

        /// <summary>
        /// Draws one frame on a transparent target and copies it into the bitmap.
        /// </summary>
        internal void Draw(IRenderer renderer, WriteableBitmap bitmap)
        {
            _d2dRenderTarget.BeginDraw();
            _d2dRenderTarget.Clear(new RawColor4(0f, 0f, 0f, 0f));
            renderer.Render();
            _d2dRenderTarget.EndDraw();

            var context = _device.ImmediateContext;
            context.CopyResource(_renderTarget, _staging);
            var box = context.MapSubresource(_staging, 0, MapMode.Read, SharpDX.Direct3D11.MapFlags.None);
            try
            {
                bitmap.WritePixels(new Int32Rect(0, 0, bitmap.PixelWidth, bitmap.PixelHeight), box.DataPointer,
                    box.RowPitch * bitmap.PixelHeight, box.RowPitch);
            }
            finally
            {
                context.UnmapSubresource(_staging, 0);
            }
        }

        public void Dispose()
        {
            Utilities.Dispose(ref _d2dRenderTarget);
            Utilities.Dispose(ref _dwFactory);
            Utilities.Dispose(ref _d2dFactory);
            Utilities.Dispose(ref _staging);
            Utilities.Dispose(ref _renderTarget);
            Utilities.Dispose(ref _device);
        }
    }
}
