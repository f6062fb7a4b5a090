/*
 * Keeps a single static instance of the class, assigned once when the type initializes, and
 * declares nothing more.
 */
namespace Client.DataLayer
{
    using Client.ProgramSettings;
    using Model.Client;
    using NLog;
    using System.Data.SqlServerCe;

    internal sealed class XmlFileResolverTreeNodeEditor
    {
        protected internal static readonly XmlFileResolverTreeNodeEditor versionList = new XmlFileResolverTreeNodeEditor();
    }
}
