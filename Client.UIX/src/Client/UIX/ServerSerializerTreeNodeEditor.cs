namespace Client.UIX
{
    internal sealed class ServerSerializerTreeNodeEditor
    {
        internal static void FreeDatabase(System.Windows.Window versionList, double previousOutput)
        {
            versionList.Top = previousOutput;
        }
    }
}
