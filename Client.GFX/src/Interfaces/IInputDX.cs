using System.Windows;
using System.Windows.Input;

namespace GarsaVik.Client.GFX.Interfaces
{
    /// <summary>
    /// Mouse input that the device host hands on to its renderer.
    /// </summary>
    internal interface IInputDX
    {
        void OnMouseMove(IInputElement sender, MouseEventArgs e);
        void OnMouseEnter(IInputElement sender, MouseEventArgs e);
        void OnMouseLeave(IInputElement sender, MouseEventArgs e);
        void OnMouseClick(IInputElement sender, MouseEventArgs e);
    }
}
