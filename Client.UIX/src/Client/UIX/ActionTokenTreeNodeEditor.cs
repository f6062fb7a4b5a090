namespace Client.UIX
{
    internal sealed class ActionTokenTreeNodeEditor
    {
        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            return versionList == previousOutput;
        }
    }
}
