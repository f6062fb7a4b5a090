using SharpDX.Direct3D11;

namespace GarsaVik.Client.GFX.Interfaces
{
    internal interface IDX11DeviceManager
    {
        /// <summary>
        /// The texture drawn into, sized in pixels.
        /// </summary>
        Texture2D RenderTarget { get; }
    }
}
