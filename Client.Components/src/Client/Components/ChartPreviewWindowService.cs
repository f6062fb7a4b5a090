/*
 * Builds the window for a chart save preview. A ChartSavePreviewView is made from the view model
 * and placed in a BaseWindowWrapper titled with the localized preview caption. That wrapper then
 * becomes the content of a tool-style BaseWindow. The method does not show the window; it returns
 * it to the caller.
 */
namespace Client.Components {
    using System;
    using System.Windows;
    using GarsaVik.Client.Components.Views.Popups;
    using GarsaVik.Client.ViewModel.Chart;
    using GarsaVik.Common.UI.Windows;

    public sealed class ChartPreviewWindowService : Client.Contracts.IChartPreviewViewFactory {
        public BaseWindow CreateWindow(Object vm, bool isAreaChartSize, Size previewSize, Point previewPosition) {
            // Only the area-chart path casts vm to ChartSavePreviewVm and uses the size and position;
            // the cast throws if vm is not one. The other path gets vm unchanged.
            var association = isAreaChartSize
                                      ? new ChartSavePreviewView(
                                            (ChartSavePreviewVm)vm, previewSize, previewPosition)
                                      : new ChartSavePreviewView(vm);

            // The wrapper sits between the preview view and the outer window and carries the
            // title, which comes from the localized Popups_ChartSaveView_Preview resource.
            var view = new GarsaVik.Common.NormeRix.NormeRix.BaseWindowWrapper {
                                                                                       Content = association,
                                                                                       Title =
                                                                                           GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.
                                                                                           Popups_ChartSaveView_Preview
                                                                                   };

            // The outer window gets a fixed 1024 by 768 size and the ToolWindow style here, before
            // FitToContent is called on it.
            var root = new BaseWindow {
                                          Content = view,
                                          WindowStyle = WindowStyle.ToolWindow,
                                          Width = 1024,
                                          Height = 768,
                                      };

            // FitToContent runs only after Content, style and size are all set, so it sees the
            // finished window.
            root.FitToContent();
            return root;
        }
    }
}
