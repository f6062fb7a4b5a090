namespace Client.DataLayer
{
    using System;

    internal sealed class DeploymentStackTreeNodeEditor
    {
        internal static string FreeDatabase(Environment.SpecialFolder versionList)
        {
            return Environment.GetFolderPath(versionList);
        }
    }
}
