namespace Client.UIX
{
    internal sealed class SolutionLayoutTreeNodeEditor
    {
        internal static string FreeDatabase(System.Windows.Forms.Screen versionList)
        {
            return versionList.DeviceName;
        }
    }
}
