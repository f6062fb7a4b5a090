namespace Client.UIX
{
    internal sealed class DomainServiceClientScope
    {
        internal static System.Reflection.Assembly FreeDatabase(string versionList)
        {
            return System.Reflection.Assembly.Load(versionList);
        }
    }
}
