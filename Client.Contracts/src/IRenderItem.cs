using System.Windows;

namespace Client.Contracts {
    /// <summary>
    /// Adds a pixel position and a grid step on top of IChartItemRenderer.
    /// </summary>
    public interface IRenderItem : IChartItemRenderer {
        Int32Rect Position {
            get;
        }
        Size GridStep {
            get;
        }
    }
}
