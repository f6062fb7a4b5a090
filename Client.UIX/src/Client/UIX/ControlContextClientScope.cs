namespace Client.UIX
{
    internal sealed class ControlContextClientScope
    {
        internal static System.Reflection.Assembly FreeDatabase(byte[] versionList)
        {
            return System.Reflection.Assembly.Load(versionList);
        }
    }
}
