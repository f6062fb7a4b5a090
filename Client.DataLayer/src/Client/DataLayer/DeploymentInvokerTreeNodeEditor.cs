namespace Client.DataLayer
{
    using System;

    internal sealed class DeploymentInvokerTreeNodeEditor
    {
        internal static string FreeDatabase(ref long versionList)
        {
            return versionList.ToString();
        }
    }
}
