namespace Client.UIX
{
    internal sealed class DockingPaneOptionsClientScope
    {
        internal static bool FreeDatabase(System.Collections.Generic.ICollection<string> versionList, string previousOutput)
        {
            return versionList.Contains(previousOutput);
        }
    }
}
