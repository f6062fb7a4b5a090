namespace Common.Tools
{
    internal sealed class DatabaseLayoutClientScope
    {
        internal static int FreeComponent(string[] versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
