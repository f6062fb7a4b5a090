/*
 * Plain data item for one trading quality indicator with name, whole-number value, tooltips and
 * brush; its setters raise no change notifications.
 */
namespace GarsaVik.Client.ViewModel.Reports
{
    using System.Windows.Media;

    public sealed class TradingQualityIndicatorsItemVm : ViewModelBase
    {
        public TradingQualityIndicatorsItemVm()
        {
        }

        public string Name { get; set; }

        public int Value { get; set; }

        public string LabelToolTip { get; set; }

        public string ValueToolTip { get; set; }

        public SolidColorBrush RectangleColor { get; set; }
    }
}
