namespace Client.UIX
{
    internal sealed class SolutionDictionaryTreeNodeEditor
    {
        internal static System.Windows.Forms.Screen[] FreeDatabase()
        {
            return System.Windows.Forms.Screen.AllScreens;
        }
    }
}
