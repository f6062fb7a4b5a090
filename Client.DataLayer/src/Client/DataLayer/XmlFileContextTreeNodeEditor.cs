namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileContextTreeNodeEditor
    {
        /// <summary>
        /// Single shared instance for this kind; readonly keeps it fixed for the process.
        /// </summary>
        internal static readonly XmlFileContextTreeNodeEditor versionList = new XmlFileContextTreeNodeEditor();

        /// <summary>
        /// Only the unpacking path calls this, so it is not available in this build.
        /// </summary>
        internal static void FreeDatabase(object versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
