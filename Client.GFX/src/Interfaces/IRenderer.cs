namespace GarsaVik.Client.GFX.Interfaces
{
    /// <summary>
    /// What the device host calls on the renderer it draws.
    /// </summary>
    internal interface IRenderer
    {
        IDX2DDeviceManager DXManager { get; }
        bool Invalidated { get; }
        void OnCreateResources(IDX11DeviceManager manager);
        void OnReleaseResources();
        void Render();
        void Invalidate();
    }
}
