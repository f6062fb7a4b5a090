namespace Client.DataLayer
{
    using System.Text;

    internal sealed class MethodTableTreeNodeEditor
    {
        internal static string FreeDatabase(Encoding versionList, byte[] previousOutput)
        {
            return versionList.GetString(previousOutput);
        }
    }
}
