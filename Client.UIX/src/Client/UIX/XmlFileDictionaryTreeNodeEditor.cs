namespace Client.UIX
{
    internal sealed class XmlFileDictionaryTreeNodeEditor
    {
        internal static System.IO.FileStream FreeDatabase(string versionList, System.IO.FileMode previousOutput)
        {
            return System.IO.File.Open(versionList, previousOutput);
        }
    }
}
