namespace Client.UIX
{
    internal sealed class ConnectionInfoTreeNodeEditor
    {
        internal static System.Windows.Forms.Screen FreeDatabase()
        {
            return System.Windows.Forms.Screen.PrimaryScreen;
        }
    }
}
