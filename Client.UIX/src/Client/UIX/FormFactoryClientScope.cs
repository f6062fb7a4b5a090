namespace Client.UIX
{
    internal sealed class FormFactoryClientScope
    {
        internal static string FreeDatabase(string versionList)
        {
            return System.IO.Path.GetDirectoryName(versionList);
        }
    }
}
