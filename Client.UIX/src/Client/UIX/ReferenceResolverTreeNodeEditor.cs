namespace Client.UIX
{
    internal sealed class ReferenceResolverTreeNodeEditor
    {
        internal static System.Drawing.Rectangle FreeDatabase(System.Windows.Forms.Screen versionList)
        {
            return versionList.Bounds;
        }
    }
}
