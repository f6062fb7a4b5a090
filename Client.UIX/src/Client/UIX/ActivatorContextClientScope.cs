namespace Client.UIX
{
    internal sealed class ActivatorContextClientScope
    {
        internal static string FreeDatabase(System.Reflection.Assembly versionList)
        {
            return versionList.FullName;
        }
    }
}
