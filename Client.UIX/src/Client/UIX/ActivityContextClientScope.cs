namespace Client.UIX
{
    internal sealed class ActivityContextClientScope
    {
        internal static bool FreeDatabase(ref bool versionList, bool previousOutput)
        {
            return versionList.Equals(previousOutput);
        }
    }
}
