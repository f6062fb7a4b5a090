using System.Windows.Media;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// Builds and freezes the geometry groups that the symbol tools draw.
    /// </summary>
    internal static class ToolFactoryHelper
    {
        internal static readonly GeometryFactory Factory = new GeometryFactory();

        internal sealed class GeometryFactory
        {
            internal GeometryGroup GetGeometryGroup()
            {
                return new GeometryGroup();
            }

            internal void FreezeGeometryGroup(GeometryGroup group)
            {
                group.Freeze();
            }
        }
    }
}
