/*
 * Holds chart-image saving options as a serializable data contract: color scheme, active and area
 * chart sizes, the preview position, the save target and an images path. SearchStream overwrites
 * every property from a ChartSaveVm. The constructor sets only IsSaveToFile to true and leaves the
 * rest at their type defaults.
 */
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.UIX.States.Models
{
    [DataContract] internal sealed class ModelSaveChartSettings
    {
        [DataMember] public bool IsGrayColorSchemeSelected { get; private set; }
        [DataMember] public int ActiveChartWidth { get; private set; }
        [DataMember] public int ActiveChartHeight { get; private set; }
        [DataMember] public int AreaChartWidth { get; private set; }
        [DataMember] public int AreaChartHeight { get; private set; }
        [DataMember] public Point PreviewPosition { get; private set; }
        [DataMember] public bool IsSaveToFile { get; private set; }
        [DataMember] public bool IsActiveChartSize { get; private set; }
        [DataMember] public bool IsAreaChartSize { get; private set; }
        [DataMember] public string ChartImagesPath { get; private set; }

        /// <summary>
        /// DataContractSerializer does not run this constructor, so the true default applies only
        /// to instances made with new.
        /// </summary>
        public ModelSaveChartSettings()
        {
            IsSaveToFile = true;
        }

        /// <summary>
        /// Takes a snapshot of the save dialog's current values. The preview-area sizes are stored
        /// as AreaChartWidth and AreaChartHeight, and SavePath is stored as ChartImagesPath.
        /// </summary>
        public void SearchStream([NotNull] ChartSaveVm viewState)
        {
            IsGrayColorSchemeSelected = viewState.IsGrayStyleSelected;
            ActiveChartWidth = viewState.ActiveChartWidth;
            ActiveChartHeight = viewState.ActiveChartHeight;
            PreviewPosition = viewState.PreviewPosition;
            AreaChartWidth = viewState.PreviewAreaWidth;
            AreaChartHeight = viewState.PreviewAreaHeight;
            IsSaveToFile = viewState.IsSaveToFile;
            IsActiveChartSize = viewState.IsActiveChartSize;
            IsAreaChartSize = viewState.IsAreaChartSize;
            ChartImagesPath = viewState.SavePath;
        }
    }
}
