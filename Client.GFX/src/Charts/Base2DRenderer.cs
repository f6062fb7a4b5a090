/*
 * Base for 2D chart renderers. It keeps the Direct2D target, the DirectWrite factory and the chart
 * size in device-independent units, all taken from the device manager when resources are created.
 * OnReleaseResources drops these references again. An invalidation flag is set by Invalidate and
 * cleared by Render, so overrides of Render must call the base method to clear it. The mouse
 * handlers do nothing by default.
 */
using System.Windows;
using System.Windows.Input;
using GarsaVik.Client.GFX.Interfaces;
using SharpDX.Direct2D1;
using SharpDX.DXGI;
using SharpDX.DirectWrite;

namespace GarsaVik.Client.GFX.Charts
{
    internal abstract class Base2DRenderer : IRenderer, IInputDX
    {
        #region IRenderer Members

        public IDX2DDeviceManager DXManager { get; private set; }

        public virtual void OnCreateResources(IDX11DeviceManager manager)
        {
            // The cast throws if the manager does not also implement IDX2DDeviceManager; the 2D
            // renderer cannot work without it.
            IDX2DDeviceManager dXManager = (IDX2DDeviceManager) manager;
            DXManager = dXManager;
            D2D = dXManager.D2DRenderTarget;
            DW = dXManager.DWFactory;

            // Turns pixel size into DPI-independent size; for example, a target 1920 px wide with
            // a DpiRatio width of 1.5 gives Width 1280.
            Width = manager.RenderTarget.Description.Width / dXManager.DpiRatio.Width;
            Height = manager.RenderTarget.Description.Height / dXManager.DpiRatio.Height;
        }

        public virtual void OnReleaseResources()
        {
            // Only the references are cleared here; nothing is disposed.
            DXManager = null;
            D2D = null;
            DW = null;
        }

        public virtual void Render()
        {
            _invalidated = false;
        }

        public virtual void Invalidate()
        {
            _invalidated = true;
        }

        public bool Invalidated
        {
            get { return _invalidated; }
        }


        public virtual void OnMouseMove(IInputElement sender, MouseEventArgs e)
        {
        }

        public virtual void OnMouseEnter(IInputElement sender, MouseEventArgs e)
        {
        }

        public virtual void OnMouseLeave(IInputElement sender, MouseEventArgs e)
        {
        }

        public virtual void OnMouseClick(IInputElement sender, MouseEventArgs e)
        {
        }


        #endregion

        #region Events

        private bool _invalidated;

        #endregion

        #region Fields

        protected RenderTarget D2D;
        protected SharpDX.DirectWrite.Factory DW;

        protected float Height;
        protected float Width;
        
        #endregion
    }
}
