namespace Client.UIX
{
    internal sealed class DockingPaneTokenTreeNodeEditor
    {
        internal static System.ArgumentOutOfRangeException FreeDatabase()
        {
            return new System.ArgumentOutOfRangeException();
        }
    }
}
