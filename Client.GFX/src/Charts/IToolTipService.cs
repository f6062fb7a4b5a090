using System.Windows;

namespace GarsaVik.Client.GFX.Charts
{
    /// <summary>
    /// Implemented by a renderer whose chart shows a tooltip for a hovered point.
    /// </summary>
    internal interface IToolTipService
    {
        void ShowToolTip(object content, DataTemplate template);
        void HideToolTip();
    }
}
