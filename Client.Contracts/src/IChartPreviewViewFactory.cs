/*
 * Contract that builds a BaseWindow preview for a view model, with a given preview size and screen
 * position.
 */
using System.Windows;
using GarsaVik.Common.UI.Windows;

namespace Client.Contracts {
    public interface IChartPreviewViewFactory {
        BaseWindow CreateWindow(object vm, bool isAreaChartSize, Size previewSize, Point previewPosition);
    }
}
