namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using Model.Programming.XmlFile;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileContextTreeNodeEditor
    {
        /// <summary>
        /// Single shared instance for this kind; readonly keeps it fixed for the process.
        /// </summary>
        internal static readonly XmlFileContextTreeNodeEditor versionList = new XmlFileContextTreeNodeEditor();
    }
}
