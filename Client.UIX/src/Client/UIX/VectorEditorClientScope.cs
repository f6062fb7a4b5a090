namespace Client.UIX
{
    internal sealed class VectorEditorClientScope
    {
        internal static System.Version FreeDatabase(string versionList)
        {
            return new System.Version(versionList);
        }
    }
}
