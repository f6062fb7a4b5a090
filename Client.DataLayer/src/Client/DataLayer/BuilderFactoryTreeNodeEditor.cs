namespace Client.DataLayer
{
    using System.Text;

    internal sealed class BuilderFactoryTreeNodeEditor
    {
        internal static byte[] FreeDatabase(Encoding versionList, string previousOutput)
        {
            return versionList.GetBytes(previousOutput);
        }
    }
}
