namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using Model.Programming.XmlFile;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileTableTreeNodeEditor
    {
        /// <summary>
        /// Shared readonly instance; the sealed type blocks subclasses, so protected is moot.
        /// </summary>
        protected internal static readonly XmlFileTableTreeNodeEditor versionList = new XmlFileTableTreeNodeEditor();
    }
}
