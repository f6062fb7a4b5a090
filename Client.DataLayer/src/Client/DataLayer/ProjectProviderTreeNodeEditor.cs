namespace Client.DataLayer
{
    using System;
    using System.Reflection;

    /// <summary>
    /// Only the unpacking path calls this, so it is not available in this build.
    /// </summary>
    internal sealed class ProjectProviderTreeNodeEditor
    {
        internal static string FreeDatabase(Assembly versionList)
        {
            throw new NotSupportedException();
        }
    }
}
