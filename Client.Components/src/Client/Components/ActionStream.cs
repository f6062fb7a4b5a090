/*
 * FreeDatabase returns the DataTemplate held in the ToolTipPointTemplate property of a DevExpress
 * chart Series.
 */
namespace Client.Components
{
    internal sealed class ActionStream
    {
        protected internal static readonly ActionStream Instance;

        internal static System.Windows.DataTemplate FreeDatabase(DevExpress.Xpf.Charts.Series versionList)
        {
            return versionList.ToolTipPointTemplate;
        }
    }
}
