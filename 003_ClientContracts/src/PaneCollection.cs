using System.Windows;

namespace Client.Contracts {
    /// <summary>
    /// Adds a pixel position and a grid step on top of MethodFactory.
    /// </summary>
    public interface PaneCollection : MethodFactory {
        Int32Rect Position {
            get;
        }
        Size GridStep {
            get;
        }
    }
}
