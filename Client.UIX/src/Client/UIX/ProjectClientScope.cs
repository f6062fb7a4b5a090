namespace Client.UIX
{
    internal sealed class ProjectClientScope
    {
        internal static string FreeDatabase(string versionList, string previousOutput, string logDisposed)
        {
            return System.IO.Path.Combine(versionList, previousOutput, logDisposed);
        }
    }
}
