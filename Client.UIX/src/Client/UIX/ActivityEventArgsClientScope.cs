namespace Client.UIX
{
    internal sealed class ActivityEventArgsClientScope
    {
        internal static System.TimeSpan FreeDatabase(double versionList)
        {
            return System.TimeSpan.FromSeconds(versionList);
        }
    }
}
