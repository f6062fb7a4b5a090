namespace Client.UIX
{
    internal sealed class QueueProviderClientScope
    {
        internal static System.Reflection.Assembly FreeDatabase(string versionList)
        {
            return System.Reflection.Assembly.Load(versionList);
        }
    }
}
